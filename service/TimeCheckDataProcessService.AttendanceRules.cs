/*
 * Works out and stores one employee's daily attendance for the time-check processing service. It
 * builds the update for days with no worked punches, finds break minutes for a weekly-off day from
 * the last assigned shift, and measures late entry against the shift start after allowing for
 * leave and permission. It also totals physical and on-duty minutes, sorts a leave record into a
 * day or session, and reads overtime rounding, level, company, leave type and year setting through
 * stored procedures. All database work goes through objDatafunction. Several methods share the
 * class fields strLeaveDay, gstrCompanyId and gintCompanyId, so call order changes their results.
 * Most methods log failures with WriteErrorToEventLog and return a default value.
 */
#region Using Declarations...
using System;
using System.Data;
using System.ServiceProcess;
using System.Data.OleDb;
using System.Configuration.Install;
#endregion

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        /// <summary>
        /// Builds one UPDATE statement for the processed-data row whose Process_Rec_ID is given. It
        /// does not run the statement itself: the whole text goes as the single parameter of
        /// Proc_Ta_UpdateProcessedDataForService. The update clears the punch-derived columns that
        /// have no punch behind them, zeroes every work, break and lunch figure, and writes the
        /// attendance labels, total days, leave code and shift times.
        /// </summary>
        private void UpdateAttendance_Absent(string gstrAttendance, int intShiftId, double dblTotalDays, string strLeaveCode, string strFNAttendanceCode, string strANAttendanceCode, string strFirstInDateTime, string strLastOutDateTime, bool isTempWeekday, string strWorkHrs, DateTime dtmWorkHrs, string strActualShiftStartTime, string strShift_EndTime, int intYearSettingId, int inProcess_Rec_ID, int EarlyEntryCalc, int lateExitCalc)
        {
            // String values are escaped by doubling single quotes before they are embedded, while
            // numbers are concatenated directly. Each SET fragment up to WorkHrs ends with a comma
            // and each fragment after it starts with one, so the list stays well formed whichever
            // branches run.
            string strQuery = "UPDATE TA_Tbl_ProcessedData " +
                                           " SET Shift_Id = " + intShiftId +
                                            ",TotalDays = " + dblTotalDays +
                                            ",LeaveCode = '" + strLeaveCode.Replace("'", "''") + "'" +
                                            ",ProcessFlag = 1" +
                                            ",HrsWork = NULL,Status = NULL,";
            // An empty gstrAttendance falls back to the label Absent. The N prefix makes the
            // literals Unicode. strFNAttendanceCode has no null guard and must not be null, while
            // a null strANAttendanceCode is written as an empty string.
            if (gstrAttendance == System.String.Empty)
            {
                strQuery += "Attendance =N'Absent',";
                strQuery = strQuery + " FNAttendanceCode=N'" + strFNAttendanceCode.Replace("'", "''") + "' , ANAttendanceCode=N'" + (strANAttendanceCode ?? string.Empty).Replace("'", "''") + "',";
            }
            else
            {
                strQuery = strQuery + "Attendance =N'" + gstrAttendance.Replace("'", "''") + "',";
                strQuery = strQuery + " FNAttendanceCode=N'" + strFNAttendanceCode.Replace("'", "''") + "' , ANAttendanceCode=N'" + (strANAttendanceCode ?? string.Empty).Replace("'", "''") + "',";
            }

            // Missing in and out punches are handled separately. A row with only an in punch keeps
            // its in-side columns and resets only the out-side columns below.
            if (strFirstInDateTime == string.Empty)
            {
                strQuery += "InTime = '00:00',LateIn='00:00',LateInMins=0,";
                strQuery += "Inpunch=NULL,";
                strQuery += "Indate=NULL,";
            }
            // With no last punch there is nothing to measure early exit or overtime from, so those
            // columns are reset together with the out time, out date and out punch.
            if (strLastOutDateTime == string.Empty)
            {
                strQuery += "OutTime = '00:00',EarlyOut='00:00',EarlyOutMins=0,HrsExtra='00:00',ExtraMins=0,OtMins=0,OvertimeStatus=NULL,NormOT='00:00',OffOT='00:00',HolOT='00:00',";
                strQuery += "Outdate=NULL,";
                strQuery += "Outpunch=NULL,";

            }
            // A positive shift id means a shift applies to the day and WorkHrs plus shift times
            // are written. Otherwise all three are set to NULL.
            if (intShiftId > 0)
            {
                string strHrsWork = string.Empty;
                string strMinsWork = string.Empty;
                // strLeaveDay is the class field, not a parameter. It holds whatever
                // CalculateLateEntry or CheckLeave last stored, so a full-day leave found earlier
                // forces WorkHrs to 00:00.
                if (strLeaveDay == "Full Day")
                {
                    strQuery += "WorkHrs = '00" + ":" + "00'";
                }
                else if (isTempWeekday)
                {
                    // On a temporary weekday the caller's strWorkHrs text is written as given,
                    // after quote escaping, and null becomes an empty string.
                    strQuery = strQuery + "WorkHrs = '" + (strWorkHrs ?? string.Empty).Replace("'", "''") + "'";
                }
                else
                {
                    // Pads hour and minute to two digits by hand. For example, 7 hours 5 minutes
                    // becomes 07:05. Only the time of day in dtmWorkHrs is used.
                    strHrsWork = dtmWorkHrs.Hour.ToString().Length > 1 ? dtmWorkHrs.Hour.ToString() : "0" + dtmWorkHrs.Hour.ToString();
                    strMinsWork = dtmWorkHrs.Minute.ToString().Length > 1 ? dtmWorkHrs.Minute.ToString() : "0" + dtmWorkHrs.Minute.ToString();
                    strQuery = strQuery + "WorkHrs = '" + strHrsWork + ":" + strMinsWork + "'";
                }

                // Shift times are parsed and rewritten in 12-hour form, so 21:30 becomes 09:30 PM.
                // Parse errors here are not caught and reach the caller.
                if (strActualShiftStartTime != "")
                {
                    strQuery = strQuery + ",Shift_StartTime = '" + DateTime.Parse(strActualShiftStartTime).ToString("hh:mm tt") + "'";
                }
                if (strShift_EndTime != "")
                {
                    strQuery = strQuery + ",Shift_EndTime = '" + DateTime.Parse(strShift_EndTime).ToString("hh:mm tt") + "'";
                }

            }
            else
            {
                strQuery += "WorkHrs = NULL";
                strQuery += ",Shift_StartTime = Null";
                strQuery += ",Shift_EndTime = Null";

            }

            // Writes 1 only when the flag is exactly 1. Any other value stores 0.
            strQuery += ",EarlyEntry =" + (EarlyEntryCalc == 1 ? EarlyEntryCalc : 0);
            strQuery += ",LateExit = " + (lateExitCalc == 1 ? lateExitCalc : 0);

            // Loss, break and lunch times are zeroed as text. The three minute columns that follow
            // are written as the quoted value '0'.
            strQuery += ",HrsLess = '00" + ":" + "00'";

            strQuery += ",BreakHrs = '00" + ":" + "00'";
            strQuery += ",LunchHrs = '00" + ":" + "00'";

            strQuery += ",HoursWorkInMins = '0'";
            strQuery += ",BreakHrsInMins = '0'";
            strQuery += ",LunchHrsInMins = '0'";
            strQuery += ",YearSettingId = '" + intYearSettingId + "'";


            strQuery += " WHERE Process_Rec_ID = " + inProcess_Rec_ID;

            // strQuery always holds the built statement at this point, so the procedure call
            // always runs.
            if (strQuery != System.String.Empty)
            {
                OleDbParameter parQuery = new OleDbParameter("@UpdateQuery", strQuery);
                OleDbParameter[] parList = { parQuery };
                objDatafunction.SP_Execute(parList, "Proc_Ta_UpdateProcessedDataForService");
            }
        }


        /// <summary>
        /// These three helpers give fixed label triples: the same text for the day, the forenoon
        /// and the afternoon. Their outputs match, by name and order, the gstrAttendance,
        /// strFNAttendanceCode and strANAttendanceCode parameters of UpdateAttendance_Absent.
        /// </summary>
        private static void GetAbsentAttendanceDetails(out string gstrAttendance, out string strFNAttendanceCode, out string strANAttendanceCode)
        {
            gstrAttendance = "Absent";
            strFNAttendanceCode = "Absent";
            strANAttendanceCode = "Absent";
        }

        private static void GetHolidayAttendanceStatus(out string gstrAttendance, out string strFNAttendanceCode, out string strANAttendanceCode)
        {            
            gstrAttendance = "Holiday";
            strANAttendanceCode = "Holiday";
            strFNAttendanceCode = "Holiday";
   
        }

        private static void GetWeeklyOffAttendanceStatus(out string gstrAttendance, out string strFNAttendanceCode, out string strANAttendanceCode)
        {
            gstrAttendance = "Weekly Off";
            strANAttendanceCode = "Weekly Off";
            strFNAttendanceCode = "Weekly Off";
        }

        /// <summary>
        /// Formats a TimeSpan as total hours and minutes, folding whole days into the hour count.
        /// TimeSpan text has the form d.hh:mm:ss when days are present, so the part before the dot
        /// gives the day count. For example, 1 day 2 hours 5 minutes reads 1.02:05:00, which gives
        /// 24 + 2 = 26 hours and the result 26:05. Without days there is no dot and only Hours is
        /// used, so 2 hours 5 minutes gives 02:05.
        /// </summary>
        public string GetTotalHours(TimeSpan tsDayHoursMins)
        {
            char chrDayMin = '.';
            string strTotalHour = string.Empty;

            string[] strDayMin = Convert.ToString(tsDayHoursMins).Split(chrDayMin);
            int intMinHours = 0;
            if (strDayMin.Length > 1)
            {
                intMinHours = Convert.ToInt32(strDayMin[0]);
                intMinHours *= 24;
            }

            intMinHours += tsDayHoursMins.Hours;

            return intMinHours.ToString("00") + System.String.Empty + ":" + System.String.Empty + tsDayHoursMins.Minutes.ToString("00");
        }

        /// <summary>
        /// Finds the shift that applies on a weekly-off date. GetShiftId returns -1 when none is
        /// set, and the method then retries the previous day (passed as yyyy-MM-dd). It keeps
        /// stepping back one day at a time until GetShiftId returns another value. For example,
        /// with no shift on Sunday, Saturday's shift id is returned. inClk_Date must be text that
        /// DateTime.Parse accepts.
        /// </summary>
        public int GetWeeklyOffShiftId(int inEmployeeId, string inClk_Date, string inEmployee_Code_Id)
        {
            DataTable dtbl = new DataTable();
            string strShiftStartTime = string.Empty;
            string strShiftEndTime = string.Empty;
            string strShiftDate = string.Empty;
            int intShiftSettingId = 0;

            intShiftSettingId = GetShiftId(inEmployeeId, System.DateTime.Parse(inClk_Date), inEmployee_Code_Id);

            if (intShiftSettingId == -1)
            {
                intShiftSettingId = GetWeeklyOffShiftId(inEmployeeId, System.DateTime.Parse(inClk_Date).AddDays(-1).ToString("yyyy-MM-dd"), inEmployee_Code_Id);
            }

            return intShiftSettingId;
        }

        /// <summary>
        /// Returns the break minutes for a weekly-off day, despite the Hours name. It takes the
        /// shift from GetWeeklyOffShiftId and loads that shift's pattern, then reads up to three
        /// break start and end pairs, which default to 00:00. CalculateTotalBreakHours sums the
        /// breaks. Any exception is logged and the result is 0.
        /// </summary>
        public double GetWeeklyOffBreakMins(int inEmployeeId, string inClk_Date, string inEmployee_Code_Id)
        {

            double dblBreakHours = 0;
            try
            {

                              
                int intWeeklyOffShiftId = 0;
                bool isTwentyFourHoursShift = false;

                DataTable dtblShiftPatternSettings = new DataTable();
                string strShiftStartTime = string.Empty;
                string strShiftEndTime = string.Empty;
                string strFirstBreakStartTime = "00:00";
                string strFirstBreakEndTime = "00:00";
                string strSecondBreakStartTime = "00:00";
                string strSecondBreakEndTime = "00:00";
                string strThirdBreakStartTime = "00:00";
                string strThirdBreakEndTime = "00:00";


                // Get Todays Shift Id
                intWeeklyOffShiftId = GetWeeklyOffShiftId(inEmployeeId, inClk_Date, inEmployee_Code_Id);

                //Get Shift Pattern Details based on above Shift Id...
                dtblShiftPatternSettings = GettingShiftDetailsUsingShiftId(intWeeklyOffShiftId);


                //To get breakhours ,start time of shift, end time of shift


                if (dtblShiftPatternSettings.Rows.Count > 0)
                {

                    // Only the first pattern row is used. Each column replaces its default only
                    // when it is neither DBNull nor empty, so a missing break keeps 00:00 and is
                    // skipped later.
                    if (dtblShiftPatternSettings.Rows[0]["Shift_StartTime"] != System.DBNull.Value && System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_StartTime"]) != string.Empty)
                    {
                        strShiftStartTime = System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_StartTime"]);
                    }

                    if (dtblShiftPatternSettings.Rows[0]["Shift_EndTime"] != System.DBNull.Value && System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_EndTime"]) != string.Empty)
                    {
                        strShiftEndTime = System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_EndTime"]);
                    }

                    if (dtblShiftPatternSettings.Rows[0]["Shift_BreakStartTime1"] != System.DBNull.Value && System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakStartTime1"]) != string.Empty)
                    {
                        strFirstBreakStartTime = System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakStartTime1"]);
                    }

                    

                    


                    if (dtblShiftPatternSettings.Rows[0]["Shift_BreakEndTime1"] != System.DBNull.Value && System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakEndTime1"]) != string.Empty)
                    {
                        strFirstBreakEndTime = System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakEndTime1"]);
                    }


                   
                  

                    if (dtblShiftPatternSettings.Rows[0]["Shift_BreakStartTime2"] != System.DBNull.Value && System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakStartTime2"]) != string.Empty)
                    {
                        strSecondBreakStartTime = System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakStartTime2"]);
                    }


                   


                    if (dtblShiftPatternSettings.Rows[0]["Shift_BreakEndTime2"] != System.DBNull.Value && System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakEndTime2"]) != string.Empty)
                    {
                        strSecondBreakEndTime = System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakEndTime2"]);
                    }

                    if (dtblShiftPatternSettings.Rows[0]["Shift_BreakStartTime3"] != System.DBNull.Value && System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakStartTime3"]) != string.Empty)
                    {
                        strThirdBreakStartTime = System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakStartTime3"]);
                    }

                    if (dtblShiftPatternSettings.Rows[0]["Shift_BreakEndTime3"] != System.DBNull.Value && System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakEndTime3"]) != string.Empty)
                    {
                        strThirdBreakEndTime = System.Convert.ToString(dtblShiftPatternSettings.Rows[0]["Shift_BreakEndTime3"]);
                    }

                    // The 24HrsShift column goes through Convert.ToBoolean, so it must hold a
                    // value that converts to true or false. Otherwise the catch below logs the
                    // error and the method returns 0.
                    if (dtblShiftPatternSettings.Rows[0]["24HrsShift"] != System.DBNull.Value && dtblShiftPatternSettings.Rows[0]["24HrsShift"].ToString() != string.Empty)
                    {
                        isTwentyFourHoursShift = System.Convert.ToBoolean(dtblShiftPatternSettings.Rows[0]["24HrsShift"]);
                    }
                }


                bool isInPM = false;

                DateTime dtmShiStartDateTime;
                DateTime dtmShiEndDateTime;
                dtmShiStartDateTime = new DateTime();
                dtmShiEndDateTime = new DateTime();
                // Shift start and end are anchored on the clock date so they can be compared as
                // full date-times.
                dtmShiStartDateTime = System.DateTime.Parse(inClk_Date + " " + strShiftStartTime);
                dtmShiEndDateTime = System.DateTime.Parse(inClk_Date + " " + strShiftEndTime);


                string strShiStart = dtmShiStartDateTime.ToString("hh:mm:ss tt");
                string strShiEnd = dtmShiEndDateTime.ToString("hh:mm:ss tt");

                // Characters 9 and 10 of the hh:mm:ss tt text are the AM/PM designator. A PM start
                // with an AM end means the shift crosses midnight, for example 10:00:00 PM to
                // 06:00:00 AM. The end then moves to the next day, and isInPM carries the
                // overnight case into the break calculation.
                if (strShiStart.Substring(9, 2) == "PM" && strShiEnd.Substring(9, 2) == "AM")
                {
                    isInPM = true;
                    dtmShiEndDateTime = dtmShiEndDateTime.AddDays(1);
                }
                // A 24-hour shift ends on the following day, so its end moves forward one more
                // day.
                if (isTwentyFourHoursShift == true)
                {
                    dtmShiEndDateTime = dtmShiEndDateTime.AddDays(1);
                }
                dblBreakHours = CalculateTotalBreakHours(inClk_Date, isInPM, strFirstBreakStartTime, strFirstBreakEndTime, strSecondBreakStartTime, strSecondBreakEndTime, strThirdBreakStartTime, strThirdBreakEndTime);

            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetWeeklyOffBreakMins; EmployeeId : " + inEmployeeId + "; Date : " + inClk_Date + "; Error : " + ex.ToString());
            }
            return dblBreakHours;
        }


        /// <summary>
        /// Sums the minutes of up to three breaks. A break counts only when both of its ends are
        /// non-empty and not 00:00. Each time is parsed on inDate. On an overnight shift, any time
        /// whose characters 6 and 7 read AM is moved to the next day. For example, 11:30 PM to
        /// 12:15 AM then counts as 45 minutes instead of minus 1395. That check expects times like
        /// 11:30 PM. A shorter string makes Substring throw, and the catch logs it and returns the
        /// minutes summed so far.
        /// </summary>
        private double CalculateTotalBreakHours(string inDate, bool inIsPMAM, string inFirstBreakStartTime, string inFirstBreakEndTime, string inSecondBreakStartTime, string inSecondBreakEndTime, string inThirdBreakStartTime, string inThirdBreakEndTime)
        {
            double dblBreakHours = 0;
            try
            {
                TimeSpan ts;
                ts = new TimeSpan();
                TimeSpan ts2;
                ts2 = new TimeSpan();
                TimeSpan ts3;
                ts3 = new TimeSpan();

                if (inFirstBreakStartTime != "" && inFirstBreakEndTime != "" && inFirstBreakStartTime != "00:00" && inFirstBreakEndTime != "00:00")
                {
                    DateTime dtmFirstBreakStartTime;
                    DateTime dtmFirstBreakEndTime;
                    dtmFirstBreakStartTime = new DateTime();
                    dtmFirstBreakEndTime = new DateTime();

                    dtmFirstBreakStartTime = System.DateTime.Parse(inDate + " " + inFirstBreakStartTime);
                    dtmFirstBreakEndTime = System.DateTime.Parse(inDate + " " + inFirstBreakEndTime);

                    if (inIsPMAM)
                    {
                        if (inFirstBreakStartTime.Substring(6, 2) == "AM")
                        {
                            dtmFirstBreakStartTime = dtmFirstBreakStartTime.AddDays(1);
                        }
                        if (inFirstBreakEndTime.Substring(6, 2) == "AM")
                        {
                            dtmFirstBreakEndTime = dtmFirstBreakEndTime.AddDays(1);
                        }
                    }
                    ts = dtmFirstBreakEndTime.Subtract(dtmFirstBreakStartTime);
                    dblBreakHours = dblBreakHours + ts.TotalMinutes;

                }
                // Second break, handled with the same rules and overnight adjustment as the first.
                if (inSecondBreakStartTime != "" && inSecondBreakEndTime != "" && inSecondBreakStartTime != "00:00" && inSecondBreakEndTime != "00:00")
                {
                    DateTime dtmSecondBreakStartTime;
                    DateTime dtmSecondBreakEndTime;
                    dtmSecondBreakStartTime = new DateTime();
                    dtmSecondBreakEndTime = new DateTime();

                    dtmSecondBreakStartTime = System.DateTime.Parse(inDate + " " + inSecondBreakStartTime);
                    dtmSecondBreakEndTime = System.DateTime.Parse(inDate + " " + inSecondBreakEndTime);

                    if (inIsPMAM)
                    {
                        if (inSecondBreakStartTime.Substring(6, 2) == "AM")
                        {
                            dtmSecondBreakStartTime = dtmSecondBreakStartTime.AddDays(1);
                        }
                        if (inSecondBreakEndTime.Substring(6, 2) == "AM")
                        {
                            dtmSecondBreakEndTime = dtmSecondBreakEndTime.AddDays(1);
                        }
                    }
                    ts2 = dtmSecondBreakEndTime.Subtract(dtmSecondBreakStartTime);
                    dblBreakHours = dblBreakHours + ts2.TotalMinutes;
                }
                // Third break, handled with the same rules as the first two and added to the
                // running total.
                if (inThirdBreakStartTime != "" && inThirdBreakEndTime != "" && inThirdBreakStartTime != "00:00" && inThirdBreakEndTime != "00:00")
                {
                    DateTime dtmThirdBreakStartTime;
                    DateTime dtmThirdBreakEndTime;
                    dtmThirdBreakStartTime = new DateTime();
                    dtmThirdBreakEndTime = new DateTime();

                    dtmThirdBreakStartTime = System.DateTime.Parse(inDate + " " + inThirdBreakStartTime);
                    dtmThirdBreakEndTime = System.DateTime.Parse(inDate + " " + inThirdBreakEndTime);

                    if (inIsPMAM)
                    {
                        if (inThirdBreakStartTime.Substring(6, 2) == "AM")
                        {
                            dtmThirdBreakStartTime = dtmThirdBreakStartTime.AddDays(1);
                        }
                        if (inThirdBreakEndTime.Substring(6, 2) == "AM")
                        {
                            dtmThirdBreakEndTime = dtmThirdBreakEndTime.AddDays(1);
                        }
                    }

                    ts3 = dtmThirdBreakEndTime.Subtract(dtmThirdBreakStartTime);
                    dblBreakHours = dblBreakHours + ts3.TotalMinutes;
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CalculateTotalBreakHours; Date : " + inDate + "; Error : " + ex.ToString());
            }
            return dblBreakHours;
        }

        /// <summary>
        /// The stored procedure does the overtime rounding for the shift and flag. The RoundedOff
        /// value from the first row is returned. If the procedure returns no rows or the call
        /// fails, the table is still the empty one created above, so the unrounded minutes come
        /// back unchanged.
        /// </summary>
        private double OverTimeRoundOff(double inOvertimeMins, long inShiftSettingId, string inIsOTRoundOff)
        {
            DataTable dtblOvertimeRoundOff = new DataTable();

            string strQuery = string.Empty;
            try
            {

                OleDbParameter parShiftSettingId = new OleDbParameter("@inShiftSettingId", inShiftSettingId);
                OleDbParameter parOvertimeMins = new OleDbParameter("@inOvertimeMins", inOvertimeMins);
                OleDbParameter parIsOTRoundOff = new OleDbParameter("@inIsOTRoundOff", inIsOTRoundOff);


                OleDbParameter[] parameterList = { parShiftSettingId, parOvertimeMins, parIsOTRoundOff };

                dtblOvertimeRoundOff = objDatafunction.SelectDatas(parameterList, "Proc_Ta_GettingOTRoundOffValuesForService");

               

            }
            catch (Exception ex)
            {

                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_Ta_GettingOTRoundOffValuesForService(" + inShiftSettingId + "," + inOvertimeMins + "," + inIsOTRoundOff + "); Error : " + ex.ToString());
             
            }
            return dtblOvertimeRoundOff.Rows.Count > 0 ? Convert.ToDouble(dtblOvertimeRoundOff.Rows[0]["RoundedOff"]) : inOvertimeMins;
        }

        /// <summary>
        /// Flag 1 allows flexible hours for every employee. Flag 2 depends on the employee setting,
        /// which must be exactly the text True, case-sensitive. Any other flag or text gives false.
        /// </summary>
        public bool AllowFlexibleHours(int inFlexibleFlag, string IsEmployeewiseFlexiHours)
        {
            if (inFlexibleFlag == 1) // All Employees
            {
                return true;
            }
            else if (inFlexibleFlag == 2) // Employeewise
            {
                if (IsEmployeewiseFlexiHours == "True")
                {
                    return true;
                }
                else if (IsEmployeewiseFlexiHours == "False")
                {
                    return false;
                }
            }

            return false;
        }


        /// <summary>
        /// Adds the first cell of the physical-hours procedure result to the on-duty minutes from
        /// CalculateOnDutyWorkHours. The sum is passed to ConvertMinutesToHoursMins, so both parts
        /// are minutes. If the procedure fails or returns no rows, the physical part stays 0 but
        /// on-duty minutes are still added.
        /// </summary>
        public double CalculatePhysicalWorkHours(string inSwipeCardNo, string Date)
        {
            DataTable dtbl = new DataTable();
            string strQuery = string.Empty;
            string strOrderBy = string.Empty;
            double dblPhysicalWorkHours = 0;

            try
            {
                OleDbParameter parSwipCardNo = new OleDbParameter("@inSwipeCardNo", inSwipeCardNo);
                OleDbParameter parDate = new OleDbParameter("@Date", Date);
                OleDbParameter[] parameterList = { parSwipCardNo, parDate };
                dtbl = objDatafunction.SelectDatas(parameterList, "Proc_TA_CalculatePhysicalWorkHoursForService");
                if (dtbl.Rows.Count > 0)
                {
                    dblPhysicalWorkHours = Convert.ToDouble(dtbl.Rows[0][0]);
                }

            }
            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CalculatePhysicalWorkHours; SwipeCardNo : " + inSwipeCardNo + "; Date : " + Date + "; Error : " + Ex.Message);
            }
            double dblDutyhour = CalculateOnDutyWorkHours(inSwipeCardNo, Date);
            string st = ConvertMinutesToHoursMins(dblPhysicalWorkHours + dblDutyhour);
            return dblPhysicalWorkHours + dblDutyhour;
        }


        /// <summary>
        /// Totals on-duty minutes for a card and date from the non-void punch rows, ordered by
        /// clk_id. Time counts as duty when one row's out punch is typed In Duty and the next row's
        /// in punch is typed Out Duty. The gap between them is added. For example, out at 11:00
        /// then in at 12:30 adds 90 minutes. Card and date are embedded with quote doubling. On an
        /// exception the partial total is returned after logging.
        /// </summary>
        public double CalculateOnDutyWorkHours(string inSwipeCardNo, string Date)
        {
            DataTable dtblClockDetails = new DataTable();
            string strQuery = string.Empty;

            double dblOutDutyMinutes = 0;

            try
            {

                strQuery = "SELECT Clk_InDate,Clk_InTime,Clk_OutDate,Clk_OutTime,Clk_InPunchType, clk_outpunchtype " +
                            "FROM TA_Tbl_ClockDetails WHERE Clk_EmpId = '" + (inSwipeCardNo ?? string.Empty).Replace("'", "''") + "' AND Clk_Date = '" + (Date ?? string.Empty).Replace("'", "''") + "' AND IsVoid = 0 " +
                            "order by clk_id";

                dtblClockDetails = objDatafunction.ExeQuery(strQuery, "TA_Tbl_ClockDetails");

                if (dtblClockDetails.Rows.Count > 0)
                {
                    for (int i = 0; i < dtblClockDetails.Rows.Count; i++)
                    {
                        // The i != 0 test sits after the reads of row i but before any read of row
                        // i-1. Because && short-circuits, the first row is checked but never
                        // indexes a row before it.
                        if (dtblClockDetails.Rows[i]["Clk_InDate"] != System.DBNull.Value && dtblClockDetails.Rows[i]["Clk_InTime"] != System.DBNull.Value
                            && dtblClockDetails.Rows[i]["Clk_InDate"].ToString() != string.Empty && dtblClockDetails.Rows[i]["Clk_InTime"].ToString() != string.Empty
                            && dtblClockDetails.Rows[i]["Clk_InPunchType"].ToString() != string.Empty && dtblClockDetails.Rows[i]["Clk_InPunchType"].ToString() == "Out Duty" && i != 0
                            && dtblClockDetails.Rows[i - 1]["Clk_OutDate"] != System.DBNull.Value && dtblClockDetails.Rows[i - 1]["Clk_OutTime"] != System.DBNull.Value
                            && dtblClockDetails.Rows[i - 1]["Clk_OutPunchType"].ToString() == "In Duty" && dtblClockDetails.Rows[i - 1]["Clk_OutDate"].ToString() != string.Empty
                            && dtblClockDetails.Rows[i - 1]["Clk_OutTime"].ToString() != string.Empty)
                        {
                            // Dates are normalised to yyyy-MM-dd and times cut to short time, so
                            // seconds are dropped before the two punches are subtracted.
                            string d1 = DateTime.Parse(dtblClockDetails.Rows[i]["Clk_InDate"].ToString()).ToString("yyyy-MM-dd") + " " + DateTime.Parse(dtblClockDetails.Rows[i]["Clk_InTime"].ToString()).ToShortTimeString();
                            string d2 = DateTime.Parse(dtblClockDetails.Rows[i - 1]["Clk_OutDate"].ToString()).ToString("yyyy-MM-dd") + " " + DateTime.Parse(dtblClockDetails.Rows[i - 1]["Clk_OutTime"].ToString()).ToShortTimeString();
                            DateTime firstDate = DateTime.Parse(d1);
                            DateTime secondDate = DateTime.Parse(d2);
                            dblOutDutyMinutes = dblOutDutyMinutes + double.Parse(firstDate.Subtract(secondDate).TotalMinutes.ToString());
                        }

                    }
                }
            }

            catch (Exception Ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CalculateOnDutyWorkHours; SwipeCardNo : " + inSwipeCardNo + "; Date : " + Date + "; Error : " + Ex.Message);
            }
            return dblOutDutyMinutes;
        }


        /// <summary>
        /// Returns the minutes the employee was due to work. Both halves count, minus the half
        /// covered by leave, minus the permission minutes. For example, halves of 240 and 240 with
        /// a First Session leave and 30 permission minutes give 240 - 30 = 210. A Full Day leave
        /// starts from 0. Any other LeaveDay value, including empty, counts both halves.
        /// </summary>
        public double CalculateSupposedToWorkHours(TimeSpan ShiftWorkHrs, double inFirstHalfMins, double inSecondHalfMins, string LeaveDay, double permissionMints)
        {
            double HrsToWork = 0;

            HrsToWork = inFirstHalfMins + inSecondHalfMins;

            switch (LeaveDay)
            {
                case "First Session":
                    HrsToWork = inSecondHalfMins;
                    break;
                case "Second Session":
                    HrsToWork = inFirstHalfMins;
                    break;
                case "Full Day":
                    HrsToWork = 0; ;
                    break;
                default:// Absent

                    HrsToWork = inFirstHalfMins + inSecondHalfMins;
                    break;
            }

            return HrsToWork - permissionMints;
        }

        /// <summary>
        /// Returns how late the first punch was. It picks the reference in-time first: the
        /// second-half start when the morning is on leave, the permission end time when the shift
        /// start falls inside the permission window, and otherwise the actual shift start. The
        /// entry is late only after reference plus grace, but the amount is measured from the
        /// reference itself. For example, a 09:00 start with 00:15 grace and a first in at 09:20
        /// gives 20 minutes, while 09:10 gives zero. Any failure is logged and zero is returned.
        /// </summary>
        public TimeSpan CalculateLateEntry(string inEmployeeCodeId, DateTime dtmDate, string inActualShfInTime, string inShftGraceInTime, string inSecondHalfStartTime, TimeSpan tsFirstInTime, DateTime dtmFirstInDateTime, string strDate)
        {
            TimeSpan tsLateEntry;
            tsLateEntry = new TimeSpan();
            try
            {
                // strLeaveDay must be cleared first. CheckLeave reads its previous value, so
                // without this a leave found for an earlier employee or date would carry into this
                // one.
                strLeaveDay = String.Empty;
                string strLateEntry = String.Empty;
                DataTable dtblPermission = new DataTable();


                DataTable dtblLeave = new DataTable();
                try
                {
                    // The permission and leave lookups each have their own try block. A failure in
                    // either is logged and the late-entry calculation carries on with what it has.
                    dtblPermission = CheckPermissionAppliedorNot(inEmployeeCodeId, dtmDate);
                    if (dtblPermission.Rows.Count > 0)
                    {
                        DateTime.Parse(dtblPermission.Rows[0]["Permission_FromTime"].ToString());
                        DateTime.Parse(dtblPermission.Rows[0]["Permission_ToTime"].ToString());
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToEventLog("DataProcess", "function : CalculateLateEntry(Permission) ; EmployeeCodeId : " + inEmployeeCodeId + "; Date : " + dtmDate + "; Error : " + ex.ToString());
                }

                dtblLeave = new DataTable();
                try
                {
                    dtblLeave = CheckLeaveAppliedorNot(inEmployeeCodeId, dtmDate);
                    if (dtblLeave.Rows.Count > 0)
                    {
                        // Only the first leave row is classified. CheckLeave stores its answer in
                        // strLeaveDay, which is the value tested below.
                        strLeaveDay = CheckLeave(dtmDate, dtblLeave.Rows[0]["Leave_FromDate"].ToString(), dtblLeave.Rows[0]["Leave_ToDate"].ToString(), dtblLeave.Rows[0]["Leave_SessionFrom"].ToString(), dtblLeave.Rows[0]["Leave_SessionTo"].ToString());
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorToEventLog("DataProcess", "function : CalculateLateEntry(Leave) ; EmployeeCodeId : " + inEmployeeCodeId + "; Date : " + dtmDate + "; Error : " + ex.ToString());
                }

                string strShfInTimeWithPermission = string.Empty;
                if (strLeaveDay == "First Session")
                {
                    strShfInTimeWithPermission = inSecondHalfStartTime;
                }

                if (strShfInTimeWithPermission == string.Empty)
                {
                    if (dtblPermission.Rows.Count > 0)
                    {
                        DateTime dtmShfInTime;
                        dtmShfInTime = new DateTime();
                        dtmShfInTime = System.DateTime.Parse(dtmDate.ToString("yyyy-MM-dd") + " " + inActualShfInTime);

                        // dtmPermissionFromDateTime and dtmPermissionToDateTime are class fields
                        // that this method does not assign. The shift start on dtmDate is compared
                        // against them inclusively.
                        if (dtmShfInTime >= dtmPermissionFromDateTime && dtmShfInTime <= dtmPermissionToDateTime)
                            strShfInTimeWithPermission = DateTime.Parse(dtblPermission.Rows[0]["Permission_ToTime"].ToString()).ToShortTimeString();

                        else
                            strShfInTimeWithPermission = inActualShfInTime;
                    }
                    else
                    {
                        strShfInTimeWithPermission = inActualShfInTime;
                    }
                }

                TimeSpan tsShfInTime = System.DateTime.Parse(strShfInTimeWithPermission).TimeOfDay;


                TimeSpan tsShftEntryGraceInTime;
                DateTime dtmShfInTimeGracePeriod;
                DateTime dtmShfInTimeWithDate;
                dtmShfInTimeGracePeriod = new DateTime();
                dtmShfInTimeWithDate = new DateTime();
                // The grace text is parsed as a time of day and added to the reference time, so
                // 00:15 adds 15 minutes. Both date-times are built from strDate rather than
                // dtmDate.
                tsShftEntryGraceInTime = tsShfInTime.Add(DateTime.Parse(inShftGraceInTime).TimeOfDay);
                dtmShfInTimeWithDate = System.DateTime.Parse(strDate + " " + tsShfInTime.ToString());
                dtmShfInTimeGracePeriod = System.DateTime.Parse(strDate + " " + tsShftEntryGraceInTime.ToString());

                tsFirstInTime = System.DateTime.Parse(tsFirstInTime.ToString().Substring(0, 5)).TimeOfDay;



                // Only a first punch after the grace limit produces a late amount. The span runs
                // from the reference in-time, not from the end of grace.
                if (dtmFirstInDateTime > dtmShfInTimeGracePeriod)
                {

                    tsLateEntry = dtmFirstInDateTime.Subtract(dtmShfInTimeWithDate);
                    strLateEntry = GetTotalHours(tsLateEntry);

                }
                if (strLateEntry == string.Empty)
                {

                    strLateEntry = "00:00";
                }

            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CalculateLateEntry ; EmployeeCodeId : " + inEmployeeCodeId + "; Date : " + dtmDate + "; Error : " + ex.ToString());
            }
            return tsLateEntry;
        }

        /// <summary>
        /// Passes the employee and date to the bonus-leave reset procedure. A failure is logged and
        /// nothing is returned.
        /// </summary>
        public void ResetBonusLeave(string Employee_Code_Id, DateTime dtmDate)
        {
            string strQuery = string.Empty;
            try
            {
                OleDbParameter parEmployee_Code_Id = new OleDbParameter("@Employee_Code_Id", Employee_Code_Id);
                OleDbParameter parDate = new OleDbParameter("@dtmDate", dtmDate);


                OleDbParameter[] parameterList = { parEmployee_Code_Id, parDate };

                objDatafunction.SP_Execute(parameterList, "Proc_Ta_ResetBonusLeaveForService");
            }

            catch (Exception ex)
            {

                WriteErrorToEventLog("DataProcess", "function : ResetBonusLeave ; EmployeeCodeId : " + Employee_Code_Id + "; Date : " + dtmDate + "; Error : " + ex.ToString());
            }
        }

        /// <summary>
        /// Stores the first cell of the level procedure result in the shared field gstrCompanyId,
        /// or 0 when there are no rows. After an exception the field keeps its earlier value, and
        /// that value is returned.
        /// </summary>
        public string GetLevelId(string inClk_EmpId, string inClk_Date)
        {
            try
            {
                DataTable dtbl = new DataTable();
                OleDbParameter parEmployeeId = new OleDbParameter("@inClk_EmpId", inClk_EmpId);
                OleDbParameter parClk_Date = new OleDbParameter("@inClk_Date", inClk_Date);
                OleDbParameter[] parameterList = { parEmployeeId, parClk_Date };
                dtbl = objDatafunction.SelectDatas(parameterList, "Proc_Ta_GetLevelIdForService");

                if (dtbl.Rows.Count != 0)
                {
                    gstrCompanyId = Convert.ToString(dtbl.Rows[0][0]);
                }

                else
                {
                    gstrCompanyId = "0";
                }
            }

            catch (Exception Ex)
            {

                WriteErrorToEventLog("DataProcess", "Function : GetLevelId(Proc.Name : Proc_Ta_GetLevelIdForService(" + inClk_EmpId + "," + inClk_Date + "); Error : " + Ex.ToString());
            }
            return gstrCompanyId;
        }

        /// <summary>
        /// Converts GetLevelId's text to an int. Convert.ToInt32 throws on non-numeric text, and
        /// nothing here catches it.
        /// </summary>
        public int GetCompanyId(string inClk_EmpId, string inClk_Date)
        {

            return Convert.ToInt32(GetLevelId(inClk_EmpId, inClk_Date));
        }

        /// <summary>
        /// Reads the Id column into the shared field gintCompanyId. With no rows or after a logged
        /// failure, the field's earlier value is returned unchanged.
        /// </summary>
        public int GetCompanyId(int LevelId)
        {
            try
            {
                DataTable dtbl = new DataTable();
                OleDbParameter parLevelId = new OleDbParameter("@LevelId", LevelId);
                OleDbParameter[] parameterList = { parLevelId };
                dtbl = objDatafunction.SelectDatas(parameterList, "Proc_Ta_GetCompanyIdForService");

                if (dtbl.Rows.Count > 0)
                {
                    gintCompanyId = Int32.Parse(Convert.ToString(dtbl.Rows[0]["Id"]));
                }
            }

            catch (Exception ex)
            {

                WriteErrorToEventLog("DataProcess", "Function : GetCompanyId ; LevelId : " + LevelId + " ; Error : " + ex.ToString());
            }

            return gintCompanyId;
        }

        /// <summary>
        /// Sorts how one leave record covers dtmDate into Full Day, First Session or Second
        /// Session. It stores the answer in the strLeaveDay field and also returns it. Dates are
        /// compared as yyyy-MM-dd text, so time parts are ignored. If no case matches, the earlier
        /// strLeaveDay value is returned unchanged.
        /// </summary>
        public string CheckLeave(DateTime dtmDate, string inLeaveFromDate, string inLeaveToDate, string inLeaveFromSession, string inLeaveToSession)
        {
            DateTime dtmLeaveFromDate = System.DateTime.Parse(inLeaveFromDate);
            DateTime dtmLeaveToDate = System.DateTime.Parse(inLeaveToDate);

            string strLeaveFromSession = inLeaveFromSession;
            string strLeaveToSession = inLeaveToSession;

            if (dtmLeaveFromDate.ToString("yyyy-MM-dd") == dtmDate.ToString("yyyy-MM-dd") && dtmLeaveToDate.ToString("yyyy-MM-dd") == dtmDate.ToString("yyyy-MM-dd")) // Same day leave
            {
                // For a leave that starts and ends on the date, an empty strLeaveDay maps the
                // sessions directly. If a value is already set, another single-half leave turns
                // the day into Full Day, as with a morning leave followed by an afternoon leave.
                if (strLeaveDay == string.Empty)
                {
                    if (strLeaveFromSession == "First half" && strLeaveToSession == "Second half") // Full day
                    {
                        strLeaveDay = "Full Day";
                    }
                    else if (strLeaveFromSession == "First half" && strLeaveToSession == "First half") // First Session
                    {
                        strLeaveDay = "First Session";
                    }
                    else if (strLeaveFromSession == "Second half" && strLeaveToSession == "Second half") // Second Session
                    {
                        strLeaveDay = "Second Session";
                    }
                }
                else
                {
                    if ((strLeaveFromSession == "First half" && strLeaveToSession == "First half") || (strLeaveFromSession == "Second half" && strLeaveToSession == "Second half")) // Full day
                    {
                        strLeaveDay = "Full Day";
                    }
                }
            }
            else if (dtmLeaveFromDate.ToString("yyyy-MM-dd") == dtmDate.ToString("yyyy-MM-dd") && dtmLeaveToDate.ToString("yyyy-MM-dd") != dtmDate.ToString("yyyy-MM-dd")) // Leave from date
            {
                // For a leave that starts on this date and runs on to a later day, starting in the
                // first half covers the whole day. Starting in the second half covers only the
                // afternoon.
                if (strLeaveFromSession == "First half") // Full day
                {
                    strLeaveDay = "Full Day";
                }
                else if (strLeaveFromSession == "Second half") // Second Session
                {
                    strLeaveDay = "Second Session";
                }
            }
            else if (dtmLeaveFromDate.ToString("yyyy-MM-dd") != dtmDate.ToString("yyyy-MM-dd") && dtmLeaveToDate.ToString("yyyy-MM-dd") == dtmDate.ToString("yyyy-MM-dd")) // Leave to date
            {
                // For a leave that ends on this date, ending after the first half covers only the
                // morning. Ending after the second half covers the whole day.
                if (strLeaveToSession == "First half") // First Session
                {
                    strLeaveDay = "First Session";
                }
                else if (strLeaveToSession == "Second half") // Full day
                {
                    strLeaveDay = "Full Day";
                }
            }
            else if (System.DateTime.Parse(dtmLeaveFromDate.ToString("yyyy-MM-dd")) < dtmDate && System.DateTime.Parse(dtmLeaveToDate.ToString("yyyy-MM-dd")) > dtmDate) // Leave between from date and to date
            {
                strLeaveDay = "Full Day";
            }
            return strLeaveDay;
        }

       

        /// <summary>
        /// Maps leave type names to category codes. Restricted Holiday becomes RH, and the other
        /// known names stay as they are. Any other or differently cased name gives an empty string.
        /// </summary>
        public string GetLeaveCategory(string inType)
        {
            string strLeaveCategory = string.Empty;

            switch (inType)
            {
                case "Leave":
                    strLeaveCategory = "Leave";
                    break;
                case "Restricted Holiday":
                    strLeaveCategory = "RH";
                    break;
                case "Comp Off":
                    strLeaveCategory = "Comp Off";
                    break;
                case "ESI":
                    strLeaveCategory = "ESI";
                    break;
                case "LOP":
                    strLeaveCategory = "LOP";
                    break;
            }
            return strLeaveCategory;
        }

        /// <summary>
        /// Returns LeaveType from the first procedure row. With no rows, a null or empty value, or
        /// a logged failure, the result is an empty string.
        /// </summary>
        public string GetLeaveType(long inLeaveTypeId)
        {
           
            string strLeaveType = string.Empty;
            try
            {

                DataTable dtbl = new DataTable();
                OleDbParameter parLeaveType = new OleDbParameter("@inLeaveTypeId", inLeaveTypeId);
                OleDbParameter[] parameterList = { parLeaveType };
                dtbl = objDatafunction.SelectDatas(parameterList, "Proc_Ta_GetLeaveTypeForservice");

                if (dtbl.Rows.Count > 0)
                {
                    if (dtbl.Rows[0]["LeaveType"] != System.DBNull.Value && System.Convert.ToString(dtbl.Rows[0]["LeaveType"]) != string.Empty)
                    {
                        strLeaveType = System.Convert.ToString(dtbl.Rows[0]["LeaveType"]);
                    }
                }
            }
            catch (Exception ex)
            {

                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_Ta_GetLeaveTypeForservice(" + inLeaveTypeId + "); Error : " + ex.ToString());
            }

            return strLeaveType;
        }

        /// <summary>
        /// Returns YearSettings_Id from the first procedure row for the date. With no rows, an
        /// empty value or a logged failure, the result is 0.
        /// </summary>
        public int GetYearSettingId(DateTime dtmDate)
        {
            int intRetVal = 0;
            try
            {
                DataTable dtblYearSetting = new DataTable();
                string strQuery = string.Empty;

                OleDbParameter parDate = new OleDbParameter("@dtmDate", dtmDate);

                OleDbParameter[] parameterList = { parDate };

                dtblYearSetting = objDatafunction.SelectDatas(parameterList, "Proc_Ta_GetYearSettingIdForService");

                if (dtblYearSetting.Rows.Count > 0)
                {
                    if (dtblYearSetting.Rows[0]["YearSettings_Id"] != System.DBNull.Value && System.Convert.ToString(dtblYearSetting.Rows[0]["YearSettings_Id"]) != string.Empty)
                    {
                        intRetVal = Int32.Parse(System.Convert.ToString(dtblYearSetting.Rows[0]["YearSettings_Id"]));
                    }
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetYearSettingId ; Date : " + dtmDate + "; Error : " + ex.ToString());
            }
            return intRetVal;
        }
    }
}
