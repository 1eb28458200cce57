/*
 * Gathers the data and report-layout path for a set of attendance reports (manual and on-duty
 * entries, absences, hours, swipes, history, time sheets) and leaves them in session state for the
 * viewer to render. Most Load methods choose a source in one of three ways: a scheduled run
 * (ScheduleId in the query string) goes through SelectReportData with Filters, ReportName and
 * ReportType; an interactive run calls a report-specific rptEmp query; some methods instead reuse
 * a DataSet already cached in session. An empty result sets blnCheckDataExits to false and shows a
 * closing alert. Otherwise the level header, the GetReportHeader table, the source rows and the
 * mapped layout file are written under keys ending in the report's own suffix. The fields dsEmp,
 * dtHdr, dtSource and rptFileName are shared by every method, and each call overwrites them.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.IO;

public partial class Reports_ReportViewer
{
    /// <summary>
    /// The layout path comes from Getreportpath rather than Server.MapPath, unlike most methods
    /// here; results are stored under the ManualTimeEntry suffix.
    /// </summary>
    public void LoadManualTimeEntryReport() {
        if ((Request.QueryString["ScheduleId"] != null))
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectManualTimeEntryReport(employeeName, empId, dtFrom, dtTo, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Status, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        }
        // The row check reads the table named "Table", while dtSource later takes Tables[0]. Both
        // refer to the same rows only when the first result table carries that name.
        if ((dsEmp.Tables["Table"].Rows.Count == 0))
        {
            // Clearing this flag and returning before any session writes leaves the
            // ManualTimeEntry keys holding whatever an earlier run stored.
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        // A ParentLevelid of zero means there is no level header to fetch. An empty DataTable is
        // stored instead, so the rptHeader key always holds a table after this point.
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_ManualTimeEntry"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_ManualTimeEntry"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        dtSource = dsEmp.Tables[0];
        rptFileName = Getreportpath(rm.GetString("rptManualTimeEntry", ci));
        Session["Ses_dtHdr_ManualTimeEntry"] = dtHdr;
        Session["Ses_dtSource_ManualTimeEntry"] = dtSource;
        Session["Ses_rptFileName_ManualTimeEntry"] = rptFileName;
    }
    
    /// <summary>
    /// Same flow as the manual-entry report, but the layout path is resolved with Server.MapPath
    /// and keys use the OnDutyEntry suffix.
    /// </summary>
    public void LoadOnDutyEntryReport() {
        if ((Request.QueryString["ScheduleId"] != null))
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectOnDutyEntryReport(employeeName, empId, dtFrom, dtTo, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Status, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        }
        if ((dsEmp.Tables["Table"].Rows.Count == 0))
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_OnDutyEntry"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_OnDutyEntry"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        dtSource = dsEmp.Tables[0];
        // The resource string holds a virtual path; MapPath turns it into a physical file path for
        // the report engine.
        rptFileName = Server.MapPath(rm.GetString("rptOnDutyEntry", ci));
        Session["Ses_dtHdr_OnDutyEntry"] = dtHdr;
        Session["Ses_dtSource_OnDutyEntry"] = dtSource;
        Session["Ses_rptFileName_OnDutyEntry"] = rptFileName;
    }
    
    /// <summary>
    /// The header table is stored before the data query runs, so the rptHeader key is written even
    /// when no rows are found. The other three keys are written only inside the non-empty branch,
    /// and there is no early return.
    /// </summary>
    public void LoadShiftNotAllocatedReport() {
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_ShiftNotAllocated"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_ShiftNotAllocated"] = dt;
        }
        DataSet dsAbsent = new DataSet();
        if ((Request.QueryString["ScheduleId"] != null))
        {
            dsAbsent = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // The employee auto-id is converted to Int64 here but to Int32 in several sibling
            // methods, so the same string value passes through both conversions.
            dsAbsent = rptEmp.SelectNotAllocationReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId));
        }
        // The check uses Tables[0] by position rather than the "Table" name used elsewhere.
        if ((dsAbsent.Tables[0].Rows.Count > 0))
        {
            DataTable dtImgInfo = GetReportHeader();
            dtHdr = dtImgInfo;
            dtSource = dsAbsent.Tables[0];
            rptFileName = Server.MapPath(rm.GetString("shiftNotAllocatedReport", ci));
            Session["Ses_dtHdr_ShiftNotAllocated"] = dtHdr;
            Session["Ses_dtSource_ShiftNotAllocated"] = dtSource;
            Session["Ses_rptFileName_ShiftNotAllocated"] = rptFileName;
        }
        else
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
        }
    }
    
    /// <summary>
    /// For interactive runs, an Absent_Data DataSet cached in session takes priority over a fresh
    /// SelectAbsent query.
    /// </summary>
    public void LoadAbsentReport() {
        if ((Request.QueryString["ScheduleId"] == null))
        {
            // Convert.ToString on a missing session entry yields an empty string, which falls
            // through to the query. A cached DataSet converts to its type name, which is
            // non-empty, so the cache branch is taken.
            if ((Convert.ToString(Session["Absent_Data"]) != ""))
            {
                dsEmp = (DataSet)Session["Absent_Data"];
            }
            else
            {
                dsEmp = rptEmp.SelectAbsent(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, absentType, Convert.ToInt64(strEmpAutoId), 0, ContAbsentDays);
            }
        }
        else
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        // Tables["Table"] is null-checked before Rows is read, so a DataSet without that table
        // counts as "no records" instead of failing.
        if (((dsEmp.Tables["Table"] == null) 
                    || (dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Absentees"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_Absentees"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        dtSource = dsEmp.Tables[0];
        // Scheduled runs always get the tabular absentReport layout through Getreportpath.
        // Interactive runs get it only when Normal is the string "True"; any other value,
        // including null, selects the graph layout. For example, Normal "False" with no ScheduleId
        // resolves rptAbsentGraph.
        if (Normal == "True" || Request.QueryString["ScheduleId"] != null)
        {
            rptFileName = Getreportpath(rm.GetString("absentReport", ci));
        }
        else
        {
            rptFileName = Server.MapPath(rm.GetString("rptAbsentGraph", ci));
        }
        Session["Ses_dtHdr_Absentees"] = dtHdr;
        Session["Ses_dtSource_Absentees"] = dtSource;
        Session["Ses_rptFileName_Absentees"] = rptFileName;
    }
    
    /// <summary>
    /// Same source selection and empty check as the absence report; SummaryOrDetail is passed to
    /// the query and also picks the layout.
    /// </summary>
    public void LoadLessHoursWorkedReport() {
        if ((Request.QueryString["ScheduleId"] != null))
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectLessHoursWorkedReport(empId, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, SummaryOrDetail, Convert.ToInt64(strEmpAutoId));
        }
        if (((dsEmp.Tables["Table"] == null) 
                    || (dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_LessHoursWorked"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_LessHoursWorked"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        dtSource = dsEmp.Tables[0];
        // Only the exact value "D" selects the detailed layout. "S", an empty string or null all
        // fall to the summary layout.
        if ((SummaryOrDetail == "D"))
        {
            rptFileName = Server.MapPath(rm.GetString("rptLessHoursWorked", ci));
        }
        else
        {
            rptFileName = Server.MapPath(rm.GetString("rptLessHoursWorked_Summary", ci));
        }
        Session["Ses_dtHdr_LessHoursWorked"] = dtHdr;
        Session["Ses_dtSource_LessHoursWorked"] = dtSource;
        Session["Ses_rptFileName_LessHoursWorked"] = rptFileName;
    }
    
    /// <summary>
    /// Unlike its siblings, this method stores dtSource and the file name before checking for rows,
    /// and it has no early return. All four CountfactorWorkingdays keys are therefore written even
    /// when the alert is shown.
    /// </summary>
    public void LoadCountfactorWorkingdays() {
        if ((Request.QueryString["ScheduleId"] != null))
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectCountfactorWorkingdays(employeeName, empId, dtFrom, dtTo, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        }
        // Tables[0] is read here, ahead of the null check on Tables["Table"] further down.
        dtSource = dsEmp.Tables[0];
        rptFileName = Server.MapPath(rm.GetString("rptCountfactorWorkingDays", ci));
        Session["Ses_dtSource_CountfactorWorkingdays"] = dtSource;
        Session["Ses_rptFileName_CountfactorWorkingdays"] = rptFileName;
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_CountfactorWorkingdays"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_CountfactorWorkingdays"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        // The header keys are set here, also before the empty-result check.
        Session["Ses_dtHdr_CountfactorWorkingdays"] = dtHdr;
        if (((dsEmp.Tables["Table"] == null) 
                    || (dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
        }
    }
    
    /// <summary>
    /// Builds an empty schema for a logo table: image bytes, name and city, with the table named
    /// dt_Logo. LoadImages fills it with one row.
    /// </summary>
    private DataTable getDTImage() {
        DataTable dtImages = new DataTable();
        // Type.GetType("System.Byte[]") resolves to the byte-array type, so the column holds raw
        // image bytes.
        dtImages.Columns.Add(new DataColumn("logo", System.Type.GetType("System.Byte[]")));
        dtImages.Columns.Add(new DataColumn("name", System.Type.GetType("System.String")));
        dtImages.Columns.Add(new DataColumn("city", System.Type.GetType("System.String")));
        dtImages.TableName = "dt_Logo";
        return dtImages;
    }
    
    /// <summary>
    /// Copies the logo, name and city from the first row of dtOrg into a new row appended to dtImg,
    /// and returns that same dtImg instance. dtOrg must have at least one row, and its logo column
    /// must hold a byte array; a DBNull value fails the cast.
    /// </summary>
    private DataTable LoadImages(DataTable dtImg, DataTable dtOrg) {
        DataRow r;
        r = dtImg.NewRow();
        byte[] Photo = ((byte[])(dtOrg.Rows[0]["logo"]));
        MemoryStream PhotoStr = new MemoryStream(Photo);
        // Image.FromStream throws if the bytes are not a readable image, so decoding acts as a
        // format check. The decoded image is disposed at once, and the original bytes are stored
        // unchanged rather than re-encoded.
        System.Drawing.Image logoImage = System.Drawing.Image.FromStream(PhotoStr);
        logoImage.Dispose();
        PhotoStr.Dispose();
        r["logo"] = Photo;
        r["name"] = Convert.ToString(dtOrg.Rows[0]["name"]);
        r["city"] = Convert.ToString(dtOrg.Rows[0]["city"]);
        dtImg.Rows.Add(r);
        return dtImg;
    }
    
    /// <summary>
    /// Picks the history query by the active language resource name: "Resources.Resource" uses the
    /// default query and "Resources.Resource_AR" uses the Arabic variant. Any other value runs no
    /// query and leaves dsEmp as it was before the call. There is no scheduled-run branch.
    /// </summary>
    public void LoadEmployeeHistoryReport() {
        if ((Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource"))
        {
            dsEmp = rptEmp.SelectEmployeeHistory(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        }
        else
        {
            if ((Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_AR"))
            {
                dsEmp = rptEmp.SelectEmployeeHistory_Arabic(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
            }
        }
        // If neither language matched, this check runs against whatever dsEmp already held.
        if (((dsEmp.Tables["Table"] == null) 
                    || (dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_EmployeeHistory"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_EmployeeHistory"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        dtSource = dsEmp.Tables[0];
        rptFileName = Server.MapPath(rm.GetString("rptEmployeeHistory", ci));
        Session["Ses_dtHdr_EmployeeHistory"] = dtHdr;
        Session["Ses_dtSource_EmployeeHistory"] = dtSource;
        Session["Ses_rptFileName_EmployeeHistory"] = rptFileName;
    }
    
    /// <summary>
    /// Prefers an EmployeeInOutData DataTable cached in session over a fresh query. The cached
    /// table is added to the existing dsEmp instance rather than replacing it.
    /// </summary>
    public void LoadInOutReport() {
        if ((Session["EmployeeInOutData"] != null))
        {
            DataTable dtRpt = (DataTable)Session["EmployeeInOutData"];
            // Copy is needed because a DataTable can belong to only one DataSet at a time. Adding
            // the session instance directly would fail if it is already attached elsewhere.
            dsEmp.Tables.Add(dtRpt.Copy());
        }
        else
        {
            dsEmp = rptEmp.EmployeeInOutDetails(empId, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        }
        // The added copy is found here only if its TableName is "Table".
        if ((dsEmp.Tables["Table"].Rows.Count == 0))
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_InOutReport"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_InOutReport"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        dtSource = dsEmp.Tables[0];
        rptFileName = Server.MapPath(rm.GetString("EmployeeInOut_ReportFile", ci));
        Session["Ses_dtHdr_InOutReport"] = dtHdr;
        Session["Ses_dtSource_InOutReport"] = dtSource;
        Session["Ses_rptFileName_InOutReport"] = rptFileName;
    }
    
    /// <summary>
    /// Interactive runs never query the database. They rely on an AllSwipesData DataSet cached in
    /// session, and alert immediately if it is absent. There is no row-count check, so an empty
    /// cached table still proceeds to layout selection.
    /// </summary>
    public void LoadAllSwipesReport() {
        if ((Request.QueryString["ScheduleId"] != null))
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            if ((Session["AllSwipesData"] != null))
            {
                dsEmp = (DataSet)Session["AllSwipesData"];
            }
            else
            {
                blnCheckDataExits = false;
                MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
                return;
            }
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_AllSwipes"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_AllSwipes"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        dtSource = dsEmp.Tables[0];
        // Layout choice: AllSwipesReportType 3 selects the unmatched layout and 1 selects
        // first-and-last. Any other type uses rptType, where 1 selects the custom layout and
        // anything else the plain one. For example, type 2 with rptType 0 resolves rptAllSwipes.
        if ((AllSwipesReportType == 3))
        {
            rptFileName = Server.MapPath(rm.GetString("rptAllSwipesWithOutMatched", ci));
        }
        else
        {
            if ((AllSwipesReportType != 1))
            {
                if ((rptType == 1))
                {
                    rptFileName = Server.MapPath(rm.GetString("rptAllSwipesCust", ci));
                }
                else
                {
                    rptFileName = Server.MapPath(rm.GetString("rptAllSwipes", ci));
                }
            }
            else
            {
                rptFileName = Server.MapPath(rm.GetString("rptAllSwipesFirstAndLast", ci));
            }
        }
        Session["Ses_dtHdr_AllSwipes"] = dtHdr;
        Session["Ses_dtSource_AllSwipes"] = dtSource;
        Session["Ses_rptFileName_AllSwipes"] = rptFileName;
    }
    
    /// <summary>
    /// Reads only the AllSwipesData session cache, with no scheduled or query path, and stores
    /// results under the MatchedAllSwipes suffix.
    /// </summary>
    public void LoadMatchedAllSwipesReport() {
        if ((Session["AllSwipesData"] != null))
        {
            dsEmp = (DataSet)Session["AllSwipesData"];
        }
        else
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_MatchedAllSwipes"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_MatchedAllSwipes"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        dtSource = dsEmp.Tables[0];
        // Type 2 selects the matched-movements layout; every other value, including 3, selects the
        // other-movements layout.
        if ((AllSwipesReportType == 2))
        {
            rptFileName = Server.MapPath(rm.GetString("RptMatchedMovementsEntry", ci));
        }
        else
        {
            rptFileName = Server.MapPath(rm.GetString("RptOtherMovementsEntry", ci));
        }
        Session["Ses_dtHdr_MatchedAllSwipes"] = dtHdr;
        Session["Ses_dtSource_MatchedAllSwipes"] = dtSource;
        Session["Ses_rptFileName_MatchedAllSwipes"] = rptFileName;
    }
    
    /// <summary>
    /// Same shape as the shift-not-allocated report, with the header written first and no early
    /// return, but without a scheduled-run branch.
    /// </summary>
    public void LoadLeavePolicyNotAllocatedReport() {
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_LeavePolicyNotAllocated"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_LeavePolicyNotAllocated"] = dt;
        }
        DataSet dsAbsent = new DataSet();
        dsAbsent = rptEmp.LeavePolicyNotAllocationReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        if ((dsAbsent.Tables[0].Rows.Count > 0))
        {
            DataTable dtImgInfo = GetReportHeader();
            dtHdr = dtImgInfo;
            dtSource = dsAbsent.Tables[0];
            rptFileName = Server.MapPath(rm.GetString("LeavePolicyNotAllocatedReport", ci));
            Session["Ses_dtHdr_LeavePolicyNotAllocated"] = dtHdr;
            Session["Ses_dtSource_LeavePolicyNotAllocated"] = dtSource;
            Session["Ses_rptFileName_LeavePolicyNotAllocated"] = rptFileName;
        }
        else
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
        }
    }
    
    /// <summary>
    /// Produces both a summary source and a detail source. It stores them under the Cumulative
    /// suffix together with Session["Report_Type"], which the viewer can use to tell the layouts
    /// apart.
    /// </summary>
    public void LoadWeeklyWorkHours() {
        // The query-string value has spaces turned back into '+', since a literal '+' in a query
        // string is decoded as a space. Without a ReportType parameter the default is
        // "WeeklyWorkHours".
        string RepType = ((Request.QueryString["ReportType"] == null) 
                    ? "WeeklyWorkHours" 
                    : Request.QueryString["ReportType"].Replace(" ", "+"));
        empName = employeeName;
        if ((Request.QueryString["ScheduleId"] != null))
        {
            // Scheduled runs ignore the query-string value: a ReportType of "0" means detailed,
            // and anything else means summary.
            if ((ReportType == "0"))
            {
                RepType = "DetailedReport";
            }
            else
            {
                RepType = "SummaryReport";
            }
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // This call reads GradeLevel from session rather than the GradeLevel field used by the
            // other methods, and passes Designation without conversion.
            dsEmp = rptEmp.SelectWeeklyWorkHours(empId, Level, dtFrom, dtTo, empName, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt16(ParentLevelid), shft, Designation, Gender, Convert.ToInt32(strEmpAutoId));
        }
        if (((dsEmp.Tables["Table"] == null) 
                    || (dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Cumulative"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_Cumulative"] = dt;
        }
        // The result must contain a "Table1" table, which becomes the main source, while "Table"
        // becomes the details source. Both are copies, so later changes to dsEmp do not reach the
        // session values.
        DataTable dtSource1 = dsEmp.Tables["Table1"].Copy();
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        dtSource = dtSource1;
        DataTable dtSource2 = dsEmp.Tables["Table"].Copy();
        // Only the exact value "SummaryReport" selects the summary layout; "DetailedReport", the
        // default and any other text use WeeklyWorkHours.
        rptFileName = Server.MapPath(rm.GetString((RepType == "SummaryReport") ? "WeeklyWorkHoursSummary" : "WeeklyWorkHours", ci));
        Session["Report_Type"] = RepType;
        Session["Ses_dtHdr_Cumulative"] = dtHdr;
        Session["Ses_dtSource_Cumulative"] = dtSource;
        Session["Ses_rptFileName_Cumulative"] = rptFileName;
        Session["Ses_dtSourceDetails_Cumulative"] = dtSource2;
    }
    
    /// <summary>
    /// Runs the time-sheet query on every call, with no scheduled-run branch or session cache.
    /// </summary>
    public void LoadTimeSheetReport() {
        if ((Request.QueryString["ReportType"] != null))
        {
            Request.QueryString["ReportType"].Replace(" ", "+");
        }
        empName = employeeName;
        // A Status in the query string overrides the Status field before the query runs.
        if ((Request.QueryString["Status"] != null))
        {
            Status = Convert.ToString(Request.QueryString["Status"]);
        }
        dsEmp = rptEmp.TimeSheetReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId), 0, Status);
        if (((dsEmp.Tables["Table"] == null) 
                    || (dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet EmployeeHeaderDetails = new DataSet();
        DataTable dt = new DataTable();
        if ((Convert.ToInt16(ParentLevelid) != 0))
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_TimeSheet"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_TimeSheet"] = dt;
        }
        DataTable dtImgInfo = GetReportHeader();
        dtHdr = dtImgInfo;
        // This local dtSource shadows the shared field, so the field keeps its previous value.
        // Only the session key receives the copied "Table" rows.
        DataTable dtSource = dsEmp.Tables["Table"].Copy();
        rptFileName = Server.MapPath(rm.GetString("TimeSheetReport", ci));
        Session["Ses_dtHdr_TimeSheet"] = dtHdr;
        Session["Ses_dtSource_TimeSheet"] = dtSource;
        Session["Ses_rptFileName_TimeSheet"] = rptFileName;
    }
}
