/*
 * Picks one Crystal Reports layout and binds it to rptViewer during page initialization. The
 * report and its filters come from the query string, the session, or a stored email schedule.
 * Without ScheduleId, Page_Init copies plain query values into page fields. With ScheduleId, it
 * decrypts the language, date format and time format, then reads the schedule row for filters,
 * company, report name and dates. Next it stores a current date-time string in session, taken from
 * the server clock or from the employee's time-zone offsets. Last, a switch on ReportName reads
 * per-report query values, runs that report's data loader on the first request only, binds the
 * layout through LoadReport when blnCheckDataExits is true, and may export the output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using System.Reflection;
using CrystalDecisions.Shared;
using System.Web.Configuration;
using System.Data.SqlClient;
using System.Data;
public partial class Reports_ReportViewer : Base.BasePage
{
    /// <summary>
    /// Init runs before view state is restored and before Load, so every field set here is in place
    /// before any later page stage. The whole pipeline, from reading parameters to exporting,
    /// happens in this handler. On a postback the loaders are skipped, but every query value is
    /// still read again, because the URL is the same.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        // When the session holds a language, that value is the base name of a resource set in the
        // App_GlobalResources assembly; rm is built from it and ci takes the current thread's
        // culture. When the session value is absent, neither is assigned here, and only the
        // scheduled branch below can assign them, from the encrypted Language parameter.
        if (Session["Session_ActiveLanguage"] != null)
        {
            string strLangPath = Convert.ToString(Session["Session_ActiveLanguage"]);
            this.rm = new ResourceManager(strLangPath, Assembly.Load("App_GlobalResources"));
            this.ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        }
        // Setting ToolPanelView to None hides the viewer's side panel for every report this page
        // shows.
        rptViewer.ToolPanelView = CrystalDecisions.Web.ToolPanelViewType.None;

        // A missing ScheduleId marks an interactive request, whose filters arrive as plain query
        // values. A present ScheduleId marks a scheduled run: its query values are encrypted, and
        // its filters come from the schedule row loaded further down.
        if (Request.QueryString["ScheduleId"] == null)
        {
            if (Request.QueryString["Level"] != null)
            {
                // The Level read here is only provisional, because the getNodes call at the end of
                // this branch overwrites it.
                Level = Request.QueryString["Level"];
            }
            if (Request.QueryString["EmpName"] != null)
            {
                employeeName = Request.QueryString["EmpName"];
                // The name is unescaped in two steps: each percent sign becomes a space, then each
                // doubled single quote becomes one quote. So "A''B%C" yields "A'B C".
                employeeName = employeeName.Replace("%", " ");
                employeeName = employeeName.Replace("''", "'");
            }
            if (Request.QueryString["empid"] != null)
            {
                empId = Request.QueryString["empid"];
            }
            if (Request.QueryString["dtFrom"] != null)
            {
                dtFrom = Request.QueryString["dtFrom"];
            }
            if (Request.QueryString["dtTo"] != null)
            {
                dtTo = Request.QueryString["dtTo"];
            }
            if (Request.QueryString["EmpCategory"] != null)
            {
                // EmpCategory and EmpType are parsed with Convert.ToInt32, which throws
                // FormatException on non-numeric text. Because of the null checks, an absent key
                // leaves the field at its prior value.
                EmployeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"]);
            }
            if (Request.QueryString["EmpType"] != null)
            {
                EmployeeType = Convert.ToInt32(Request.QueryString["EmpType"]);
            }
            if (Request.QueryString["ParentLevelId"] != null)
            {
                string strParentLevelId = Convert.ToString(Request.QueryString["ParentLevelId"]);
                // An empty ParentLevelId is stored as 0. Any other value is parsed by
                // Convert.ToInt16, so "12" gives 12, while numbers outside -32768 to 32767 throw
                // OverflowException and non-numeric text throws FormatException.
                if (strParentLevelId == "" || strParentLevelId == string.Empty)
                {
                    ParentLevelid = 0;
                }
                else
                {
                    ParentLevelid = Convert.ToInt16(strParentLevelId);
                }
            }

            if (Request.QueryString["UserGroupName"] != null)
            {
                UserGroupName = Request.QueryString["UserGroupName"];
            }
            if (Request.QueryString["GradeLevel"] != null)
            {
                GradeLevel = Request.QueryString["GradeLevel"];
            }
            if (Request.QueryString["ReportName"] != null)
            {
                ReportName = Request.QueryString["ReportName"];
            }
            if (Request.QueryString["TotalDays"] != null)
            {
                TotalDays = Request.QueryString["TotalDays"];
            }
            if (Request.QueryString["MaxDeviationHrs"] != null)
            {
                // MaxDeviationHrs and PunchType are kept as raw strings, and no numeric check is
                // made on them at this point.
                strMaxDeviationHrs = Convert.ToString(Request.QueryString["MaxDeviationHrs"]);
            }
            if (Request.QueryString["PunchType"] != null)
            {
                strPunchType = Convert.ToString(Request.QueryString["PunchType"]);
            }
            if (Request.QueryString["absentType"] != null)
            {
                // absentType is parsed as a 16-bit integer, so the same range and format limits
                // apply as for ParentLevelId.
                absentType = Convert.ToInt16(Request.QueryString["absentType"]);
            }
            if (Session["ReportsBasedOn"] != null)
            {
                // ReportsBasedOn sets strEmpAutoId. Only the exact text "False" gives "0"; any
                // other value, including "false" in lower case, copies EmpAutoID from the session.
                // When ReportsBasedOn is absent, strEmpAutoId is not touched here.
                string strReportsBasedOn = Convert.ToString(Session["ReportsBasedOn"]);
                if (strReportsBasedOn == "False")
                {
                    strEmpAutoId = "0";
                }
                else
                {
                    strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);
                }
            }
            // MyEmpAutoID from the query is used only when strEmpAutoId is "0" at this point, for
            // example after ReportsBasedOn was "False". A non-zero id taken from the session is
            // not replaced by the query value.
            if (Request.QueryString["MyEmpAutoID"] != null && strEmpAutoId == "0")
            {
                strEmpAutoId = Convert.ToString(Request.QueryString["MyEmpAutoID"]);
            }
            if (Request.QueryString["ProcessType"] != null)
            {
                ProcessType = Convert.ToInt16(Request.QueryString["ProcessType"]);
            }
            if (Request.QueryString["Planned"] != null)
            {
                // The Planned parameter is stored in chkunplan as an integer; non-numeric text
                // throws FormatException.
                chkunplan = Convert.ToInt32(Request.QueryString["Planned"]);
            }
            if (Request.QueryString["SanctionType"] != null)
            {
                SanctionType = Convert.ToString(Request.QueryString["SanctionType"]);
            }
            if (Request.QueryString["ReportType"] != null)
            {
                ReportType = Convert.ToString(Request.QueryString["ReportType"]);
            }
            if (Request.QueryString["AllSwipesReportType"] != null)
            {
                // AllSwipesReportType is parsed as an integer. OverTimeReportType and
                // LeaveReportType below stay strings.
                this.AllSwipesReportType = Convert.ToInt32(Request.QueryString["AllSwipesReportType"]);
            }

            if (Request.QueryString["OverTimeReportType"] != null)
            {
                this.OverTimeReportType = Convert.ToString(Request.QueryString["OverTimeReportType"]);
            }

            if (Request.QueryString["LeaveReportType"] != null)
            {
                this.LeaveReportType = Convert.ToString(Request.QueryString["LeaveReportType"]);
            }

            if (Request.QueryString["OutTime"] != null)
            {
                // OutTime and InTime are kept exactly as sent; nothing here parses them as times.
                dtOutTime = Request.QueryString["OutTime"];
            }
            if (Request.QueryString["InTime"] != null)
            {
                dtIntime = Request.QueryString["InTime"];
            }
            if (Request.QueryString["Gender"] != null)
            {
                Gender = Request.QueryString["Gender"];
            }
            if (Request.QueryString["Designation"] != null)
            {
                Designation = Convert.ToInt32(Request.QueryString["Designation"]);
            }
            if (Request.QueryString["SwipOpt"] != null)
            {
                strSwipOpt = Convert.ToString(Request.QueryString["SwipOpt"]);
            }
            if (Request.QueryString["SwipeCard"] != null)
            {
                strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
            }
            if (Request.QueryString["MonthlydataLoadingVer"] != null)
            {
                // The MonthlydataLoadingVer parameter is stored in MonthlydataLoading as an
                // integer.
                MonthlydataLoading = Convert.ToInt32(Request.QueryString["MonthlydataLoadingVer"]);
            }
            if (Request.QueryString["punchTypeValue"] != null)
            {
                punchTypeValue = Convert.ToString(Request.QueryString["punchTypeValue"]);
            }
            if (Request.QueryString["RawDataDashboard"] != null)
            {
                RawDataDashboard = Convert.ToInt16(Request.QueryString["RawDataDashboard"]);
            }
            if (Request.QueryString["DeviceId"] != null)
            {
                DeviceId = Convert.ToString(Request.QueryString["DeviceId"]);
            }
            // getNodes receives ParentLevelid as a 16-bit value and the session's LevelRights
            // string, and its result replaces Level, so the query Level read above does not
            // survive this line. If ParentLevelId was absent, ParentLevelid keeps whatever value
            // it already had. This call is made only for interactive requests; scheduled runs
            // leave Level as it is in this method.
            Level = rptcommon.getNodes(Convert.ToInt16(ParentLevelid), Convert.ToString(Session["LevelRights"]));
        }
        else
        {
            if (Request.QueryString["Language"] != null)
            {
                string strLanguage = string.Empty;
               
                // The decrypted Language is compared exactly with "English_US". A match selects
                // Resources.Resource_EN; every other result, including an empty one, selects
                // Resources.Resource_AR. rm and ci are then built the same way as from the session
                // language, replacing anything assigned earlier in this method.
                if (Encryption.Decrypt(Convert.ToString(Request.QueryString["Language"]), "") == "English_US")
                {
                    strLanguage = "Resources.Resource_EN";
                }
                else
                {
                    strLanguage = "Resources.Resource_AR";
                }
                string strLangPath = strLanguage;
                this.rm = new ResourceManager(strLangPath, Assembly.Load("App_GlobalResources"));
                this.ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            }
            if (Request.QueryString["DateFormat"] != null)
            {
                // The decrypted DateFormat replaces Session["MDateFormat"] only when it is
                // non-empty, so an empty result keeps the earlier session format. This has to run
                // before the schedule block, which converts FromDate and ToDate using that session
                // value.
                if (Encryption.Decrypt(Convert.ToString(Request.QueryString["DateFormat"]), "") != string.Empty)
                {
                    Session["MDateFormat"] = Encryption.Decrypt(Convert.ToString(Request.QueryString["DateFormat"]), "");
                }
            }
            if (Request.QueryString["TimeFormat"] != null)
            {
                // TimeFormat follows the same rule and writes Session["MTimeFormat"] only when the
                // decrypted value is non-empty.
                if (Encryption.Decrypt(Convert.ToString(Request.QueryString["TimeFormat"]), "") != string.Empty)
                {
                    Session["MTimeFormat"] = Encryption.Decrypt(Convert.ToString(Request.QueryString["TimeFormat"]), "");
                }
            }
           
        }
        // Both modes continue from here. The session EmployeeId decides how the current date-time
        // is found; only the exact strings "admin" and "Admin" skip the time-zone lookup.
        string EmployeeId = Convert.ToString(Session["EmployeeId"]);
        org_levelsEventData objorg_levelsEventData = new org_levelsEventData();
        DataSet ds = new DataSet();
        string Session_ITimeFormat = Convert.ToString(Session["ITimeFormat"]);
        string Session_IDateFormat = Convert.ToString(Session["IDateFormat"]);
        if (EmployeeId == "admin" || EmployeeId == "Admin")
        {
            // For the admin account the server clock is used directly. CommonUTCTime holds
            // DateTime.Now formatted by the current culture, and that string is copied into
            // Session["EmployeeCountryGetDateTime"].
            DateTime oUTCDate = System.DateTime.Now;
            string strUTCDate = oUTCDate.ToString("dd/MM/yyyy");
            if (Convert.ToString(Session_ITimeFormat.ToString()) == "HH:mm")
                CommonUTCTime = System.DateTime.Now.ToString();
            else
                CommonUTCTime = System.DateTime.Now.ToString();

            string Str = Convert.ToString(CommonUTCTime);
            Session["EmployeeCountryGetDateTime"] = Convert.ToString(CommonUTCTime);
        }
        else
        {
            // Other accounts look up their time-zone row. If there is no row, neither the offsets
            // nor EmployeeCountryGetDateTime are written in this request, so a value left in the
            // session by an earlier request stays there.
            ds = objorg_levelsEventData.GetUTCTimeZoneEmployeeCheck(EmployeeId);
            int rowcount;
            rowcount = ds.Tables[0].Rows.Count;
            if (rowcount != 0)
            {
                // The hour and minute offsets are kept in the session as strings and also parsed
                // with Convert.ToInt32 for TimezoneGetDateTime. With HoursToBeAdded "5" and
                // MinToBeAdded "30", the call receives 5 and 30, and its result is saved as
                // EmployeeCountryGetDateTime. Non-numeric column text throws FormatException.
                Session["HoursToBeAdded"] = ds.Tables[0].Rows[0]["HoursToBeAdded"].ToString();
                Session["MinToBeAdded"] = ds.Tables[0].Rows[0]["MinToBeAdded"].ToString();
                hours = Convert.ToString(ds.Tables[0].Rows[0]["HoursToBeAdded"]);
                Minutes = Convert.ToString(ds.Tables[0].Rows[0]["MinToBeAdded"]);
                ConvertUTCTime = objCommon.TimezoneGetDateTime(Convert.ToInt32(hours), Convert.ToInt32(Minutes));
                Session["EmployeeCountryGetDateTime"] = Convert.ToString(ConvertUTCTime);
            }
        }
        if (Request.QueryString["ScheduleId"] != null)
        {
            DataSet dsconfig = new DataSet();
            // The ScheduleId is decrypted and parsed as an integer to fetch the stored schedule.
            // If no row matches, none of the schedule fields are set and ReportName keeps its
            // current value, which then drives the switch.
            dsconfig = objEmailConfiguration.SelectEmailScheduleBasedOnId(Convert.ToInt32(Encryption.Decrypt(Request.QueryString["ScheduleId"], "")));
            if (dsconfig.Tables[0].Rows.Count > 0)
            {
                // From the schedule row come the Filters text, CompanyId (narrowed to Int16 into
                // ParentLevelid) and displayName, which becomes ReportName. The run's dates come
                // from the encrypted FromDate and ToDate parameters, decrypted and then converted
                // by DateConvertion using the session MDateFormat written above.
                Filters = Convert.ToString(dsconfig.Tables[0].Rows[0]["Filters"]);
                ParentLevelid = Convert.ToInt16(dsconfig.Tables[0].Rows[0]["CompanyId"]);
                ReportName = Convert.ToString(dsconfig.Tables[0].Rows[0]["displayName"]);
                dtFrom = Encryption.Decrypt(Convert.ToString(Request.QueryString["FromDate"]), "");
                dtFrom = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), dtFrom);
                dtTo = Encryption.Decrypt(Convert.ToString(Request.QueryString["ToDate"]), "");
                dtTo = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), dtTo);
                // Each placeholder is replaced together with the single space on each side, so
                // with dtFrom equal to X the filter "A Duration_From B" becomes "AXB". Any quotes
                // or spacing the filter needs must already be in the stored text. Replace is
                // case-sensitive, so "duration_from" is left as it is.
                Filters = Filters.Replace(" Duration_From ", dtFrom);
                Filters = Filters.Replace(" Duration_To ", dtTo);
                ReportType = Convert.ToString(dsconfig.Tables[0].Rows[0]["ReportType"]);
                // A stored report named Report_Late_Entry covers four layouts, chosen by the row's
                // ReportType. A ReportType outside the four listed values keeps the name
                // Report_Late_Entry.
                if (ReportName == "Report_Late_Entry")
                {
                    switch (ReportType)
                    {
                        case "LateEntry":
                            ReportName = "Report_Late_Entry";
                            break;
                        case "EarlyExit":
                            ReportName = "Report_Early_Exit";
                            break;
                        case "EarlyEntry":
                            ReportName = "Report_EarltEntry";
                            break;
                        case "LateExit":
                            ReportName = "Report_Late_Exit";
                            break;
                    }
                }

                // A scheduled Report_RawData with ReportType "0" is renamed RawDataDetailed. The
                // switch then sends it to the RawData case instead of the RawData_Latest case.
                if (ReportName == "Report_RawData" && ReportType == "0")
                {
                    ReportName = "RawDataDetailed";
                }
            }
        }
        // The viewer's ID takes ReportName before the switch. Later renames of ReportName, such as
        // those for Monthly Attendance exports, do not change it.
        rptViewer.ID = ReportName;
        // Each case follows one pattern. It reads its own query values, runs its data loader only
        // when the page is not a postback, binds the layout with LoadReport when blnCheckDataExits
        // is true, sets the page title, and for several reports exports when isPDFExcel is
        // present. Paired labels such as Absentees and Report_Absent share one body. A ReportName
        // that matches no case binds nothing.
        switch (ReportName)
        {
            case "PayrollDetail":
                {
                    // On a postback the loader is not called again, so only the current value of
                    // blnCheckDataExits decides whether LoadReport binds the layout.
                    if (!IsPostBack)
                    {
                        LoadPayrollDetails();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("PayrollDetail");
                        Page.Header.Title = "PayrollDetail";
                    }
                    break;
                }
            // DailyWagesPenalty, NearestShift and DeviationWorkHours take no case-specific query
            // values; they rely only on the fields filled before the switch.
            case "DailyWagesPenalty":
                {
                    if (!IsPostBack)
                    {
                        LoadDailyWagesPenalty();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("DailyWagesPenalty");
                        Page.Header.Title = "DailyWagesPenalty";
                    }
                    break;
                }
            case "NearestShift":
                {
                    if (!IsPostBack)
                    {
                        NearestShiftDetails();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("NearestShift");
                        Page.Header.Title = "NearestShift";
                    }
                    break;
                }
            case "DeviationWorkHours":
                {
                    if (!IsPostBack)
                    {
                        LoadDeviationWorkHours();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("DeviationWorkHours");
                        Page.Header.Title = "ARMIS & Cumulative Work Hours Deviation Report";
                    }
                    break;
                }
            case "ForPayroll":
                {
                    if (!IsPostBack)
                    {
                        LoadWorkedDaysDetails();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("ForPayroll");
                        Page.Header.Title = "Worked Days Report";
                    }
                    // When isPDFExcel is present, Response.End stops the request here. In ASP.NET
                    // it raises ThreadAbortException, so later page stages, including rendering of
                    // the viewer, do not run.
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        Response.End();
                    }
                    break;
                }
            case "InPunchDeviationHrs":
                {
                    if (!IsPostBack)
                    {
                        LoadInPunchDeviationHrs();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("InPunchDeviationHrs");
                        Page.Header.Title = "In Punch Deviation Hours Report";
                    }
                    // The export runs before Response.End, so the exported content is the whole
                    // response and the viewer page is not rendered.
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                        Response.End();
                    }
                    break;
                }
            
            // DailyDeviation uses only the shared fields and sets its title only when the layout
            // is bound.
            case "DailyDeviation":
                {
                    if (!IsPostBack)
                    {
                        LoadDailyDeviationReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("DailyDeviation");
                        Page.Header.Title = "Daily Minimum Work Hours Deviation Report";
                    }
                    break;
                }
            case "GeneralMonthlyAttendance":
            case "Report_GeneralMonthly_Attendance":
                {
                    if (!IsPostBack)
                    {
                        // shft is read only on the first request. Convert.ToInt32 turns a missing
                        // shft into 0, and a postback leaves shft at whatever value it already
                        // has.
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                        LoadGeneralMonthlyAttendanceReport();
                        
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("GeneralMonthlyAttendance");
                        Page.Header.Title = "General Monthly Attendance Report";
                        
                    }
                    break;
                }
            case "ContractorAttendanceReport":
                {
                    if (!IsPostBack)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                        // The contractor report reads shft the same way, inside the first-request
                        // block, before its loader runs.
                        LoadGenerateContractor();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("ContractorAttendanceReport");
                        Page.Header.Title = "Contractor Attendance Report";
                        
                    }
                    break;
                }
            // Both names reach one body, and they share the CountfactorWorkingdays loader and
            // layout.
            case "CountfactorWorkingdays":
            case "Report_CountFactor_WorkingDays":
                {

                    if (!IsPostBack)
                    {

                        LoadCountfactorWorkingdays();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("CountfactorWorkingdays");
                        Page.Header.Title = "CountfactorWorkingdays";
                    }
                    break;
                }
            case "LessHoursWorked":
            case "Report_LessHoursWorked":
                {
                    // A shft parameter marks an interactive call, which also sends
                    // LessHoursWorked_SummaryOrDetail. Without shft, the mode comes from
                    // ReportType: "0" gives "D" and any other value gives "s". SummaryOrDetail is
                    // set on every request, before the loader runs.
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                        SummaryOrDetail = Request.QueryString["LessHoursWorked_SummaryOrDetail"];
                    }
                    else
                    {
                        if (ReportType == "0")
                        {
                            SummaryOrDetail = "D";
                        }
                        else
                        {
                            SummaryOrDetail = "s";
                        }
                    }

                    if (!IsPostBack)
                    {
                        LoadLessHoursWorkedReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("LessHoursWorked");
                        Page.Header.Title = "LessHoursWorked";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        // Response.End is not called after ExportMethod in this case.
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            // Report_EarltEntry, the scheduled name chosen above for ReportType EarlyEntry, shares
            // this body with EarlyEntry.
            case "EarlyEntry":
            case "Report_EarltEntry":
                {
                    if (!IsPostBack)
                    {
                        LoadEarlyEntryReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("EarlyEntry");
                        Page.Header.Title = "Early Entry Report";
                    }
                    break;
                }
            case "EmployeeInOut":
            case "EmployeeInOut_Old":
            case "MustoRollReport":
                {
                    // EmployeeInOut_Old takes strReportType from the query and prints on
                    // PaperCsheet, which is set before LoadReport binds the layout. It uses the
                    // same loader and EmployeeInOut layout as the other two names.
                    if (ReportName == "EmployeeInOut_Old")
                    {
                        if (!IsPostBack)
                        {
                            strReportType = Convert.ToString(Request.QueryString["ReportType"]);
                            LoadEmployeeInOutReportNew();
                        }
                        if (blnCheckDataExits)
                        {
                            rptDoc.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperCsheet;
                            LoadReport("EmployeeInOut");
                            Page.Header.Title = "Mustor Report";
                        }
                        break;
                    }
                    else
                    {
                        // For EmployeeInOut and MustoRollReport, an explicit ReportType in the
                        // query wins. Otherwise a scheduled ReportType of "0" maps to "Summary"
                        // and "1" maps to "Details"; any other value leaves strReportType as it
                        // was.
                        if (Request.QueryString["ReportType"] != null)
                        {
                            strReportType = Convert.ToString(Request.QueryString["ReportType"]);
                        }
                        else
                        {
                            switch (ReportType)
                            {
                                case "0":
                                    strReportType = "Summary";
                                    break;
                                case "1":
                                    strReportType = "Details";
                                    break;
                            }
                        }
                        // The Details form resets the paper size to the printer default, while
                        // Summary keeps whatever size rptDoc already has.
                        if (strReportType == "Details")
                        {
                            rptDoc.PrintOptions.PaperSize = PaperSize.DefaultPaperSize;
                        }
                        if (!IsPostBack)
                        {
                            if (Request.QueryString["ReportType"] != null)
                            {
                                strReportType = Convert.ToString(Request.QueryString["ReportType"]);
                            }
                            LoadEmployeeInOutReportNew();
                        }
                        if (blnCheckDataExits)
                        {
                            LoadReport("EmployeeInOut");
                            Page.Header.Title = "Muster Report";
                        }
                        break;
                    }
                }
            // InOutReport uses only the shared fields and its own loader.
            case "InOutReport":
                {
                    if (!IsPostBack)
                    {
                        LoadInOutReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("InOutReport");
                        Page.Header.Title = "Employee In Out Report";
                    }
                    break;
                }
            case "EmployeeHistory":
                {
                    if (!IsPostBack)
                    {
                        LoadEmployeeHistoryReport();
                    }
                    if (blnCheckDataExits)
                    {
                        // The A4 paper size is applied before LoadReport, so the bound layout
                        // prints on that size.
                        rptDoc.PrintOptions.PaperSize = PaperSize.PaperA4;
                        LoadReport("EmployeeHistory");
                        Page.Header.Title = "Employee History Report";
                    }
                    break;
                }
            case "AllSwipes":
            case "Report_All_Swipes":
                {
                    // shft and rptType are both optional here; an absent key keeps the field at
                    // its prior value.
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (Request.QueryString["rptType"] != null)
                    {
                        rptType = Convert.ToInt32(Request.QueryString["rptType"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadAllSwipesReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("AllSwipes");
                        Page.Header.Title = "All Swipes Report";
                    }
                    break;
                }
            case "MatchedAllSwipes":
                {
                    // MatchedAllSwipes reads shft on every request without a null check, so a
                    // missing value becomes 0.
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                    if (!IsPostBack)
                    {
                        LoadMatchedAllSwipesReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("MatchedAllSwipes");
                        Page.Header.Title = "All Swipes Report";
                    }
                    break;
                }
            case "Absentees":
            case "Report_Absent":
                {
                    // Scheduled runs skip these three query reads, which leaves shft, Normal and
                    // ContAbsentDays at their prior values. Interactive calls with a missing shft
                    // or ContAbsentDays get 0.
                    if (Request.QueryString["ScheduleId"] == null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                        Normal = Convert.ToString(Request.QueryString["Normal"]);
                        ContAbsentDays = Convert.ToInt32(Request.QueryString["ContAbsentDays"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadAbsentReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("Absentees");
                        Page.Header.Title = "Absent Report";                        
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                        Response.End();
                    }
                    break;
                }
            case "LateEntry":
            case "Report_Late_Entry":
                {
                    if (Request.QueryString["Normal"] != null)
                    {
                        Normal = Convert.ToString(Request.QueryString["Normal"]);
                    }
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadLateEntryReport();
                    }
                    // Unlike most cases, LoadReport runs and the title is set whether or not
                    // blnCheckDataExits is true. Early Exit below does the same.
                    LoadReport("LateEntry");
                    Page.Header.Title = "Late Entry Report";
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            // The Exception case binds its layout without setting a page title.
            case "Exception":
                {
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadAllExceptionReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("Exception");
                    }
                    break;
                }
            case "EarlyExit":
            case "Report_Early_Exit":
                {
                    if (Request.QueryString["Normal"] != null)
                    {
                        Normal = Convert.ToString(Request.QueryString["Normal"]);
                    }
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadEarlyExitReport();
                    }
                    LoadReport("EarlyExit");
                    Page.Header.Title = "Early Exit Report";
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            // Late Exit reads only an optional shft, and binds its layout only when
            // blnCheckDataExits is true.
            case "LateExit":
            case "Report_Late_Exit":
                {
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadLateExitReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("LateExit");
                        Page.Header.Title = "Late Exit Report";
                    }
                    break;
                }
            case "OverTime":
            case "Report_Overtime":
                {
                    
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (Request.QueryString["Status"] != null)
                    {
                        // When Status is absent, SanctionType takes the ReportType value and
                        // Status stays unchanged. When Status is present, SanctionType keeps the
                        // value read before the switch.
                        Status = Convert.ToString(Request.QueryString["Status"]);
                    }
                    else
                    {
                        SanctionType = ReportType;
                    }
                    if (!IsPostBack)
                    {
                        LoadOverTimeReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("OverTime");
                        Page.Header.Title = "Overtime Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            case "OverTimewithAmount":
                {
                    // OverTimewithAmount reads shft and Status on every request without null
                    // checks; a missing shft becomes 0.
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                    Status = Convert.ToString(Request.QueryString["Status"]);
                    if (!IsPostBack)
                    {
                        LoadOverTimewithAmountReport();
                    }
                    if (blnCheckDataExits)
                    {

                        LoadReport("OverTimewithAmount");
                        Page.Header.Title = "Overtime with Amount Report";
                    }
                    break;
                }
            case "Leave_Angler":
                {
                    // Leave_Angler needs LeaveType, Status and Normal in the query, because
                    // ToString is called on each of them directly.
                    LeaveType = Request.QueryString["LeaveType"].ToString();
                    Status = Request.QueryString["Status"].ToString();
                    // "-Select Status-" and "All" both become null, which skips the comma step
                    // below. Any other non-empty Status has each comma turned into "','", so "A,B"
                    // becomes "A','B", which reads 'A','B' once wrapped in single quotes.
                    if (Status == "-Select Status-")
                    {
                        Status = null;
                    }
                    else
                    {
                        if (Status == "All")
                        {
                            Status = null;
                        }
                    }
                    if (Status != null && Status != "")
                    {
                        Status = Status.Replace(",", "','");
                    }
                    Normal = Request.QueryString["Normal"].ToString();
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                    if (!IsPostBack)
                    {
                        LoadLeaveReport_Angler();
                    }
                    if (blnCheckDataExits)
                    {
                        // Leave_Angler binds the same Leave layout as the Leave report, with its
                        // own title, and ends the response after an export.
                        LoadReport("Leave");
                        Page.Header.Title = "Unplanned (WI & WOI) Leave Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                        Response.End();
                    }
                    break;
                }
            case "Leave":
            case "Report_Leave":
                {
                    if (Request.QueryString["LeaveType"] != null)
                    {
                        LeaveType = Convert.ToString(Request.QueryString["LeaveType"]);
                    }

                    if (Request.QueryString["Status"] != null)
                    {
                        Status = Convert.ToString(Request.QueryString["Status"]);
                    }
                    if (Request.QueryString["Normal"] != null)
                    {
                        Normal = Convert.ToString(Request.QueryString["Normal"]);
                    }
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (Request.QueryString["YrSettingID"] != null)
                    {
                        // YrSettingID is optional and is parsed as an integer when present.
                        YrSettingID = Convert.ToInt32(Request.QueryString["YrSettingID"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadLeaveReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("Leave");
                        Page.Header.Title = "Leave Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            case "DetailedAttendance":
            case "Report_Detailed_Attendance":
                {
                    if (Request.QueryString["Normal"] != null)
                    {
                        Normal = Convert.ToString(Request.QueryString["Normal"]);
                    }
                    else
                    {
                        // When Normal is absent it defaults to the text "True"; Punctuality below
                        // uses the same default.
                        Normal = "True";
                    }
                    if (!IsPostBack)
                    {
                        LoadDetailedAttendanceReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("DetailedAttendance");
                        Page.Header.Title = "Detailed Attendance Report";

                    }
                    break;
                }
            case "DetailedAttendanceSummary":
                {
                    if (!IsPostBack)
                    {
                        LoadDetailedAttendanceSummaryReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("DetailedAttendanceSummary");

                    }
                    // The title is set here even when no layout is bound.
                    Page.Header.Title = "Detailed Attendance Summary Report";
                    break;
                }
            case "Report_Monthly_Attendance":
                {
                    if (Request.QueryString["MinWorkHours"] != null)
                    {
                        MinWorkHours = Convert.ToString(Request.QueryString["MinWorkHours"]);
                    }
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    // The A3 size is set before the branch, so both layouts below print on A3.
                    // ReportType "1" switches to the detail loader and layout and leaves the case
                    // at once, so Dashboard, isPresentReport and export are not handled for it.
                    rptDoc.PrintOptions.PaperSize = PaperSize.PaperA3;
                    if (ReportType == "1")
                    {
                        if (!IsPostBack)
                        {
                            LoadMonthlyAttendanceReportDetail();
                        }
                        if (blnCheckDataExits)
                        {
                            LoadReport("MonthlyAttendanceDetail");
                            Page.Header.Title = "Monthly Attendance Detail Report";
                        }
                        break;
                    }
                    if (Request.QueryString["Dashboard"] != null)
                    {
                        Dashboard = Convert.ToString(Request.QueryString["Dashboard"]);
                    }
                    if (Request.QueryString["isPresentReport"] != null)
                    {
                        isPresent = Convert.ToString(Request.QueryString["isPresentReport"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadMonthlyAttendanceReport(ReportName);
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("MonthlyAttendance");
                        Page.Header.Title = "Monthly Attendance Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        // For exports only, ReportName is renamed. Dashboard "MonthlyAtt" with
                        // isPresent "0" gives "Attendance Summary", and with "1" gives "Present";
                        // any other combination exports under the current name. The rename comes
                        // after LoadReport, so only ExportMethod sees it.
                        if (Dashboard == "MonthlyAtt" && isPresent == "0")
                        {
                            ReportName = "Attendance Summary";
                        }
                        else if (Dashboard == "MonthlyAtt" && isPresent == "1")
                        {
                            ReportName = "Present";
                        }
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            case "MonthlyAttendance":
            case "MonthlyAttendanceBreakHours":
            case "LabourMonthlyAttendance":
            case "ElletixMonthlyAttendance":
                {
                    if (Request.QueryString["ScheduleId"] == null)
                    {
                        // Interactive requests always take MinWorkHours from the query. Scheduled
                        // runs keep the field's prior value.
                        MinWorkHours = Convert.ToString(Request.QueryString["MinWorkHours"]);
                    }
                    // All four names pass ReportName to the same loader and bind the
                    // MonthlyAttendance layout on A3. The export rename below follows the same
                    // rules as in Report_Monthly_Attendance.
                    rptDoc.PrintOptions.PaperSize = PaperSize.PaperA3;
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (Request.QueryString["Dashboard"] != null)
                    {
                        Dashboard = Convert.ToString(Request.QueryString["Dashboard"]);
                        
                    }

                    if(Request.QueryString["isPresentReport"] != null)
                    {
                        isPresent = Convert.ToString(Request.QueryString["isPresentReport"]);
                    }

                    if (!IsPostBack)
                    {
                        LoadMonthlyAttendanceReport(ReportName);
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("MonthlyAttendance");
                        Page.Header.Title = "Monthly Attendance Report";


                      
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {

                        if(Dashboard == "MonthlyAtt" && isPresent == "0")
                        {
                         ReportName = "Attendance Summary";

                        }
                        else if(Dashboard == "MonthlyAtt" && isPresent == "1")
                        {
                            ReportName = "Present";

                        }


                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                       

                    }
                    break;
                }
            case "CanteenReport":
                {
                    rptDoc.PrintOptions.PaperSize = PaperSize.PaperA3;
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (Request.QueryString["CanteenReportType"] != null)
                    {
                        CanteenReportType = Convert.ToString(Request.QueryString["CanteenReportType"]);
                    }
                    // Only "Detailed" and "Summary" bind anything, each with its own loader and
                    // title but the same CanteenReport layout. Any other CanteenReportType,
                    // including an absent one, leaves the viewer unbound, although the A3 size has
                    // already been set.
                    if (CanteenReportType == "Detailed")
                    {
                        if (!IsPostBack)
                        {
                            LoadCanteenReport(ReportName);
                        }
                        if (blnCheckDataExits)
                        {
                            LoadReport("CanteenReport");
                            Page.Header.Title = "Occasion wise Employee Detail Report";
                        }

                    }
                    else if (CanteenReportType == "Summary")
                    {
                        if (!IsPostBack)
                        {
                            LoadCanteenReportSummary(ReportName);
                        }
                        if (blnCheckDataExits)
                        {
                            LoadReport("CanteenReport");
                            Page.Header.Title = "Occasion wise Summary (Employee count) Report";
                        }
                    }

                    break;
                }
            case "DailyAttendanceReport":
                {
                    // DailyAttendanceReport prints on A3, and passes ReportName to its loader
                    // along with optional shft and Dashboard values.
                    rptDoc.PrintOptions.PaperSize = PaperSize.PaperA3;
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }

                    if (Request.QueryString["Dashboard"] != null)
                    {
                        Dashboard = Convert.ToString(Request.QueryString["Dashboard"]);

                    }
                    if (!IsPostBack)
                    {
                        LoadDailyAttendanceReport(ReportName);
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("DailyAttendance");
                        Page.Header.Title = "Daily Attendance Report";
                    }
                    break;
                }
            case "MonthlyAttendanceDetail":
                {
                    // MonthlyAttendanceDetail reads MinWorkHours and shft on every request; a
                    // missing shft becomes 0.
                    MinWorkHours = Convert.ToString(Request.QueryString["MinWorkHours"]);
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                    if (!IsPostBack)
                    {
                        LoadMonthlyAttendanceReportDetail();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("MonthlyAttendanceDetail");
                        Page.Header.Title = "Monthly Attendance Detail Report";
                    }
                    break;
                }
            case "TotalDays":
                {
                    // A missing NoOfDays parses to 0.
                    NoOfDays = Convert.ToInt32(Request.QueryString["NoOfDays"]);
                    if (!IsPostBack)
                    {
                        LoadTotalDaysReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("TotalDays");
                        Page.Header.Title = "Total Days Report";
                    }
                    break;
                }
            // Punctuality defaults Normal to "True" when it is absent, and exports without ending
            // the response.
            case "Punctuality":
            case "Report_Punctuality":
                {
                    if (Request.QueryString["Normal"] != null)
                    {
                        Normal = Convert.ToString(Request.QueryString["Normal"]);
                    }
                    else
                    {
                        Normal = "True";
                    }
                    if (Request.QueryString["shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadPunctualityReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("Punctuality");
                        Page.Header.Title = "Punctuality Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            case "Discrepancy":
            case "Report_Discrepancy":
                {
                    // Discrepancy, Shift and Shiftwise all read shft without a null check, so a
                    // missing value becomes 0.
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                    if (!IsPostBack)
                    {
                        LoadDiscrepancyReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("Discrepancy");
                        Page.Header.Title = "Discrepancy Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            case "Shift":
                {
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                    if (!IsPostBack)
                    {
                        LoadShiftReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("Shift");
                        Page.Header.Title = "Shift Report";
                    }
                    break;
                }
            case "Shiftwise":
                {
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                    // dtFrom is parsed with Convert.ToDateTime under the thread's current culture
                    // and written back as yyyy-MM-dd; a missing dtFrom parses to
                    // DateTime.MinValue. The local Level is an integer parsed straight from the
                    // query, and inside this case it hides the field set by getNodes.
                    DateTime strDate = Convert.ToDateTime(Request.QueryString["dtFrom"]);
                    string strdt = strDate.ToString("yyyy-MM-dd");
                    int Level = Convert.ToInt32(Request.QueryString["Level"]);
                    if (!IsPostBack)
                    {
                        LoadShiftwiseReport(shft, strdt, Level);
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("ShiftWise");
                        Page.Header.Title = "Shiftwise Attendance Report";
                    }
                    break;
                }
            case "EmployeeShiftAllocation":
            case "Report_Employee_Shift_Allocation":
                {
                    // Under the scheduled name, ReportType "1" selects the Shift Not Allocated
                    // loader and layout. Any other ReportType, and the short name
                    // EmployeeShiftAllocation, use the allocation report.
                    if (ReportName == "Report_Employee_Shift_Allocation")
                    {
                        if (ReportType == "1") 
                        {
                            if (!IsPostBack)
                            {
                                LoadShiftNotAllocatedReport();
                            }
                            if (blnCheckDataExits)
                            {
                                LoadReport("ShiftNotAllocated");
                                Page.Header.Title = "Shift Not Allocated Report";
                            }
                        }
                        else
                        {
                          
                            if (!IsPostBack)
                            {
                                LoadEmployeeShiftAllocationReport();
                            }
                            if (blnCheckDataExits)
                            {
                                LoadReport("EmployeeShiftAllocation");
                                Page.Header.Title = "Shift Allocation Report";
                            }
                        }
                    }
                    else
                    {
                     
                        if (!IsPostBack)
                        {
                            LoadEmployeeShiftAllocationReport();
                        }
                        if (blnCheckDataExits)
                        {
                            LoadReport("EmployeeShiftAllocation");
                            Page.Header.Title = "Shift Allocation Report";
                        }
                    }

                    break;
                }
            case "EmployeeDetails":
                {
                    // EmpStatus is read again on every request, before the first-request loader
                    // runs.
                    EmpStatus = Convert.ToString(Request.QueryString["EmpStatus"]);
                    if (!IsPostBack)
                    {
                        LoadEmployeeDetailsReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("EmployeeDetails");
                        Page.Header.Title = "Employee Details Report";
                    }
                    break;
                }
            case "DocumentExpiry":
                {
                    if (!IsPostBack)
                    {
                        LoadDocumentExpiryReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("DocumentExpiry");
                        Page.Header.Title = "Document Expiry Report";
                    }
                    break;
                }
            case "AuditTrail":
                {
                    // AuditTrail takes TableDescription and Operation from the query on every
                    // request.
                    TableDescription = Convert.ToString(Request.QueryString["TableDescription"]);
                    Operation = Convert.ToString(Request.QueryString["Operation"]);
                    if (!IsPostBack)
                    {
                        LoadAuditTrailReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("AuditTrail");
                        Page.Header.Title = "Audit Trail Report";
                    }
                    break;
                }
            case "MonthClosure":
                {
                    // MonthClosureId and, below, YearSettingsId are kept as strings exactly as
                    // they were sent.
                    MonthClosureId = Convert.ToString(Request.QueryString["MonthClosureId"]);
                    if (!IsPostBack)
                    {
                        LoadMonthClosureReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("MonthClosure");
                        Page.Header.Title = "Month Closure Report";
                    }
                    break;
                }
            case "YearClosure":
                {
                    YearSettingsId = Convert.ToString(Request.QueryString["YearSettingsId"]);
                    if (!IsPostBack)
                    {
                        LoadYearClosureReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("YearClosure");
                        Page.Header.Title = "Year Closure Report";
                    }
                    break;
                }
            case "Permission":
            case "Report_Permission":
                {
                    // Status is optional for Permission, ManualTimeEntry and OnDutyEntry; an
                    // absent key keeps its prior value.
                    if (Request.QueryString["Status"] != null)
                    {
                        Status = Convert.ToString(Request.QueryString["Status"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadPermissionReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("Permission");
                        Page.Header.Title = "Permission Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            case "ManualTimeEntry":
            case "Report_ManualTimeEntry":
                {
                    if (Request.QueryString["Status"] != null)
                    {
                        Status = Convert.ToString(Request.QueryString["Status"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadManualTimeEntryReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("ManualTimeEntry");
                        Page.Header.Title = "Manual Time Entry Report";
                    }
                    break;
                }
            case "OnDutyEntry":
            case "Report_OnDutyEntry":
                {
                    if (Request.QueryString["Status"] != null)
                    {
                        Status = Convert.ToString(Request.QueryString["Status"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadOnDutyEntryReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("OnDutyEntry");
                        Page.Header.Title = "OnDuty Entry Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            // ShiftNotAllocated can also be reached through Report_Employee_Shift_Allocation with
            // ReportType "1", which uses the same loader and layout.
            case "ShiftNotAllocated":
                {
                    if (!IsPostBack)
                    {
                        LoadShiftNotAllocatedReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("ShiftNotAllocated");
                        Page.Header.Title = "Shift Not Allocated Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            // LeavePolicyNotAllocated and TimeSheet use only the shared fields.
            case "LeavePolicyNotAllocated":
                {
                    if (!IsPostBack)
                    {
                        LoadLeavePolicyNotAllocatedReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("LeavePolicyNotAllocated");
                        Page.Header.Title = "Leave Policy Not Allocated Report";
                    }
                    break;
                }
            case "TimeSheet":
                {
                    if (!IsPostBack)
                    {
                        LoadTimeSheetReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("TimeSheet");
                        Page.Header.Title = "Time Sheet Report";
                    }
                    break;
                }
            case "SummaryReport":
            case "Report_SummaryReport":
                {
                    // This case reads the key "Shft". ASP.NET query-string lookups ignore case, so
                    // "shft" in the URL matches too.
                    if (Request.QueryString["Shft"] != null)
                    {
                        shft = Convert.ToInt32(Request.QueryString["Shft"]);
                    }
                    if (!IsPostBack)
                    {
                        LoadSummaryReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("SummaryReport");
                        Page.Header.Title = "Summary Report";
                    }
                    break;
                }
            // RawData and RawDataDetailed share RawData() and the RawData layout; the scheduled
            // rename of Report_RawData with ReportType "0" arrives here.
            case "RawData":
            case "RawDataDetailed":
                {
                    if (!IsPostBack)
                    {
                        RawData();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("RawData");
                        Page.Header.Title = "Raw Data Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            case "RawData_Latest":
            // Report_RawData arrives here for any ReportType other than "0", and uses
            // RawData_Latest.
            case "Report_RawData":
                {
                    if (!IsPostBack)
                    {
                        RawData_Latest();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("RawData_Latest");
                        Page.Header.Title = "Raw Data Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                    }
                    break;
                }
            case "WeeklyWorkHours":
            case "Report_WeeklyWorkHours":
                {
                    // WeeklyWorkHours reads shft without a null check; the Angler variant below
                    // does the same, with its own loader and layout.
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                    if (!IsPostBack)
                    {
                        LoadWeeklyWorkHours();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("WeeklyWorkHours");
                        Page.Header.Title = "Cumulative Weekly Work Hours";
                    }
                    break;
                }
            case "LeaveAnalysis":
                {
                    // URL decoding turns a literal plus sign into a space, so each space is turned
                    // back into "+"; for example "a b" becomes "a+b". All three parameters must be
                    // present, because Replace is called on them directly.
                    strLeavePlanned = Request.QueryString["strLeavePlanned"].Replace(" ", "+").ToString();
                    strLeaveWI = Request.QueryString["strLeaveWI"].Replace(" ", "+").ToString();
                    strLeaveWOI = Request.QueryString["strLeaveWOI"].Replace(" ", "+").ToString();
                    if (!IsPostBack)
                    {
                        LoadLeaveAnalysisReport();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("LeaveAnalysis");
                        Page.Header.Title = "Leave Analysis Report";
                    }
                    if (Request.QueryString["isPDFExcel"] != null)
                    {
                        ExportMethod(ReportName, Request.QueryString["isPDFExcel"]);
                        Response.End();
                    }
                    break;
                }
            case "WeeklyWorkHours_Angler":
                {
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                    if (!IsPostBack)
                    {
                        LoadWeeklyWorkHours_Angler();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("WeeklyWorkHours_Angler");
                        Page.Header.Title = "Cumulative Weekly Work Hours";
                    }
                    break;
                }
            case "Payslip":
                {
                    if (!IsPostBack)
                    {
                        // For Payslip, shft is read only on the first request, just before its
                        // loader runs.
                        shft = Convert.ToInt32(Request.QueryString["shft"]);
                        LoadPayslip();
                    }
                    if (blnCheckDataExits)
                    {
                        LoadReport("Payslip");
                        Page.Header.Title = "Payslip";
                    }
                    break;
                }
        }
    }
}
