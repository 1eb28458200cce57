/*
 * Prepares the data, header and report file for the attendance, canteen, total-days, punctuality
 * and discrepancy reports on the report viewer page. Each Load method fills the shared dsEmp field
 * in one of three ways: from scheduled-report data when a ScheduleId query value is present, from
 * a DataSet cached in Session, or from an rptEmp query built from the page's filter fields. If the
 * needed result table is missing or empty, the method sets blnCheckDataExits to false, shows a
 * no-record message and returns. Otherwise it builds a one-row header with a GetReportHeader
 * helper, picks an .rpt path and stores header, source table and file name in Session under keys
 * tied to that report.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using CrystalDecisions.CrystalReports.Engine;

public partial class Reports_ReportViewer : Base.BasePage
{
    /// <summary>
    /// Picks one of several monthly-attendance data sources and one of several .rpt files, then
    /// leaves everything in Session. The data choice depends on ScheduleId, Dashboard, packageID,
    /// isPresent and reportName. The file choice depends on the license check, packageID, query
    /// values and finally Dashboard, and each later rule overrides the earlier ones.
    /// </summary>
    public void LoadMonthlyAttendanceReport(string reportName)
    {
         // Gets its value from the license check further down, after the data has been loaded.
         int isLicenseValid = 0;
        // A scheduled run ignores every filter field and loads data through the saved Filters,
        // ReportName and ReportType.
        if (Request.QueryString["ScheduleId"] != null)
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        else
        {
            // Dashboard path: every branch queries fresh data, and the Session caches used by the
            // non-dashboard path are never read.
            if (Dashboard == "MonthlyAtt")
            {
                // Package "161" takes priority over isPresent and reportName here. The final
                // argument is 1 on this dashboard call and 0 on the matching non-dashboard call
                // below.
                if (Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "161")
                {
                    dsEmp = rptEmp.SelectMonthlyAttendance_Torveza(MinWorkHours, dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, MonthlydataLoading, Convert.ToInt64(strEmpAutoId), 1);
                }
                
                else if (isPresent == "1")
                {
                   
                           // With isPresent "1", the dashboard uses its own query and ignores
                           // reportName.
                           dsEmp = rptEmp.SelectMonthlyAttendanceReportDashboard(MinWorkHours, dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, MonthlydataLoading, Convert.ToInt64(strEmpAutoId));
                }
                else if (reportName == "LabourMonthlyAttendance")
                {
                    // SelectMonthlyAttendanceReport receives the stored procedure name as its
                    // first argument, so the labour, break-hours and standard variants share one
                    // call shape.
                    dsEmp = rptEmp.SelectMonthlyAttendanceReport("Proc_TA_RptMonthlyAttendanceLabour", MinWorkHours, dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, MonthlydataLoading, Convert.ToInt64(strEmpAutoId), 0);
                }
                else if (reportName == "MonthlyAttendanceBreakHours")
                {
                    dsEmp = rptEmp.SelectMonthlyAttendanceReport("Proc_TA_RptMonthlyAttendanceBreakHours", MinWorkHours, dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, MonthlydataLoading, Convert.ToInt64(strEmpAutoId), 0);
                }
                else
                {
                     dsEmp = rptEmp.SelectMonthlyAttendanceReport("Proc_TA_RptMonthlyAttendance", MinWorkHours, dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, MonthlydataLoading, Convert.ToInt64(strEmpAutoId), 0);
                }
            }           
            else
            {
                // Non-dashboard path. Clearing the cached vertical DataSet for these report names
                // makes the check below fall through to a fresh query instead of reusing data
                // cached for another variant.
                if (reportName == "LabourMonthlyAttendance")
                {
                    Session["MonthlyAttendanceVertical"] = null;
                }
                else if (reportName == "MonthlyAttendanceBreakHours")
                {
                    // Also clears the horizontal cache, which LoadMonthlyAttendanceReportDetail
                    // reads. A detail load after this call finds nothing and shows the no-record
                    // message.
                    Session["MonthlyAttendanceVertical"] = null;
                    Session["MonthlyAttendanceHorizontal"] = null;
                    if (Convert.ToString(Session["MonthlyAttendanceBreakHours"]) != "")
                    {
                        dsEmp = (DataSet)Session["MonthlyAttendanceBreakHours"];
                    }
                }
                // Convert.ToString of a missing Session entry gives "", so a null entry counts as
                // absent. A cached vertical DataSet wins over every query branch below.
                if (Convert.ToString(Session["MonthlyAttendanceVertical"]) != "")
                {
                    dsEmp = (DataSet)Session["MonthlyAttendanceVertical"];
                }
                else if (Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "161")
                {
                    dsEmp = rptEmp.SelectMonthlyAttendance_Torveza(MinWorkHours, dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, MonthlydataLoading, Convert.ToInt64(strEmpAutoId), 0);

                }
                else if (reportName == "LabourMonthlyAttendance")
                {
                    dsEmp = rptEmp.SelectMonthlyAttendanceReport("Proc_TA_RptMonthlyAttendanceLabour", MinWorkHours, dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, MonthlydataLoading, Convert.ToInt64(strEmpAutoId), 0);
                }
                else if (reportName == "MonthlyAttendanceBreakHours")
                {
                    dsEmp = rptEmp.SelectMonthlyAttendanceReport("Proc_TA_RptMonthlyAttendanceBreakHours", MinWorkHours, dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, MonthlydataLoading, Convert.ToInt64(strEmpAutoId), 0);
                }
                else
                {
                    dsEmp = rptEmp.SelectMonthlyAttendanceReport("Proc_TA_RptMonthlyAttendance", MinWorkHours, dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, MonthlydataLoading, Convert.ToInt64(strEmpAutoId), 0);
                }
            }
        }
        // A name lookup on Tables returns null when no table is called "Table". A missing table
        // and a table with zero rows both end the load before any header or Session key is
        // written.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            base.MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet temp = new DataSet();
        DataTable dthdr = new DataTable();
        // A non-zero ParentLevelid loads that level's header. Otherwise an empty DataTable is
        // stored, so the header key always gets a new value and never keeps one from an earlier
        // run.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dthdr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_MonthlyAttendance"] = dthdr;
        }
        else
        {
            Session["Ses_rptHeader_MonthlyAttendance"] = dthdr;
        }
        // Builds the title and date-range row. This also overwrites the shared dtDate field.
        DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
          // When the check for page 185 returns 1, the package switch is skipped entirely. That
          // file path is mapped with Server.MapPath directly instead of Getreportpath.
          isLicenseValid = objCommon.CheckPageExistsInLicense(185);
        if (isLicenseValid == 1)
            rptFileName = Server.MapPath(rm.GetString("rptMonthlyAttendance_Angler", ci));
        else
        {
            // Packages 155 and 156 go by reportName and Iscustomizedrpt, 159 and 161 each use a
            // fixed file, and every other value, including an empty packageID, uses the
            // isStraightReport rules.
            switch (Convert.ToString(Session["packageID"]))
            {
                case "155":
                case "156":
                   {
                       // Example: Iscustomizedrpt=0 picks the standard file, and any other numeric
                       // value picks the customized one. When the query value is absent and the
                       // report is not the labour one, no branch matches and rptFileName keeps
                       // whatever it already held.
                       if (reportName == "LabourMonthlyAttendance")
                           rptFileName = Getreportpath(rm.GetString("RptLabourMonthlyAttendance", ci));
                       else if (Request.QueryString["Iscustomizedrpt"] != null && Convert.ToInt16(Request.QueryString["Iscustomizedrpt"]) == 0)
                           rptFileName = Getreportpath(rm.GetString("rptMonthlyAttendance", ci));
                       else if (Request.QueryString["Iscustomizedrpt"] != null)
                           rptFileName = Getreportpath(rm.GetString("rptMonthlyAttendanceCustomized", ci));
                       break;
                   }
                case "159":
                    {
                        rptFileName = Getreportpath(rm.GetString("rptMonthlyAttendance", ci));
                        break;
                    }
                case "161":
                    {
                        rptFileName = Getreportpath(rm.GetString("RptMonthlyAttendance_Torveza", ci));
                        break;
                    }
                default:
                    {
                        // A missing isStraightReport becomes "" and falls to the standard file.
                        // The values "2", "3" and "4" select the straight-shift, level and
                        // break-hours layouts.
                        if (Convert.ToString(Request.QueryString["isStraightReport"]) == "2")
                            rptFileName = Getreportpath(rm.GetString("rptMonthlyAttendance_straightShift", ci));
                        else if (Convert.ToString(Request.QueryString["isStraightReport"]) == "3")
                            rptFileName = Getreportpath(rm.GetString("RptMonthlyAttendanceLevel", ci));
                        else if (Convert.ToString(Request.QueryString["isStraightReport"]) == "4")
                            rptFileName = Getreportpath(rm.GetString("rptMonthlyAttendanceBreakHours", ci));
                        else
                            rptFileName = Getreportpath(rm.GetString("rptMonthlyAttendance", ci));

                        break;
                    }
            }

          }
        // Runs after the license and package choice, so the dashboard always gets the summary or
        // present file. An isPresent value other than "0" or "1" keeps the earlier choice.
        if (Dashboard == "MonthlyAtt" && isPresent == "0")
            rptFileName = Server.MapPath("~/Reports/RptAttendanceSummary.rpt");
        else if (Dashboard == "MonthlyAtt" && isPresent == "1")
            rptFileName = Server.MapPath("~/Reports/RptPresent.rpt");
        Session["Ses_dtHdr_MonthlyAttendance"] = dtHdr;
        // Only the first table is stored as the main source. A second table, when returned, gets
        // its own key. If there is none, that key is not overwritten and keeps any value from an
        // earlier run.
        Session["Ses_dtSource_MonthlyAttendance"] = dsEmp.Tables[0];
        if (dsEmp.Tables.Count > 1)
        {
            Session["Ses_dtSource1_MonthlyAttendance"] = dsEmp.Tables[1];
        }
        Session["Ses_rptFileName_MonthlyAttendance"] = rptFileName;
    }
    /// <summary>
    /// Returns a one-row "Header" table from hdrTable.CreateHeader with Link 1, blank header and
    /// address fields and the monthly report title. FromDate and ToDate come from columns 0 and 1
    /// of the first GetDateMonth row, or are empty strings when that call returns no rows.
    /// </summary>
    private DataTable GetReportHeader()
    {
        DataTable dt = new DataTable();
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";
        DataRow dr = dt.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Monthly Attendance Report";
        // Assigns the shared dtDate field rather than a local, so the last header built leaves its
        // date table visible to the rest of the page.
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }
        dt.Rows.Add(dr);

        return dt;
    }
    /// <summary>
    /// Same row layout and date rule as GetReportHeader, with the contractor title.
    /// </summary>
    private DataTable GetReportHeaderContactor()
    {
        DataTable dt = new DataTable();
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";
        DataRow dr = dt.NewRow();

        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Contractor Attendance Report";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }

        dt.Rows.Add(dr);

        return dt;
    }    
    /// <summary>
    /// Same row layout and date rule as GetReportHeader, with the daily title used by
    /// LoadDailyAttendanceReport.
    /// </summary>
    private DataTable GetDailyReportHeader()
    {
        DataTable dt = new DataTable();
        dt = hdrTable.CreateHeader();
        dt.TableName = "Header";
        DataRow dr = dt.NewRow();

        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Daily Attendance Report  -";
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);

        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }
        dt.Rows.Add(dr);
        return dt;
    }
    /// <summary>
    /// Runs no query for the non-scheduled case. It depends entirely on a DataSet cached under
    /// MonthlyAttendanceHorizontal and treats a null entry as no data.
    /// </summary>
    public void LoadMonthlyAttendanceReportDetail()
    {
        if (Request.QueryString["ScheduleId"] != null)
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        else
        {
            if (Session["MonthlyAttendanceHorizontal"] != null)
                dsEmp = (DataSet)Session["MonthlyAttendanceHorizontal"];
            else
            {
                blnCheckDataExits = false;
                base.MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
                return;
            }
        }
        DataSet temp = new DataSet();
        DataTable dthdr = new DataTable();
        // Unlike the other loaders, a zero ParentLevelid stores nothing here, so the detail header
        // key keeps any value from an earlier request.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dthdr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_MonthlyAttendanceDetail"] = dthdr;
        }
        DataTable tab1 = new DataTable();
        // Needs a table named "Table" plus a second table in the DataSet. The first is copied, so
        // the stored source is detached from the cached DataSet. The second is stored by reference
        // under two keys.
        tab1 = dsEmp.Tables["Table"].Copy();
        DataTable tab2 = new DataTable();
        tab2 = dsEmp.Tables[1];
        Session["sessTable3"] = tab2;
        DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
        dtSource = tab1;

        rptFileName = Getreportpath(rm.GetString("rptMonthlyAttendanceDetail", ci));
        Session["Ses_dtHdr_MonthlyAttendanceDetail"] = dtHdr;
        Session["Ses_dtSource_MonthlyAttendanceDetail"] = dtSource;
        Session["Ses_rptFileName_MonthlyAttendanceDetail"] = rptFileName;
        Session["Ses_dtSource_MonthlyAttendanceDetailData2"] = tab2;
    }

    /// <summary>
    /// Reads the DataSet cached under CanteenReportData and runs no query, so that entry must be
    /// filled before this call.
    /// </summary>
    public void LoadCanteenReport(string reportName)
    {
        dsEmp = (DataSet)Session["CanteenReportData"];
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            base.MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet temp = new DataSet();
        DataTable dthdr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dthdr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_CanteenReport"] = dthdr;
        }
        else
        {
            Session["Ses_rptHeader_CanteenReport"] = dthdr;
        }
        DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;

        rptFileName = Server.MapPath(rm.GetString("CanteenReportFile", ci));
        Session["Ses_dtHdr_CanteenReport"] = dtHdr;
        Session["Ses_dtSource_CanteenReport"] = dsEmp.Tables[0];
        Session["Ses_rptFileName_CanteenReport"] = rptFileName;
    }

    /// <summary>
    /// Same flow as LoadCanteenReport, but it checks and stores the second table ("Table1"). Both
    /// methods write the same Session keys, so the later call replaces the earlier one's header,
    /// source and file.
    /// </summary>
    public void LoadCanteenReportSummary(string reportName)
    {
        dsEmp = (DataSet)Session["CanteenReportData"];
        if (dsEmp.Tables["Table1"] == null || dsEmp.Tables["Table1"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            base.MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet temp = new DataSet();
        DataTable dthdr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dthdr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_CanteenReport"] = dthdr;
        }
        else
        {
            Session["Ses_rptHeader_CanteenReport"] = dthdr;
        }
        DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;

        rptFileName = Server.MapPath(rm.GetString("CanteenReportSummary", ci));
        Session["Ses_dtHdr_CanteenReport"] = dtHdr;
        Session["Ses_dtSource_CanteenReport"] = dsEmp.Tables[1];
        Session["Ses_rptFileName_CanteenReport"] = rptFileName;
    }

    /// <summary>
    /// dsEmp is replaced only for "DailyAttendanceReport" when a horizontal cache exists. In every
    /// other case the method checks and uses whatever dsEmp already holds.
    /// </summary>
    public void LoadDailyAttendanceReport(string reportName)
    {
        if (reportName == "DailyAttendanceReport" && Convert.ToString(Session["DailyAttendanceHorizontal"]) != "")
            dsEmp = (DataSet)Session["DailyAttendanceHorizontal"];

        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            base.MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet temp = new DataSet();
        DataTable dthdr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dthdr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_DailyAttendance"] = dthdr;
        }
        else
        {
            Session["Ses_rptHeader_DailyAttendance"] = dthdr;
        }
        // Uses the daily title instead of the monthly one. The date range still comes from dtFrom
        // and dtTo.
        DataTable dtHdrTemp = GetDailyReportHeader();
        dtHdr = dtHdrTemp;

        rptFileName = Server.MapPath(rm.GetString("DailyAttendanceReportFile", ci));

        Session["Ses_dtHdr_DailyAttendance"] = dtHdr;
        Session["Ses_dtSource_DailyAttendance"] = dsEmp.Tables[0];
        Session["Ses_rptFileName_DailyAttendance"] = rptFileName;
    }
    /// <summary>
    /// Always queries, with no scheduled-report or Session branch. NoOfDays and TotalDays are
    /// passed through alongside the usual filters.
    /// </summary>
    public void LoadTotalDaysReport()
    {
        dsEmp = rptEmp.SelectTotalDaysWorkedReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, NoOfDays, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, TotalDays, Convert.ToInt32(strEmpAutoId));

        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            base.MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }

        DataSet temp = new DataSet();
        DataTable dthdr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dthdr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_TotalDays"] = dthdr;
        }
        else
        {
            Session["Ses_rptHeader_TotalDays"] = dthdr;
        }
        DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
        dtSource = dsEmp.Tables[0];

        rptFileName = Server.MapPath(rm.GetString("rptTotalDays", ci));
        Session["Ses_dtHdr_TotalDays"] = dtHdr;
        Session["Ses_dtSource_TotalDays"] = dtSource;
        Session["Ses_rptFileName_TotalDays"] = rptFileName;
    }

    /// <summary>
    /// The scheduled path works as in the monthly report. Otherwise the exact string "True" in
    /// Normal chooses the standard punctuality query, and any other value chooses the
    /// late-punctuality graph query, which takes fewer filters.
    /// </summary>
    public void LoadPunctualityReport()
    {
        if (Request.QueryString["ScheduleId"] != null)
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        else
        {
            if (Normal == "True")
                dsEmp = rptEmp.SelectPunctuality(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Session["UserGroupName"].ToString(), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId), 1);
            else
                dsEmp = rptEmp.Select_Graph_Late_PunctualityReport(empId, Level, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt32(strEmpAutoId));
        }
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            base.MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }

        DataSet temp = new DataSet();
        DataTable dthdr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dthdr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Punctuality"] = dthdr;
        }
        else
        {
            Session["Ses_rptHeader_Punctuality"] = dthdr;
        }
        DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
        dtSource = dsEmp.Tables[0];
        // The graph path is relative, so Server.MapPath resolves it against the current request's
        // folder, while the standard layout goes through Getreportpath.
        if (Normal == "True")
            rptFileName = Getreportpath(rm.GetString("rptPunctuality", ci));
        else
            rptFileName = Server.MapPath("LatePunctualityGraph.rpt");

        Session["Ses_dtHdr_Punctuality"] = dtHdr;
        Session["Ses_dtSource_Punctuality"] = dtSource;
        Session["Ses_rptFileName_Punctuality"] = rptFileName;
    }
    /// <summary>
    /// Follows the common pattern: scheduled data or a discrepancy query, an empty-result check, a
    /// header, the discrepancyReport file, and Session keys for the later render.
    /// </summary>
    public void LoadDiscrepancyReport()
    {
        if (Request.QueryString["ScheduleId"] != null)
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        else
            dsEmp = rptEmp.SelectDiscrepancy(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId), 1);

        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            base.MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }

        DataSet temp = new DataSet();
        DataTable dthdr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dthdr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Discrepancy"] = dthdr;
        }
        else
        {
            Session["Ses_rptHeader_Discrepancy"] = dthdr;
        }
        DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
        dtSource = dsEmp.Tables[0];
        rptFileName = Getreportpath(rm.GetString("discrepancyReport", ci));
        Session["Ses_dtHdr_Discrepancy"] = dtHdr;
        Session["Ses_dtSource_Discrepancy"] = dtSource;
        Session["Ses_rptFileName_Discrepancy"] = rptFileName;
    }
}
