/*
 * Holds the service's database lookups and updates for attendance processing. Most members build
 * an OleDbParameter array and pass it, with a stored procedure name, to objDatafunction.
 * GetLastOutPunchType builds SQL text instead. Each then reads the first row of the returned
 * DataTable, or a scalar or return value. Company-wide inputs come from the shared fields
 * gstrCompanyId, gintCompanyId and gstrDefaultMonthClosureDate, and GetOvertimeDetails writes its
 * results into shared overtime fields rather than returning them. Most lookups log failures
 * through WriteErrorToEventLog and return an empty string, 0 or an empty table, while GetLastOut,
 * GetLastOutPunchType and the attendance update methods pass exceptions on to the caller.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Data.OleDb;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        #region "functions"

        #region "GetFirstIn"
        /// <summary>
        /// Returns the FirstIn value of the first row from Proc_Ta_GetFirstInDetailsForService as
        /// text. It returns an empty string when there are no rows, the value is null or blank, or
        /// the call fails; a failure is only logged, so callers cannot tell it apart from a day
        /// with no punch.
        /// </summary>
        public string GetFirstIn(string inSwipeCardNo, string inDate)
        {
            DataTable dtbl = new DataTable();
            string strFirstIn = string.Empty;
            try
            {
                OleDbParameter personnel = new OleDbParameter("@inSwipeCardNo", inSwipeCardNo);
                OleDbParameter date = new OleDbParameter("@inDate", inDate);
                OleDbParameter[] parameters = { personnel, date };
                dtbl = objDatafunction.SelectDatas(parameters, "Proc_Ta_GetFirstInDetailsForService");
                if ((dtbl.Rows.Count > 0) && (dtbl.Rows[0]["FirstIn"] != DBNull.Value) && (Convert.ToString(dtbl.Rows[0]["FirstIn"]) != string.Empty))
                {
                    strFirstIn = Convert.ToString(dtbl.Rows[0]["FirstIn"]);
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : GetFirstIn(Proc.Name:Proc_Ta_GetFirstInDetailsForService(" + inSwipeCardNo + "," + inDate + "); Error : " + ex.ToString());
            }
            return strFirstIn;
        }
        #endregion

        #region "GetLastOut"
        /// <summary>
        /// Works like GetFirstIn but also sends the company id and the shift id. A failure is
        /// logged with the card number and date and then rethrown, so the caller's own handler
        /// decides what happens next.
        /// </summary>
        public string GetLastOut(string inSwipeCardNo, string inDate, int intShiftId)
        {
            DataTable dtbl = new DataTable();
            string strLastOut = string.Empty;
            try
            {
                OleDbParameter personnel = new OleDbParameter("@Employeecode", inSwipeCardNo);
                OleDbParameter date = new OleDbParameter("@Date", inDate);
                // Uses the string company field gstrCompanyId, while the other procedures in this
                // file take gintCompanyId.
                OleDbParameter CompId = new OleDbParameter("@CompanyId", gstrCompanyId);
                OleDbParameter shiftid = new OleDbParameter("@intShiftId", intShiftId);
                OleDbParameter[] parameters = { personnel, date, CompId, shiftid };
                dtbl = objDatafunction.SelectDatas(parameters, "Proc_Ta_GetLastOutForServiceDataProcess");
                if ((dtbl.Rows.Count > 0) && (dtbl.Rows[0]["LastOut"] != DBNull.Value) && (Convert.ToString(dtbl.Rows[0]["LastOut"]) != string.Empty))
                {
                    strLastOut = Convert.ToString(dtbl.Rows[0]["LastOut"]);
                }

                return strLastOut;
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetLastOut; SwipeCardNo : " + inSwipeCardNo + "; Date : " + inDate + "; Error : " + ex.ToString());
                throw ex;
            }
        }
        #endregion

        #region "FillTempProcessTable"
        /// <summary>
        /// Runs Proc_Ta_GetMonthClosureEndDateForService with the company id and default
        /// month-closure date held in the shared fields, so those fields must be set before this is
        /// called. Nothing is returned, and a failure is only logged.
        /// </summary>
        public void FillTempProcessTable()
        {
            try
            {
                OleDbParameter CompId = new OleDbParameter("@CompanyId", gintCompanyId);
                OleDbParameter DefaultMonthClosureDate = new OleDbParameter("@DefaultMonthClosureDate", gstrDefaultMonthClosureDate);
                OleDbParameter[] parameters = { CompId, DefaultMonthClosureDate };
                objDatafunction.SP_Execute(parameters, "Proc_Ta_GetMonthClosureEndDateForService");
            }
            catch (Exception ex)
            {
             WriteErrorToEventLog("DataProcess", "Function : FillTempProcessTable(Proc.Name:Proc_Ta_GetMonthClosureEndDateForService(" + gintCompanyId + "," + gstrDefaultMonthClosureDate + ")) ; Error : " + ex.ToString());
            }
        }
        #endregion

        #region "FillMissedOutEmployees"
        /// <summary>
        /// Runs Proc_Ta_Delete_CompanyDetailsForService, then Proc_Ta_GetChildrenLevels with
        /// gintCompanyId as the parent, then PROC_TA_INSERT_PROCESSDATA_SERVICE, in that order.
        /// Each step has its own try block, so a failure is logged and the next step still runs
        /// against whatever the earlier steps left.
        /// </summary>
        public void FillMissedOutEmployees()
        {
            try
            {
            objDatafunction.SP_Execute_NoParam("Proc_Ta_Delete_CompanyDetailsForService");
             }
             catch (Exception ex)
             {
                 WriteErrorToEventLog("DataProcess", "Function : FillMissedOutEmployees() ; Error : " + ex.ToString());
             }
            // This parameter is built outside any try block; it only wraps a field value and does
            // not touch the database.
            OleDbParameter parentID = new OleDbParameter("@ParentID", gintCompanyId);
            OleDbParameter[] parameters1 = { parentID };
            try
            {
                objDatafunction.SP_Execute(parameters1, "Proc_Ta_GetChildrenLevels");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : FillMissedOutEmployees(Proc.Name: Proc_Ta_GetChildrenLevels(" + gintCompanyId + ")) ; Error : " + ex.ToString());
            }
            try
            {
                objDatafunction.SP_Execute_NoParam("PROC_TA_INSERT_PROCESSDATA_SERVICE");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : FillMissedOutEmployees(Proc.Name:PROC_TA_INSERT_PROCESSDATA_SERVICE) ; Error : " + ex.ToString());
            }
        }
        #endregion

        #region "GetShiftId"
        /// <summary>
        /// Resolves the shift for one employee and date in two steps. GetLevelId turns the employee
        /// code and date text into a company id, which is then sent with the employee's numeric id
        /// and the date to Proc_TA_SelectShiftIdForService. Any failure along the way, including a
        /// level id that cannot convert to an int, is logged and yields 0.
        /// </summary>
        public int GetShiftId(int inEmployeeId, DateTime dtmDate, string inEmployee_Code_Id)
        {
            int intShiftId = 0;
            int compid = 0;
            try
            {
                // dtmDate.ToString() uses the current culture's format, so GetLevelId receives the
                // date in whatever form the service account's locale writes it.
                compid = Convert.ToInt32(GetLevelId(inEmployee_Code_Id, dtmDate.ToString()));

                OleDbParameter personnel = new OleDbParameter("@EMPLOYEEAUTOID", inEmployeeId);
                OleDbParameter date = new OleDbParameter("@DATE", dtmDate);
                OleDbParameter CompanyId = new OleDbParameter("@COMPANYID", compid);
                OleDbParameter[] parameters = { personnel, date,CompanyId };
                intShiftId = objDatafunction.SP_ExecuteScalar(parameters, "Proc_TA_SelectShiftIdForService");

            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_TA_SelectShiftIdForService(" + inEmployeeId + "," + dtmDate + "); Error : " + ex.ToString());
            }
            return intShiftId;
        }
        #endregion

        #region "TimeFormat"
        /// <summary>
        /// Turns a minute count into "HH:MM" text, such as 135 giving "02:15". Hours above 99 print
        /// with more digits, so 6000 gives "100:00".
        /// </summary>
        public string TimeFormat(double TotMins)
        {
            string strReturn = string.Empty;
            double HrValue = Math.Floor(TotMins / 60);
            double MinValue = TotMins % 60;
            int IntHrValue = Convert.ToInt32(HrValue);
            int IntMinValue = Convert.ToInt32(MinValue);
            // The remainder is always below 60 before rounding, but Convert.ToInt32 rounds to the
            // nearest whole number, so it can become exactly 60. This branch carries that minute
            // into the hours. Example: 119.6 gives 1 hour and 59.6 minutes, which rounds to 60, so
            // the result is "02:00".
            if (Convert.ToInt32(MinValue) >= 60)
            {
                IntMinValue = Convert.ToInt32(MinValue) % 60;
                IntHrValue = IntHrValue + (Convert.ToInt32(MinValue) / 60);
            }
            strReturn = IntHrValue.ToString("00") + ":" + IntMinValue.ToString("00");
            return strReturn;
        }
        #endregion

        #region "ConvertHoursMinsToMinutes"
        /// <summary>
        /// Parses "H:MM" text into total minutes, so "08:30" gives 8*60+30 = 510. Only the first
        /// two colon-separated parts are read. Text without a colon, non-numeric parts or values
        /// outside the short range throw, and nothing here catches them.
        /// </summary>
        public int ConvertHoursMinsToMinutes(string inHoursMins)
        {
            int intTotalTime = 0;
            int intOutPutMinutes = 0;
            string[] strSplitedHrs = inHoursMins.Split(':');
            intTotalTime = short.Parse(strSplitedHrs[0]);
            intOutPutMinutes = short.Parse(strSplitedHrs[1]);
            intTotalTime = (intTotalTime * 60) + intOutPutMinutes;
            return intTotalTime;
        }
        #endregion

        #region "ConvertMinutesToHoursMins"
        /// <summary>
        /// Uses the same arithmetic as TimeFormat: 75 minutes gives "01:15", and a fractional
        /// remainder that rounds up to 60 is carried into the hour.
        /// </summary>
        public string ConvertMinutesToHoursMins(double inTotalMinutes)
        {
            double HrValue = Math.Floor(inTotalMinutes / 60);
            double MinValue = inTotalMinutes % 60;
            int IntHrValue = Convert.ToInt32(HrValue);
            int IntMinValue = Convert.ToInt32(MinValue);
            if (Convert.ToInt32(MinValue) >= 60)
            {
                IntMinValue = Convert.ToInt32(MinValue) % 60;
                IntHrValue = IntHrValue + (Convert.ToInt32(MinValue) / 60);
            }
            string strReturn = IntHrValue.ToString("00") + ":" + IntMinValue.ToString("00");
            return strReturn;
        }
        #endregion

        #region "CheckAdditionalWeekOff"
        /// <summary>
        /// Returns 1 when dtmDate falls on one of the employee's additional week-offs from
        /// Proc_Ta_CheckAdditionalWeekOffForService, else 0. Each row names a weekday and an
        /// ordinal week. The date of that nth weekday in dtmDate's month is computed and compared
        /// with dtmDate. Once any row matches, the flag stays set. An error is logged, and the
        /// result then reflects only the rows checked before it.
        /// </summary>
        public int CheckAdditionalWeekOff(DateTime dtmDate, string SwipeCardNo)
        {
            DateTime dt;
            int intSelectedDay;

            int intWeek = 0;
            int intDay = 0;
            // "NE" means no match; only "E" leads to a return of 1.
            string strDay="NE";
            try
            {
                OleDbParameter personnel = new OleDbParameter("@SwipeCardNo", SwipeCardNo);
                OleDbParameter date = new OleDbParameter("@dtmDate", dtmDate);
                OleDbParameter[] parameters = { personnel, date };
                DataTable dtbl = new DataTable();
                dtbl = objDatafunction.SelectDatas(parameters, "Proc_Ta_CheckAdditionalWeekOffForService");
                for (int i = 0; i < dtbl.Rows.Count; i++)
                {
                    // Both values are reset for each row, so a previous row's values never carry
                    // over when this row's columns are null or blank.
                    intDay = 0;
                    intWeek = 0;
                    if ((dtbl.Rows[i]["Addl_WeekOff_Day"] != DBNull.Value) && (Convert.ToString(dtbl.Rows[i]["Addl_WeekOff_Day"]) != string.Empty))
                    {
                        intDay = GetWeekDay(Convert.ToString(dtbl.Rows[i]["Addl_WeekOff_Day"]));
                    }
                    if ((dtbl.Rows[i]["Addl_WeekOff_Week"] != DBNull.Value) && (Convert.ToString(dtbl.Rows[i]["Addl_WeekOff_Week"]) != string.Empty))
                    {
                        switch (Convert.ToString(dtbl.Rows[i]["Addl_WeekOff_Week"]))
                        {

                            case "First Week":
                                intWeek = 1;
                                break;
                            case "Second Week":
                                intWeek = 2;
                                break;
                            case "Third Week":
                                intWeek = 3;
                                break;
                            case "Fourth Week":
                                intWeek = 4;
                                break;
                            case "Fifth Week":
                                intWeek = 5;
                                break;
                            // Any other week text leaves intWeek at 0, so the row is skipped
                            // below.
                            default:
                                intWeek = 0;
                                break;
                        }

                    }
                    // A row is only tested when both the weekday and the week were recognised;
                    // GetWeekDay returns 0 for unknown names.
                    if (intWeek != 0 && intDay != 0)
                    {
                        dt = new DateTime(dtmDate.Year, dtmDate.Month, 1);
                        // DayOfWeek.ToString() yields the English enum names, which are exactly
                        // the names GetWeekDay's switch expects.
                        string strgetweek = dt.DayOfWeek.ToString();
                        int PresentDay = GetWeekDay(strgetweek);
                        // Counts the days from the 1st of the month to the first wanted weekday,
                        // which is (intDay - PresentDay) mod 7 kept non-negative. Example: the 1st
                        // is a Wednesday (4) and the wanted day is Monday (2). Then (4 + 7 - 2) %
                        // 7 = 2, 7 - 2 = 5 and 5 % 7 = 5, so the first Monday is the 6th; "Second
                        // Week" adds 7 to give the 13th.
                        intSelectedDay = ((7 - (PresentDay + (7 - intDay)) % 7) % 7);
                        // Compares full DateTime values against a midnight date, so dtmDate must
                        // carry no time of day to match. A fifth-week date that runs past the
                        // month end can never equal a date inside the month.
                        if (dt.AddDays(intSelectedDay + ((intWeek - 1) * 7)) == dtmDate)
                        {
                            strDay = "E";
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : CheckAdditionalWeekOff ; SwipeCardNo : " + SwipeCardNo + "; Date : " + dtmDate + "; Error : " + ex.ToString());
            }
            if (strDay == "E")
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        #endregion

        #region "GetWeekDay"
        /// <summary>
        /// Maps an exact, case-sensitive English weekday name to 1 for Sunday through 7 for
        /// Saturday. Any other text, including null, returns 0.
        /// </summary>
        public int GetWeekDay(string WeekDayName)
        {
            int iDayNo = 0;

            try
            {
                switch (WeekDayName)
                {
                    case "Sunday":
                        iDayNo = 1;
                        break;
                    case "Monday":
                        iDayNo = 2;
                        break;
                    case "Tuesday":
                        iDayNo = 3;
                        break;
                    case "Wednesday":
                        iDayNo = 4;
                        break;
                    case "Thursday":
                        iDayNo = 5;
                        break;
                    case "Friday":
                        iDayNo = 6;
                        break;
                    case "Saturday":
                        iDayNo = 7;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "GetWeekDay()" + "\r\n" + ex.Message);

            }
            return iDayNo;
        }

        #endregion

        #region "GettingShiftDetailsUsingShiftId"
        /// <summary>
        /// Returns the rows from Proc_TA_ShiftDetailsByIdForService for one shift. On failure only
        /// the message is logged and an empty table comes back, which callers see the same as a
        /// shift with no details.
        /// </summary>
        public DataTable GettingShiftDetailsUsingShiftId(int intShiftId)
        {
            DataTable dtbl = new DataTable();
            try
            {
                OleDbParameter shiftId = new OleDbParameter("@intShiftId", intShiftId);
                OleDbParameter[] parameters = { shiftId };
                dtbl = objDatafunction.SelectDatas(parameters, "Proc_TA_ShiftDetailsByIdForService");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_TA_ShiftDetailsByIdForService(" + intShiftId + ")" + "\r\n" + ex.Message.ToString());
            }
            return dtbl;
        }
        #endregion

        #region "CheckLeaveAppliedorNot"
        /// <summary>
        /// Returns the leave rows for the employee code and date from
        /// Proc_Ta_SelectLeaveDetailsForService. An empty table means either no leave rows or a
        /// logged failure.
        /// </summary>
        public DataTable CheckLeaveAppliedorNot(string inEmployeeCodeId, DateTime dtmDate)
        {
            DataTable dtbl = new DataTable();
            try
            {
                OleDbParameter personnel = new OleDbParameter("@inEmployee_Code_Id", inEmployeeCodeId);
                OleDbParameter date = new OleDbParameter("@dtmDate", dtmDate);
                OleDbParameter[] parameters = { personnel, date };
                dtbl = objDatafunction.SelectDatas(parameters, "Proc_Ta_SelectLeaveDetailsForService");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_Ta_SelectLeaveDetailsForService(" + inEmployeeCodeId + "," + dtmDate + ")" + "\r\n" + ex.Message);
            }


            return dtbl;
        }
        #endregion

        #region "CheckPermissionAppliedorNot"
        /// <summary>
        /// Follows the same pattern as CheckLeaveAppliedorNot, reading permission rows from
        /// Proc_Ta_GettingPermissionDetailsForService.
        /// </summary>
        public DataTable CheckPermissionAppliedorNot(string inEmployeeCodeId, DateTime dtmDate)
        {
            DataTable dtbl = new DataTable();
            try
            {
                OleDbParameter personnel = new OleDbParameter("@inEmployee_Code_Id", inEmployeeCodeId);
                OleDbParameter date = new OleDbParameter("@dtmDate", dtmDate);
                OleDbParameter[] parameters = { personnel, date };
                dtbl = objDatafunction.SelectDatas(parameters, "Proc_Ta_GettingPermissionDetailsForService");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Proc.Name:Proc_Ta_GettingPermissionDetailsForService(" + inEmployeeCodeId + "," + dtmDate + ")" + "\r\n" + ex.Message);
            }

            return dtbl;
        }
        #endregion

        #region "CheckHoliday"
        /// <summary>
        /// Checks a single day by passing the same Date text as both the from and to bounds, with
        /// the holiday type fixed at "G" and the employee's numeric id. The procedure's return
        /// value comes back unchanged, and a failure is logged and gives 0.
        /// </summary>
        public int CheckHoliday(string Date, int inEmployee_Id)
        {
            int intReturnValue = 0;
            try
            {
                OleDbParameter fromDate = new OleDbParameter("@FromDate", Date);
                OleDbParameter toDate = new OleDbParameter("@ToDate", Date);
                OleDbParameter holidayType = new OleDbParameter("@HolidayType", "G");
                OleDbParameter employeeAutoId = new OleDbParameter("@EmployeeAutoId", inEmployee_Id);
                OleDbParameter[] parameters = { fromDate, toDate, holidayType,employeeAutoId };

                intReturnValue = objDatafunction.SP_ExecuteWithReturn(parameters, "Proc_TA_CheckHolidayBasedOnLevel");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "CheckHoliday()" + "\r\n" + ex.Message);
            }

            return intReturnValue;
        }
        #endregion

        #region "OverTimeStatus"
        /// <summary>
        /// Fetches the company's rows from Proc_Ta_GetBasicShiftSettingDetailsForService; a failure
        /// is logged and yields an empty table.
        /// </summary>
        public DataTable OverTimeStatus(int intCompanyId)
        {
            DataTable dtbl = new DataTable();
            try
            {
                OleDbParameter companyId = new OleDbParameter("@CompanyId", intCompanyId);
                OleDbParameter[] parameters = { companyId };
                dtbl = objDatafunction.SelectDatas(parameters, "Proc_Ta_GetBasicShiftSettingDetailsForService");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "OverTimeStatus()" + "\r\n" + ex.Message);
            }
            return dtbl;
        }
        #endregion

        #region "GetLastOutPunchType"
        /// <summary>
        /// Finds the out punch type of the employee's last clock-out on a date using two queries.
        /// The first gets the highest Clk_Id among non-void rows for that card and date that have
        /// an out date; the second reads Clk_OutPunchType for that row. Returns an empty string
        /// when either step finds nothing; errors are logged and rethrown.
        /// </summary>
        public string GetLastOutPunchType(string inSwipeCardNo, string inDate)
        {
            try
            {
                DataTable dtbl = new DataTable();
                DataTable dtbl1 = new DataTable();
                string strSqlQuery = string.Empty;
                string strSqlQuery1 = string.Empty;
                int clkid = 0;

                // Null inputs become empty text, and single quotes are doubled so each value stays
                // inside its quoted literal. Clk_Date is compared as text, so inDate must be in a
                // form the database converts to the stored date.
                strSqlQuery = "SELECT MAX(Clk_Id) AS LastOut FROM TA_Tbl_ClockDetails WHERE Clk_EmpId = '" + (inSwipeCardNo ?? string.Empty).Replace("'", "''") + "' AND Clk_Date = '" + (inDate ?? string.Empty).Replace("'", "''") + "' AND Clk_OutDate IS NOT NULL AND IsVoid = 0";
                dtbl = objDatafunction.ExeQuery(strSqlQuery, "TA_Tbl_ClockDetails");
                if ((dtbl.Rows.Count > 0) && (dtbl.Rows[0]["LastOut"] != DBNull.Value) && (dtbl.Rows[0]["LastOut"].ToString() != string.Empty))
                {
                    clkid = Convert.ToInt32(dtbl.Rows[0]["LastOut"]);
                    if (clkid > 0)
                    {
                        // clkid is an int produced by Convert.ToInt32, so it goes into the SQL
                        // text unquoted.
                        strSqlQuery1 = "SELECT Clk_OutPunchType AS LastOut FROM TA_Tbl_ClockDetails WHERE Clk_Id = " + clkid;
                        dtbl1 = objDatafunction.ExeQuery(strSqlQuery1, "TA_Tbl_ClockDetails");
                        // strSqlQuery1 is reused to hold the result. Clearing it here means an
                        // empty string is returned when the second query finds no usable value.
                        strSqlQuery1 = string.Empty;

                        if ((dtbl1.Rows.Count > 0) && (dtbl1.Rows[0]["LastOut"] != DBNull.Value) && (dtbl1.Rows[0]["LastOut"].ToString() != string.Empty))
                        {
                            strSqlQuery1 = Convert.ToString(dtbl1.Rows[0]["LastOut"]);
                        }
                    }
                }
                return strSqlQuery1;
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetLastOutPunchType; SwipeCardNo : " + inSwipeCardNo + "; Date : " + inDate + "; Error : " + ex.Message);
                throw ex;
            }

        }
        #endregion

        #region "GetFirstInPunchType"
        /// <summary>
        /// Has the same lookup shape as GetFirstIn but reads from
        /// Proc_Ta_GetFirstInPunchTypeForService. Failures are logged and return an empty string.
        /// </summary>
        public string GetFirstInPunchType(string inSwipeCardNo, string inDate)
        {
            string strFirstIn = string.Empty;
            try
            {
                DataTable dtbl = new DataTable();
                OleDbParameter swipeCardNo = new OleDbParameter("@inSwipeCardNo", inSwipeCardNo);
                OleDbParameter date = new OleDbParameter("@inDate", inDate);
                OleDbParameter[] parameters = { swipeCardNo, date };
                dtbl = objDatafunction.SelectDatas(parameters, "Proc_Ta_GetFirstInPunchTypeForService");
                if ((dtbl.Rows.Count > 0) && (dtbl.Rows[0]["FirstIn"] != DBNull.Value) && (Convert.ToString(dtbl.Rows[0]["FirstIn"]) != string.Empty))
                {
                    strFirstIn = Convert.ToString(dtbl.Rows[0]["FirstIn"]);
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : GetFirstInPunchType; SwipeCardNo : " + inSwipeCardNo + "; Date : " + inDate + "; Error : " + ex.Message);
            }
            return strFirstIn;
        }
        #endregion

        #region "UpdateBLLeave"
        /// <summary>
        /// Runs Proc_Ta_UpdateBonusLeavesForService with no parameters; a failure is logged and not
        /// rethrown.
        /// </summary>
        public void UpdateBLLeave()
        {
            try
            {
                objDatafunction.SP_Execute_NoParam("Proc_Ta_UpdateBonusLeavesForService");
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "function : Proc_Ta_UpdateBonusLeavesForService();Error : " + ex.Message);
            }
        }
        #endregion
        #region "checkpageexistsinlicense"
        /// <summary>
        /// Returns the procedure's return value for the page id. Any exception is swallowed without
        /// a log entry and gives 0, so 0 covers both a zero result and a failed call.
        /// </summary>
        public int CheckPageExistsInLicense(int pageID)
        {
            int intReturnValue = 0;
            try
            {
                OleDbParameter pageid = new OleDbParameter("@pageID", pageID);
                OleDbParameter[] parameters = { pageid };

                intReturnValue = objDatafunction.SP_ExecuteWithReturn(parameters, "Proc_TA_CheckPageExistsInLicense");
            }
            catch
            {
                intReturnValue = 0;
            }
            return intReturnValue;
        }
        #endregion

        #region "UpdateAttendance"
        /// <summary>
        /// Writes one day's attendance through Proc_TA_UpdateAttendance_Nordanix with the two
        /// session values, the in and out times as text, and the shift id. Exceptions go straight
        /// to the caller with no log entry.
        /// </summary>
        public void UpdateAttendance_NordaNix(string EmployeeCodeID, DateTime Date,int EmpCategoryID,string FirstSession,string SecondSession,string Intime,string Outtime,int ShiftID)
        {
            try
            {
                OleDbParameter pEmployeeCode = new OleDbParameter("@EmployeeCodeID", EmployeeCodeID);
                OleDbParameter pDate = new OleDbParameter("@Date", Date);
                OleDbParameter pEmpCategoryID = new OleDbParameter("@EmpCategoryID", EmpCategoryID);
                OleDbParameter pFirstSession = new OleDbParameter("@FirstSession", FirstSession);
                OleDbParameter pSecondSession = new OleDbParameter("@SecondSession", SecondSession);
                OleDbParameter pIntime = new OleDbParameter("@Intime", Intime);
                OleDbParameter pOuttime = new OleDbParameter("@Outtime", Outtime);
                OleDbParameter pShiftID = new OleDbParameter("@ShiftID", ShiftID);
                OleDbParameter[] parameters = { pEmployeeCode, pDate, pEmpCategoryID,pFirstSession,pSecondSession,pIntime,pOuttime,pShiftID };
                objDatafunction.SP_Execute(parameters, "Proc_TA_UpdateAttendance_Nordanix");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region "GetOvertimeDetails"
        /// <summary>
        /// Splits a shift's overtime through CalculateSpecialOvertimeOnWeeklyAndHolidays. It stores
        /// the results in the shared fields NormalOTmins, Spec_OTmins1 and Spec_OTmins2, and their
        /// "HH:MM" forms in strNormalOT, strspecialOT1 and strspecialOT2, instead of returning
        /// them. inShiftSettingsId is used only for rounding and is not sent to the procedure.
        /// </summary>
        public void GetOvertimeDetails(DateTime firstpunchTime, DateTime lastpunchtime, int companyID, double totalOT, double ShftHolyOverTime, string inIsOTRoundOff, Int64 inShiftSettingsId, string flag, int shiftID, DateTime shiftDate)
        {


            try
            {
                DataTable dtbl = new DataTable();

                OleDbParameter FirstInDateTime = new OleDbParameter("@FirstInDateTime", firstpunchTime);
                OleDbParameter LastOutDateTime = new OleDbParameter("@LastOutDateTime", lastpunchtime);
                OleDbParameter CompanyID = new OleDbParameter("@CompanyID", companyID);
                OleDbParameter TotalOTMins = new OleDbParameter("@TotalOTMins", totalOT);
                OleDbParameter Operation = new OleDbParameter("@flag", flag);
                OleDbParameter shiftId = new OleDbParameter("@ShiftID", shiftID);
                OleDbParameter Shiftdate = new OleDbParameter("@ShiftDate", shiftDate);
                OleDbParameter[] parameters = { FirstInDateTime, LastOutDateTime, CompanyID, TotalOTMins, Operation, shiftId, Shiftdate };
             
                    dtbl = objDatafunction.SelectDatas(parameters, "CalculateSpecialOvertimeOnWeeklyAndHolidays");
                
                // With no rows, none of the six fields is assigned, so they keep the values from
                // the previous call. Likewise, a null column leaves its field unchanged.
                if (dtbl.Rows.Count > 0)
                {
                    if (dtbl.Rows[0]["Normal"] != DBNull.Value)
                    {
                        NormalOTmins = Convert.ToDouble(dtbl.Rows[0]["Normal"]);
                    }
                    if (dtbl.Rows[0]["Special1"] != DBNull.Value)
                    {
                        Spec_OTmins1 = Convert.ToDouble(dtbl.Rows[0]["Special1"]);
                    }
                    if (dtbl.Rows[0]["Special2"] != DBNull.Value)
                    {
                        Spec_OTmins2 = Convert.ToDouble(dtbl.Rows[0]["Special2"]);
                    }
                    // ShftHolyOverTime acts as a multiplier: 0 zeroes all three amounts, and any
                    // other value scales them. Example: Normal 90 with a factor of 1.5 gives 135
                    // minutes, shown as "02:15".
                    if (ShftHolyOverTime != 0)
                    {
                        NormalOTmins = NormalOTmins * ShftHolyOverTime;
                        Spec_OTmins1 = Spec_OTmins1 * ShftHolyOverTime;
                        Spec_OTmins2 = Spec_OTmins2 * ShftHolyOverTime;

                        // Rounding only runs for the exact text "True" or "1", so "true" skips it.
                        // OverTimeRoundOff receives each amount together with the shift settings
                        // id.
                        if ((inIsOTRoundOff == "True") || (inIsOTRoundOff == "1"))
                        {
                            NormalOTmins = OverTimeRoundOff(NormalOTmins, inShiftSettingsId, "True");
                            Spec_OTmins1 = OverTimeRoundOff(Spec_OTmins1, inShiftSettingsId, "True");
                            Spec_OTmins2 = OverTimeRoundOff(Spec_OTmins2, inShiftSettingsId, "True");
                        }
                        strNormalOT = TimeFormat(NormalOTmins);
                        strspecialOT1 = TimeFormat(Spec_OTmins1);
                        strspecialOT2 = TimeFormat(Spec_OTmins2);
                    }
                    else
                    {
                        strNormalOT = "00:00";
                        strspecialOT1 = "00:00";
                        strspecialOT2 = "00:00";
                        NormalOTmins = 0;
                        Spec_OTmins1 = 0;
                        Spec_OTmins2 = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                // On any error the six fields are reset to zero, so no partial result from this
                // call is left behind.
                strNormalOT = "00:00";
                strspecialOT1 = "00:00";
                strspecialOT2 = "00:00";
                NormalOTmins = 0;
                Spec_OTmins1 = 0;
                Spec_OTmins2 = 0;
                WriteErrorToEventLog("DataProcess", "Function : GetOvertimeDetails(); FirstInDateTime : " + firstpunchTime + "; LastOutDateTime : " + lastpunchtime + "; CompanyID : " + companyID + "; TotalOTMins : " + totalOT + "; flag : " + flag + "; ShiftID : " + shiftID + "; Error : " + ex.ToString());
            }
        }
        #endregion


        #region "UpdateAttendanceLateIn"
        /// <summary>
        /// Runs PROC_TA_AttendanceUpdationBasedOnLateIn for one employee, date and company;
        /// exceptions propagate without logging.
        /// </summary>
        public void UpdateAttendanceLateIn(string EmployeeCodeID, DateTime Date,int intCompanyId)
        {
            try
            {
                OleDbParameter pEmployeeCode = new OleDbParameter("@EmployeeCodeId", EmployeeCodeID);
                OleDbParameter pDate = new OleDbParameter("@ShiftDate", Date);
                OleDbParameter CompanyId = new OleDbParameter("@CompanyId", intCompanyId);
                // The array puts the date first, then the employee code, then the company id,
                // which differs from the order the parameters are built in. This array order is
                // what SP_Execute receives.
                OleDbParameter[] parameters = { pDate, pEmployeeCode, CompanyId };
                objDatafunction.SP_Execute(parameters, "PROC_TA_AttendanceUpdationBasedOnLateIn");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "UpdateAttendanceAsAbsentOnOffAndHolidayDates"
        /// <summary>
        /// Runs Proc_TA_MarkAbsentForWeekoffHoliday for one employee and date, using the same
        /// parameter order as UpdateAttendanceLateIn; errors propagate unlogged.
        /// </summary>
        public void UpdateAttendanceAsAbsentOnOffAndHolidayDates(string EmployeeCodeID, DateTime Date,int intCompanyId)
        {
            try
            {
                OleDbParameter pEmployeeCode = new OleDbParameter("@EmployeeCodeId", EmployeeCodeID);
                OleDbParameter pDate = new OleDbParameter("@Date", Date);
                OleDbParameter CompanyId = new OleDbParameter("@CompanyId", intCompanyId);
                OleDbParameter[] parameters = { pDate, pEmployeeCode, CompanyId };
                objDatafunction.SP_Execute(parameters, "Proc_TA_MarkAbsentForWeekoffHoliday");

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region "CalculateDifferentAllowances"
        /// <summary>
        /// Sends the day's worked minutes, both session attendance values and the defined hours to
        /// Proc_TA_Calculate_Diff_Allowances; errors propagate unlogged.
        /// </summary>
        public void CalculateDifferentAllowances(string EmployeeCodeID, DateTime Date, int shiftID, double TotalWorkingHoursMins, string fnAtttendance, string anAtttendance, DateTime definedHours)
        {
            try
            {
                OleDbParameter pEmployeeCodeID = new OleDbParameter("@EmployeeCodeId", EmployeeCodeID);
                OleDbParameter pShiftID = new OleDbParameter("@ShiftID", shiftID);
                OleDbParameter pTotalWorkingHoursMins = new OleDbParameter("@TotalWorkingHoursMins", TotalWorkingHoursMins);
                OleDbParameter pFN = new OleDbParameter("@FNAtttendance", fnAtttendance);
                OleDbParameter pAN = new OleDbParameter("@ANAtttendance", anAtttendance);
                // Only the time of day of definedHours is used, turned into minutes: 08:30 becomes
                // 8*60+30 = 510, whatever its date part.
                OleDbParameter pWH = new OleDbParameter("@DefinedHours", (definedHours.Hour * 60) + (definedHours.Minute));
                OleDbParameter pShiftDate = new OleDbParameter("@shiftDate", Date);

                OleDbParameter[] parameters = { pEmployeeCodeID, pShiftID, pTotalWorkingHoursMins, pFN, pAN, pWH, pShiftDate };
                objDatafunction.SP_Execute(parameters, "Proc_TA_Calculate_Diff_Allowances");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Disposes the designer components container when called through Dispose(), then lets
        /// ServiceBase release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.eventLog1 = new System.Diagnostics.EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            // 
            // TimeCheckDataProcessService
            // 
            this.CanHandlePowerEvent = true;
            this.CanHandleSessionChangeEvent = true;
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.ServiceName = "TimeCheckDataProcessService";
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();

        }

        #endregion


        
    }
}
