/*
 * Records a day's attendance for an employee who has no punches, picks a status and writes it back
 * to that day's processed-data row. UpdateAttendance_PunchesNotAvailed picks the status in a fixed
 * order: holiday, then weekly off, then an applied leave or other category, then plain absence.
 * getAttendanceStatusUsingFlag supplies the fixed status texts. The method also reads state shared
 * with the rest of the partial class (strLeaveDay, dtPermission and objDatafunction), so
 * strLeaveDay must already describe this day before the call. The finished UPDATE text clears
 * every punch-derived value and goes to a stored procedure as one parameter.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.ServiceProcess;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        /// <summary>
        /// Maps a flag to the status text stored in the Attendance columns; any other flag, null
        /// included, falls to the default case and yields an empty string.
        /// </summary>
        private string getAttendanceStatusUsingFlag(string strflag)
        {
            string strAttStatus = "";
            switch (strflag)
            {
                case "H":
                    strAttStatus = "Holiday";
                    break;
                case "A":
                    strAttStatus = "Absent";
                    break;
                case "WO":
                    strAttStatus = "Weekly Off";
                    break;
                case "P":
                    strAttStatus = "Present";
                    break;
                default:
                    break;
            }
            return strAttStatus;
        }

        /// <summary>
        /// Its result is a database side effect: the TA_Tbl_ProcessedData row picked by
        /// inProcess_Rec_ID gets the shift, day count, attendance codes and work hours for a day
        /// without punches. dtmWorkHrs is the expected working time, and it may be reduced here for
        /// half-day leave or permission before it is written.
        /// </summary>
        private void UpdateAttendance_PunchesNotAvailed(long inProcess_Rec_ID, int inEmployee_Id, string inEmployee_Code_Id,
                                                    string inDate, bool isTempWeekday, int intYearSettingId, int intShiftId,
                                                    DateTime dtmDate,
                                                    DataTable dtShift, DateTime dtmWorkHrs, string strWorkHrs,
                                                    int isAdditionalWeeklyOff, int HolidayId, DataTable dtLeave,
                                                    int EarlyEntryCalc, int lateExitCalc, string strLeaveCode,
                                                    string strLeaveCategory)
        {
            // These defaults describe a full absent day, and each branch below overwrites only
            // what it knows. For example, a leave whose LeaveType_id is zero leaves both session
            // codes as Absent.
            double dblTotalDays = 1;
            string strAttendance = "Absent";
            string strAttendance_FNShift = "Absent";
            string strAttendance_ANShift = "Absent";
            string strLeaveType = "";
            string strStartTime = string.Empty;
            string strEndTime = string.Empty;

            // Start and end times are kept only when the shift row holds non-null, non-empty
            // values, and they are later written only for a positive shift id.
            if (dtShift.Rows.Count > 0)
            {
                if (dtShift.Rows[0]["Shift_StartTime"] != DBNull.Value && Convert.ToString(dtShift.Rows[0]["Shift_StartTime"]) != string.Empty)
                {
                    strStartTime = Convert.ToString(dtShift.Rows[0]["Shift_StartTime"]);
                }
                if (dtShift.Rows[0]["Shift_EndTime"] != DBNull.Value && Convert.ToString(dtShift.Rows[0]["Shift_EndTime"]) != string.Empty)
                {
                    strEndTime = Convert.ToString(dtShift.Rows[0]["Shift_EndTime"]);
                }
            }

            // Holiday wins over weekly off, and both win over any leave. A shift id of -1 or an
            // additional weekly-off flag of 1 is what marks a weekly off here. Both session codes
            // then copy the day status.
            if (HolidayId != 0 || intShiftId == -1 || isAdditionalWeeklyOff == 1) // Check for Holiday/Week Off
            {
                if (HolidayId != 0)
                {
                    strAttendance = getAttendanceStatusUsingFlag("H");
                }
                else if (intShiftId == -1 || isAdditionalWeeklyOff == 1)
                {
                    strAttendance = getAttendanceStatusUsingFlag("WO");
                }
                strAttendance_ANShift = strAttendance;
                strAttendance_FNShift = strAttendance;
                // ResetBonusLeave runs on holidays, weekly offs, leave days and absences with a
                // shift, but not when there is neither a positive shift nor a leave.
                ResetBonusLeave(inEmployee_Code_Id, dtmDate);
            }
            else if (dtLeave.Rows.Count > 0)
            {
                // With an empty category nothing changes, so the day stays Absent with a full-day
                // count, though ResetBonusLeave still runs below.
                if (strLeaveCategory != string.Empty)
                {
                    if (strLeaveCategory == "Leave")
                    {
                        if (dtLeave.Rows[0]["LeaveType_id"] != DBNull.Value)
                        {
                            // A positive LeaveType_id is turned into a leave name by GetLeaveType;
                            // if that name comes back empty, the Absent defaults stand.
                            if (int.Parse(Convert.ToString(dtLeave.Rows[0]["LeaveType_id"])) > 0)
                            {
                                strLeaveType = GetLeaveType(int.Parse(Convert.ToString(dtLeave.Rows[0]["LeaveType_id"])));
                                if (strLeaveType != string.Empty)
                                {
                                    // A session leave marks only its own half and sets the day
                                    // count to 0.5. The expected work hours switch to the other
                                    // half's working hours from the shift row, so that row must
                                    // exist. For example, with a First Session leave the FN code
                                    // becomes the leave name, AN stays Absent, and WorkHrs becomes
                                    // the second-half hours.
                                    switch (strLeaveDay)
                                    {
                                        case "Full Day":
                                            dblTotalDays = 1;
                                            strAttendance_FNShift = strLeaveType;
                                            strAttendance_ANShift = strLeaveType;
                                            break;
                                        case "First Session":
                                            strAttendance_FNShift = strLeaveType;
                                            dtmWorkHrs = Convert.ToDateTime(dtShift.Rows[0]["Shift_SecondHalfWorkingHours"]);
                                            dblTotalDays = 0.5;
                                            break;
                                        case "Second Session":
                                            strAttendance_ANShift = strLeaveType;
                                            dblTotalDays = 0.5;
                                            dtmWorkHrs = Convert.ToDateTime(dtShift.Rows[0]["Shift_FirstHalfWorkingHours"]);
                                            break;
                                        default:
                                            break;
                                    }
                                    // The day-level status takes the leave name for every
                                    // strLeaveDay value, including one the switch does not match.
                                    strAttendance = strLeaveType;
                                }
                            }
                            else
                            {
                                // For a zero or negative LeaveType_id, the day status comes from
                                // the leave row's Type column and both session codes stay Absent.
                                if (strLeaveDay == "Full Day")
                                {
                                    dblTotalDays = 1;
                                }
                                strAttendance = Convert.ToString(dtLeave.Rows[0]["Type"]);
                            }
                        }
                    }
                    else
                    {
                        // A category other than Leave is used as the status exactly as given, with
                        // the same session split and half-day handling as a named leave.
                        strAttendance = strLeaveCategory;
                        switch (strLeaveDay)
                        {
                            case "Full Day":
                                dblTotalDays = 1;
                                strAttendance_FNShift = strLeaveCategory;
                                strAttendance_ANShift = strLeaveCategory;
                                break;
                            case "First Session":
                                strAttendance_FNShift = strLeaveCategory;
                                dblTotalDays = 0.5;
                                dtmWorkHrs = Convert.ToDateTime(dtShift.Rows[0]["Shift_SecondHalfWorkingHours"]);
                                break;
                            case "Second Session":
                                strAttendance_ANShift = strLeaveCategory;
                                dblTotalDays = 0.5;
                                dtmWorkHrs = Convert.ToDateTime(dtShift.Rows[0]["Shift_FirstHalfWorkingHours"]);
                                break;
                            default:
                                break;
                        }
                    }
                }
                ResetBonusLeave(inEmployee_Code_Id, dtmDate);
            }
            else
            {
                // With no leave and a positive shift, the day is Absent. With any other shift id
                // the status is left empty, and the update later writes that as Absent.
                if (intShiftId > 0)
                {
                    strAttendance = getAttendanceStatusUsingFlag("A");
                    strAttendance_ANShift = strAttendance;
                    strAttendance_FNShift = strAttendance;
                    ResetBonusLeave(inEmployee_Code_Id, dtmDate);
                }
                else
                {
                    strAttendance = string.Empty;
                }
                // Permission Calculation
                dtPermission = CheckPermissionAppliedorNot(inEmployee_Code_Id, dtmDate);
                // Permission is looked up only in this branch, into the dtPermission field that
                // the update below also reads. When it carries hours, they are taken off the
                // expected work hours; for example, 08:00 minus a No_Of_Hours of 01:30 gives
                // 06:30.
                if (dtPermission.Rows.Count > 0 && dtPermission.Rows[0]["No_Of_Hours"] != DBNull.Value
                    && dtPermission.Rows[0]["No_Of_Hours"].ToString() != string.Empty)
                {
                    dtmWorkHrs = Convert.ToDateTime(dtmWorkHrs.Subtract(Convert.ToDateTime(dtPermission.Rows[0]["No_Of_Hours"].ToString()).TimeOfDay));
                }
            }

            // Update process table
            try
            {
                // The UPDATE is built as text. Text values are wrapped as N'...', and the leave
                // code and attendance texts have their single quotes doubled so they stay inside
                // their literals. Each segment up to the work-hours clause ends with a comma and
                // every later clause starts with one, so the WorkHrs clause must stay the first
                // clause after the reset fields.
                string strUpdateQuery = "UPDATE TA_Tbl_ProcessedData " +
                    "SET Shift_Id=" + intShiftId + "" +
                    ",TotalDays=" + dblTotalDays + "" +
                    ",LeaveCode =N'" + strLeaveCode.Replace("'", "''") + "'" +
                    ",ProcessFlag = 1" +
                    ",Status = NULL" +
                    ",";
                // The Attendance column never receives an empty string, because an empty status is
                // written as Absent.
                if (strAttendance == string.Empty)
                {
                    strUpdateQuery += "Attendance = N'Absent',";
                    strUpdateQuery += " FNAttendanceCode=N'" + strAttendance_FNShift.Replace("'", "''") + "' , ANAttendanceCode=N'" + strAttendance_ANShift.Replace("'", "''") + "',";
                }
                else
                {
                    strUpdateQuery += "Attendance = N'" + strAttendance.Replace("'", "''") + "',";
                    strUpdateQuery += " FNAttendanceCode=N'" + strAttendance_FNShift.Replace("'", "''") + "' , ANAttendanceCode=N'" + strAttendance_ANShift.Replace("'", "''") + "',";
                }
                // Every punch-derived time, date and minute count is reset, since the day has no
                // punches.
                strUpdateQuery += "InTime =N'00:00',LateIn=N'00:00',LateInMins=0,Inpunch=NULL,Indate=NULL,";
                strUpdateQuery += "OutTime =N'00:00',EarlyOut=N'00:00',EarlyOutMins=0,HrsExtra=N'00:00',ExtraMins=0,OtMins=0,OvertimeStatus=NULL,NormOT=N'00:00',OffOT=N'00:00',HolOT=N'00:00',Outdate=NULL,Outpunch=NULL,";
                if (intShiftId > 0)
                {
                    string strShiftHrs = string.Empty;
                    string strShiftMins = string.Empty;
                    // A full-day leave records no expected hours, and a temporary weekday uses the
                    // supplied strWorkHrs text as given. Otherwise dtmWorkHrs is padded to two
                    // digits each; for example, 7 hours 5 minutes becomes 07:05.
                    if (strLeaveDay == "Full Day")
                    {
                        strUpdateQuery += "WorkHrs =N'00:00'";
                    }
                    else if (isTempWeekday == true)
                    {
                        strUpdateQuery += "WorkHrs =N'" + strWorkHrs + "'";
                    }
                    else
                    {
                        strShiftHrs = dtmWorkHrs.Hour.ToString().Length > 1 ? dtmWorkHrs.Hour.ToString() : "0" + dtmWorkHrs.Hour.ToString();
                        strShiftMins = dtmWorkHrs.Minute.ToString().Length > 1 ? dtmWorkHrs.Minute.ToString() : "0" + dtmWorkHrs.Minute.ToString();
                        strUpdateQuery += "WorkHrs =N'" + strShiftHrs + ":" + strShiftMins + "'";
                    }

                    if (strStartTime != "")
                    {
                        strUpdateQuery += ",Shift_StartTime =N'" + strStartTime + "'";
                    }
                    if (strEndTime != "")
                    {
                        strUpdateQuery += ",Shift_EndTime =N'" + strEndTime + "'";
                    }
                }
                else
                {
                    // Without a positive shift, the expected hours and the shift times are set to
                    // NULL.
                    strUpdateQuery += "WorkHrs = NULL";
                    strUpdateQuery += ",Shift_StartTime = NULL";
                    strUpdateQuery += ",Shift_EndTime = NULL";
                }
                // Only a value of exactly 1 is kept; any other flag value is stored as 0.
                strUpdateQuery += ",EarlyEntry =" + (EarlyEntryCalc == 1 ? EarlyEntryCalc : 0) + "";
                strUpdateQuery += ",LateExit = " + (lateExitCalc == 1 ? lateExitCalc : 0) + "";
                strUpdateQuery += ",HrsWork =N'00:00',HrsOT =N'00:00'";
                strUpdateQuery += ",HrsLess =N'00:00',LessHoursInMins=0";
                strUpdateQuery += ",BreakHrs =N'00:00'";
                strUpdateQuery += ",LunchHrs =N'00:00'";
                strUpdateQuery += ",HoursWorkInMins =N'0'";
                strUpdateQuery += ",BreakHrsInMins =N'0'";
                strUpdateQuery += ",LunchHrsInMins =N'0',WorkHoursInMins=0";
                strUpdateQuery += ",YearSettingId =N'" + intYearSettingId + "'";
                // The permission minutes come from the span between the row's from and to times.
                // For example, 10:00 to 11:30 gives the span text 01:30:00, which goes to
                // ConvertHoursMinsToMinutes, and its result is stored. PermissionHrs stores the
                // row's No_Of_Hours text as it is.
                if (dtPermission.Rows.Count > 0)
                {
                    DateTime dtmPermissionToTime = Convert.ToDateTime(Convert.ToString(dtPermission.Rows[0]["Permission_ToTime"]));
                    DateTime dtmPermissionFromTime = Convert.ToDateTime(Convert.ToString(dtPermission.Rows[0]["Permission_FromTime"]));
                    TimeSpan tsPermissionHrs = dtmPermissionToTime.Subtract(dtmPermissionFromTime);
                    strUpdateQuery += ",PermissionHrsInMins=N'" + ConvertHoursMinsToMinutes(tsPermissionHrs.ToString()) + "'";
                    strUpdateQuery += ",PermissionHrs =N'" + Convert.ToString(dtPermission.Rows[0]["No_Of_Hours"]) + "'";
                }
                else
                {
                    strUpdateQuery += ",PermissionHrsInMins= 0";
                    strUpdateQuery += ",PermissionHrs=N'00:00'";
                }
                strUpdateQuery += " WHERE Process_Rec_ID = " + inProcess_Rec_ID + "";
                if (strUpdateQuery != string.Empty)
                {
                    // The whole statement goes as the single @UpdateQuery parameter to the stored
                    // procedure Proc_Ta_UpdateProcessedDataForService.
                    OleDbParameter sqlUpdateQuery = new OleDbParameter("@UpdateQuery", strUpdateQuery);
                    OleDbParameter[] objNewParam = new OleDbParameter[] { sqlUpdateQuery };
                    objDatafunction.SP_Execute(objNewParam, "Proc_Ta_UpdateProcessedDataForService");
                }
            }
            catch (Exception ex)
            {
                // Failures while building or running the update are logged with the record id,
                // employee id and date and are not rethrown, so the exception never reaches the
                // caller.
                WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(UPDATE TA_Tbl_ProcessedData3); ProcessRecID : "
                        + inProcess_Rec_ID + "; EmployeeId : " + inEmployee_Id + "; Date : " + inDate + "; Error : " + ex.ToString());
            }
        }
    }
}
