/*
 * A Windows service that polls every three minutes and runs one processing pass over the
 * attendance data of each company. Each timer tick stops the timer, fixes the thread culture,
 * reloads the licence package details and lists the companies. For each company it sets the shared
 * per-company fields, reads the overtime approval status and calls ProcessData. ProcessData loads
 * that company's shift settings, fills the temporary process tables, then sends each unprocessed
 * row to the flexible or the non-flexible hours calculation. The tick restarts the timer in a
 * finally block, so a failed pass never ends the polling.
 */
using System;
using System.ServiceProcess;
using System.Data;
using System.Timers;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;
using System.Threading;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        /// <summary>
        /// Single data-access helper shared by every stored-procedure call in the service.
        /// </summary>
        DataFunction objDatafunction = new DataFunction();
        /// <summary>
        /// Reset at the start of each ProcessData run, then filled from MonthClosure_EndDate, or
        /// from today's date as yyyy-MM-dd when the company has no shift settings row.
        /// </summary>
        string gstrDefaultMonthClosureDate = string.Empty;
        /// <summary>
        /// Set by timer_Elapsed for the current company before ProcessData runs; ProcessData reads
        /// it for the shift settings query.
        /// </summary>
        int gintCompanyId;
        /// <summary>
        /// Holds "Approved" when the company has no approval settings row or its OTApproval flag is
        /// false; otherwise it holds an empty string, and it is also empty after a lookup error.
        /// </summary>
        string gStrOverTimeStatus = string.Empty;
        /// <summary>
        /// Public and shared by OnStart, OnStop and the tick handler, which stops it while a pass
        /// runs so passes never overlap.
        /// </summary>
        public System.Timers.Timer timer;
        string gstrCompanyId;
        DataTable dtPermission = new DataTable();
        DateTime dtmPermissionFromDateTime;
        DateTime dtmPermissionToDateTime;
        DataTable dtPermissionEndtime = new DataTable();
        DataTable dtPermissionEndtimeFlexi1 = new DataTable();
        DataTable dtPermissionEndtimeFlexi2 = new DataTable();
        DataTable dtPermissionEndtimeFlexi3 = new DataTable();
        string strLeaveDay = string.Empty;

        /// <summary>
        /// Parts of the decrypted PackageVersion split on '.'; when the licence table is empty it
        /// keeps the previous tick's value, or null before any load.
        /// </summary>
        string[] strPackageID;
        string PackageVersion = string.Empty;

        DataTable dtOvertime = new DataTable();
        string strspecialOT1 = "00:00";
        string strspecialOT2 = "00:00";
        string strNormalOT = "00:00";
        double NormalOTmins;
        double Spec_OTmins1;
        double Spec_OTmins2;
        public TimeCheckDataProcessService()
        {
            InitializeComponent();
            timer = new System.Timers.Timer(180000); // Timer for 3 min 1000=1sec*60*3
            // Elapsed runs on a thread-pool thread, so the handler sets its own culture instead of
            // relying on the service thread's culture.
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            // The source is registered once; later starts find it and reuse the same custom log.
            if (!EventLog.SourceExists("TC3.10DataProcessLogSource"))
            {
                EventLog.CreateEventSource("TC3.10DataProcessLogSource", "TC3.10DataProcessLog");
            }
            eventLog1.Source = "TC3.10DataProcessLogSource";
            eventLog1.Log = "TC3.10DataProcessLog";
        }
        public void WriteErrorToEventLog(string applicationName, string msg)
        {
            // Frame 1 is the caller, so the file and line point at the method that logged the
            // error. Both come from debug symbols and are null and 0 when no symbols are deployed.
            System.Diagnostics.StackFrame stackFrame = new System.Diagnostics.StackFrame(1, true);
            int intlinenumber = stackFrame.GetFileLineNumber();
            string strLinenumber = stackFrame.GetFileName() + "\r\n";
            strLinenumber = strLinenumber + "Line: " + intlinenumber + "\r\n";
            string exceptionMsg = strLinenumber;
            exceptionMsg = exceptionMsg + msg;
            if (!EventLog.SourceExists("TC3.10DataProcessLogSource"))
            {
                EventLog.CreateEventSource("TC3.10DataProcessLogSource", "TC3.10DataProcessLog");
            }
            // The caller's line number doubles as the event ID. The entry goes through the static
            // EventLog API by source name rather than through eventLog1.
            EventLog.WriteEntry("TC3.10DataProcessLogSource", exceptionMsg, System.Diagnostics.EventLogEntryType.Error, intlinenumber);
        }
        protected override void OnStart(string[] args)
        {
            // Only the timer starts here, so the first pass happens three minutes after start, not
            // at once.
            timer.Start();
        }

        protected override void OnStop()
        {
            timer.Stop();
        }
        private void getPackageDetails()
        {
            DataTable dt = new DataTable();
            dt = objDatafunction.ExeQuery("Proc_TA_SelectTA_Tbl_LIC_Details", "TA_Tbl_LIC_Details");
            if (dt.Rows.Count > 0)
            {
                // Only the first licence row is used; the stored version is decrypted before it is
                // split.
                PackageVersion = Cryptographys.Cryptography.Decrypt(Convert.ToString(dt.Rows[0]["PackageVersion"]));
                strPackageID = PackageVersion.Split('.');
            }
        }

        private void timer_Elapsed(object source, ElapsedEventArgs e)
        {
            try
            {
                // Stopped first so that a pass longer than three minutes cannot start a second,
                // overlapping pass.
                timer.Stop();
                CultureInfo culture;
                // Fixing en-us with MM/dd/yyyy on this thread makes every date converted to string
                // in this pass use month-first order, whatever culture the host has.
                culture = new CultureInfo("en-us");
                culture.DateTimeFormat.ShortDatePattern = "MM/dd/yyyy";
                Thread.CurrentThread.CurrentCulture = culture;
                getPackageDetails();

                    DataTable dt = new DataTable();
                    dt = objDatafunction.SelectCompanyDetails("Proc_Ta_GettingCompanyDetailsForService");
                    // Companies are handled one after another, and each iteration overwrites the
                    // shared fields before ProcessData reads them.
                    foreach (DataRow dr in dt.Rows)
                    {
                        gintCompanyId = Convert.ToInt32(dr["CompanyId"]);
                        gStrOverTimeStatus = GetOverTimeApprovalStatus(gintCompanyId, "OTApproval");
                        ProcessData(gintCompanyId);
                    }
            }
            catch (Exception ex)
            {
                // ProcessData and GetOverTimeApprovalStatus catch their own errors, so this catch
                // mostly sees failures in the licence or company queries, which skip every company
                // for this tick.
                WriteErrorToEventLog("DataProcess", "Function : Timer_Elapsed(Proc.Name:Proc_Ta_GettingCompanyDetailsForService)" + "\r\n" + ex.ToString());
            }
            finally
            {
                // Restarting in finally keeps the service polling after any error in the pass.
                timer.Start();
            }
        }
       /// <summary>
       /// Maps the boolean column named by strModule to a status string. A false value or a missing
       /// row gives "Approved", and true gives an empty string. A DBNull value makes
       /// Convert.ToBoolean throw, so the caught error also returns an empty string.
       /// </summary>
       public string GetOverTimeApprovalStatus(int intCompanyId, string strModule)
        {
            DataTable dt = new DataTable();
            string val = string.Empty;
            try
            {
                OleDbParameter[] _dbParams = new OleDbParameter[1];
                _dbParams[0] = new OleDbParameter("@CompanyId", intCompanyId);
                dt = objDatafunction.SelectDatas(_dbParams, "Proc_Ta_GetOverTimeApprovalStatusForService");
                if (dt.Rows.Count > 0)
                {
                    if (!Convert.ToBoolean(dt.Rows[0][strModule]))
                    {
                        val = "Approved";

                    }
                }
                else
                {
                    val = "Approved";
                }
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("DataProcess", "Function : GetOverTimeApprovalStatus(Proc.Name:Proc_Ta_GetOverTimeApprovalStatusForService(" + intCompanyId + ")\r\n Error : " + ex.ToString());
            }
            return val;
        }
        /// <summary>
        /// Runs one pass for a company. A failure in any single row stops the rest of that
        /// company's rows and skips UpdateBLLeave until a later tick.
        /// </summary>
        private void ProcessData(int company_Id)
        {
            try
            {

                // These defaults stay in force when there is no settings row or a column is null
                // or empty.
                string IsFlexible = "False";
                string HalfDayInitialOption = "False";
                long ShiftSettingId = 0;
                int FlexibleFlag = 0;
                int EarlyComeEntry = 0;
                int EarlyGoExit = 0;
                int LateComeOTMargin = 0;
                int LateGoOTMargin = 0;
                DataTable dttbl = new DataTable();
                string otOption = string.Empty;
                string OTRoundoffEnable = string.Empty;
                double MonthlyWeekOfftOTMin = 0;
                double MonthlyHolidayOTMin = 0;
                gstrDefaultMonthClosureDate = string.Empty;

                OleDbParameter[] _dbParams1 = new OleDbParameter[1];
                // Uses gintCompanyId, which timer_Elapsed has set to the same value as company_Id.
                _dbParams1[0] = new OleDbParameter("@CompanyId", gintCompanyId);
                dttbl = objDatafunction.SelectDatas(_dbParams1, "Proc_Ta_GetBasicShiftSettingDetailsForService");
                if (dttbl.Rows.Count > 0)
                {
                    gstrDefaultMonthClosureDate = Convert.ToString(dttbl.Rows[0]["MonthClosure_EndDate"]);
                    // Each column is checked against both DBNull and an empty string before
                    // conversion, so a blank value keeps its default instead of throwing.
                    if (dttbl.Rows[0]["IsFlexible"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["IsFlexible"]) != string.Empty)
                    {
                        IsFlexible = Convert.ToString(dttbl.Rows[0]["IsFlexible"]);
                        // Convert.ToString of a bit column gives "True" or "False", so
                        // FlexibleFlag is read only when the company is flagged flexible.
                        if (IsFlexible == "True")
                        {
                            if (dttbl.Rows[0]["FlexibleFlag"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["FlexibleFlag"]) != string.Empty)
                                FlexibleFlag = int.Parse(Convert.ToString(dttbl.Rows[0]["FlexibleFlag"]));
                        }
                    }
                    if (dttbl.Rows[0]["HalfDayAttendance"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["HalfDayAttendance"]) != string.Empty)
                        HalfDayInitialOption = Convert.ToString(dttbl.Rows[0]["HalfDayAttendance"]);
                    if (dttbl.Rows[0]["WeekOffOT"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["WeekOffOT"]) != string.Empty)
                        MonthlyWeekOfftOTMin = Convert.ToDouble(dttbl.Rows[0]["WeekOffOT"]);
                    if (dttbl.Rows[0]["HolidayOT"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["HolidayOT"]) != string.Empty)
                        MonthlyHolidayOTMin = Convert.ToDouble(dttbl.Rows[0]["HolidayOT"]);
                    if (dttbl.Rows[0]["otOption"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["otOption"]) != string.Empty)
                        otOption = Convert.ToString(dttbl.Rows[0]["otOption"]);
                    if (dttbl.Rows[0]["ShiftSettingId"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["ShiftSettingId"]) != string.Empty)
                        ShiftSettingId = long.Parse(Convert.ToString(dttbl.Rows[0]["ShiftSettingId"]));
                    if (dttbl.Rows[0]["OTRoundoffEnable"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["OTRoundoffEnable"]) != string.Empty)
                        OTRoundoffEnable = Convert.ToString(dttbl.Rows[0]["OTRoundoffEnable"]);
                    // Column names map across: LateExit to LateGoOTMargin, EarlyExit to
                    // EarlyGoExit, LateEntry to LateComeOTMargin, EarlyEntry to EarlyComeEntry. A
                    // value beyond the Int16 range throws, and the outer catch then ends the whole
                    // pass.
                    if (dttbl.Rows[0]["LateExit"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["LateExit"]) != string.Empty)
                        LateGoOTMargin = Convert.ToInt16(dttbl.Rows[0]["LateExit"]);
                    if (dttbl.Rows[0]["EarlyExit"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["EarlyExit"]) != string.Empty)
                        EarlyGoExit = Convert.ToInt16(dttbl.Rows[0]["EarlyExit"]);
                    if (dttbl.Rows[0]["LateEntry"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["LateEntry"]) != string.Empty)
                        LateComeOTMargin = Convert.ToInt16(dttbl.Rows[0]["LateEntry"]);
                    if (dttbl.Rows[0]["EarlyEntry"] != DBNull.Value && Convert.ToString(dttbl.Rows[0]["EarlyEntry"]) != string.Empty)
                        EarlyComeEntry = Convert.ToInt16(dttbl.Rows[0]["EarlyEntry"]);
                }
                else
                {
                    gstrDefaultMonthClosureDate = System.DateTime.Now.ToString("yyyy-MM-dd");
                }
                // Both fills run before the unprocessed rows are fetched, in this order, so the
                // fetch sees the prepared data.
                FillTempProcessTable();
                FillMissedOutEmployees();
                DataTable _dtempdetail = new DataTable();
                OleDbParameter[] _dbParamss = new OleDbParameter[1];
                _dbParamss[0] = new OleDbParameter("@CompanyId", company_Id);
                _dtempdetail = objDatafunction.SelectDatas(_dbParamss, "Proc_Ta_GettingUnProcessedDataForService");
                {
                    foreach (DataRow dr in _dtempdetail.Rows)
                    {
                        bool isFlexibleHours = false;
                        string strFlexible = "False";
                        string strOTEligible = "False";
                        string strCompOff = "False";
                        if (dr["IsFlexible"] != DBNull.Value && Convert.ToString(dr["IsFlexible"]) != string.Empty)
                        {
                            strFlexible = Convert.ToString(dr["IsFlexible"]);
                        }
                        // Flexible hours need both the company-level and the employee-level flag
                        // set to "True"; AllowFlexibleHours then makes the final decision with
                        // FlexibleFlag.
                        if (IsFlexible == "True" & strFlexible == "True")
                        {
                            isFlexibleHours = AllowFlexibleHours(FlexibleFlag, strFlexible);
                        }

                        if (dr["OT_Eligible"] != DBNull.Value && Convert.ToString(dr["OT_Eligible"]) != string.Empty)
                        {
                            strOTEligible = Convert.ToString(dr["OT_Eligible"]);
                        }
                        if (dr["CompOff_Eligible"] != DBNull.Value && Convert.ToString(dr["CompOff_Eligible"]) != string.Empty)
                        {
                            strCompOff = Convert.ToString(dr["CompOff_Eligible"]);
                        }
                        string strLevelId = string.Empty;
                        if (dr["LevelId"] != DBNull.Value && Convert.ToString(dr["LevelId"]) != string.Empty)
                        {
                            strLevelId = Convert.ToString(dr["LevelId"]);
                        }
                        if (isFlexibleHours == false)
                        {
                            try
                            {
                                // The non-flexible path does not receive HalfDayInitialOption,
                                // LateComeOTMargin or EarlyGoExit.
                                NonFlexibleHoursCalculation(long.Parse(Convert.ToString(dr["Process_Rec_ID"])), int.Parse(Convert.ToString(dr["Employee_Id"])), Convert.ToString(dr["Employee_Code_Id"]), Convert.ToString(dr["Date"]), Convert.ToString(dr["InTime"]), strOTEligible, Convert.ToString(dr["Status"]), MonthlyWeekOfftOTMin, MonthlyHolidayOTMin, otOption, ShiftSettingId, OTRoundoffEnable, strLevelId,strCompOff,EarlyComeEntry,LateGoOTMargin);
                            }
                            catch (Exception ex)
                            {
                                // Single quotes are stripped from the message before it is passed
                                // to the skip procedure.
                                string strMessage = ex.Message.ToString().Replace("'", "");
                                OleDbParameter[] _dbParam = new OleDbParameter[2];
                                _dbParam[0] = new OleDbParameter("@Process_Rec_ID", long.Parse(Convert.ToString(dr["Process_Rec_ID"])));
                                _dbParam[1] = new OleDbParameter("@errorMessage", strMessage);
                                // Records the failing Process_Rec_ID and its message through
                                // Proc_Ta_SkipErroredDataForService before logging.
                                objDatafunction.SP_Execute(_dbParam, "Proc_Ta_SkipErroredDataForService");
                                WriteErrorToEventLog("DataProcess", "function : NonFlexibleHoursCalculation(); ProcessRecID : " + dr["Process_Rec_ID"].ToString() + "; EmployeeId : " + dr["Employee_Id"].ToString() + "; Date : " + dr["Date"].ToString() + "; Error : " + ex.ToString());
                                // The return leaves ProcessData entirely, so the rows after this
                                // one and UpdateBLLeave wait for a later tick.
                                return;
                            }
                        }
                        else
                        {
                            try
                            {
                                FlexibleHoursCalculation(long.Parse(Convert.ToString(dr["Process_Rec_ID"])), int.Parse(Convert.ToString(dr["Employee_Id"])), Convert.ToString(dr["Employee_Code_Id"]), Convert.ToString(dr["Date"]), Convert.ToString(dr["InTime"]), strOTEligible, Convert.ToString(dr["Status"]), MonthlyWeekOfftOTMin, MonthlyHolidayOTMin, otOption, ShiftSettingId, OTRoundoffEnable, HalfDayInitialOption, strLevelId, strCompOff, LateComeOTMargin, LateGoOTMargin, EarlyComeEntry, EarlyGoExit);
                            }
                            catch (Exception ex)
                            {
                                string strMessage = ex.Message.ToString().Replace("'", "");
                                OleDbParameter[] _dbParam = new OleDbParameter[2];
                                _dbParam[0] = new OleDbParameter("@Process_Rec_ID", long.Parse(Convert.ToString(dr["Process_Rec_ID"])));
                                _dbParam[1] = new OleDbParameter("@errorMessage", strMessage);
                                objDatafunction.SP_Execute(_dbParam, "Proc_Ta_SkipErroredDataForService");
                                WriteErrorToEventLog("DataProcess", "function : FlexibleHoursCalculation(); ProcessRecID : " + dr["Process_Rec_ID"].ToString() + "; EmployeeId : " + dr["Employee_Id"].ToString() + "; Date : " + dr["Date"].ToString() + "; Error : " + ex.ToString());
                                return;
                            }
                        }
                    }
                    // Reached only when every row in the batch was processed without error.
                    UpdateBLLeave();
                }
            }
            catch (Exception ex)
            {
                // Catches failures in the settings load and the table fills, and errors thrown
                // while recording a skipped row.
                WriteErrorToEventLog("DataProcess", "Function : ProcessData" + ex.ToString());
            }
        }
    }
}
