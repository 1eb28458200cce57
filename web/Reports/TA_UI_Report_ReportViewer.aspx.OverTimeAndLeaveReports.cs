/*
 * Loads the data behind the overtime, late-exit, leave, worked-days and attendance reports of the
 * report viewer page. Each loader fetches a DataSet from rptEmp, either with the stored Filters,
 * ReportName and ReportType when the query string has a ScheduleId, or with the page's individual
 * filter fields. It then resolves a report file path from a resource name. It also builds or
 * fetches the header tables and writes header, source table and file path into session entries
 * whose keys name the report. When no rows come back, blnCheckDataExits is set to false, the user
 * gets a no-record message that closes the window, and the method returns before its session
 * entries for header, source and file are written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Hosting;
using CrystalDecisions.Shared;
using System.Xml.Serialization;
using System.Xml.Schema;



public partial class Reports_ReportViewer : global::Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Late-exit report: fills dsEmp, checks for rows, then stores the level header, the general
    /// header, the source table and the report path under the LateExit session keys.
    /// </summary>
    public void LoadLateExitReport()
    {
       
        // A scheduled run ignores the individual filter fields and queries with the saved Filters,
        // ReportName and ReportType.
        if (Request.QueryString["ScheduleId"] != null)
        {
            this.dsEmp = this.rptEmp.SelectReportData(Filters,ReportName,ReportType);
        }
        else
        {
            // MinExceptkHours is replaced only when the query string carries MinExceptHours;
            // otherwise the value already in the field is passed on.
            if(Request.QueryString["MinExceptHours"]!=null)
            {
                this.MinExceptkHours=Convert.ToString(Request.QueryString["MinExceptHours"]); 
            
            }
            // Convert.ToInt32 of a null string gives 0, but a non-numeric Designation or
            // strEmpAutoId throws FormatException here.
            this.dsEmp = this.rptEmp.SelectLateExit(this.dtFrom, this.dtTo, this.empId, this.shft, this.employeeName, this.Level, this.EmployeeCategory, this.EmployeeType, Convert.ToString(Session["UserGroupName"]), this.GradeLevel, this.strSwipeCard, Convert.ToInt16(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender,this.MinExceptkHours, Convert.ToInt32(this.strEmpAutoId));


            

        }

        // The DataTableCollection indexer returns null for a missing name, so both a missing
        // "Table" and an empty one count as no data.
        if (((this.dsEmp.Tables["Table"] == null) || (this.dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            this.MessagewithClose(rm.GetString("Alert_Thereisnorecord",ci));
            return;
        }
        DataSet dtH = new DataSet();
        DataTable dtHr = new DataTable();
        // A level header is fetched only for a nonzero parent level; with 0, an empty DataTable is
        // stored, so the session key is still set on this path.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_LateExit"] = dtHr;
        }
        else
        {
            Session["Ses_rptHeader_LateExit"] = dtHr;
        }
      
        DataTable dt = GetReportHeader();
        dtHdr = dt;
        dtSource = dsEmp.Tables[0];

        // Getreportpath turns the resource-named report file into the path used below; other
        // loaders use Server.MapPath directly for some files.
        rptFileName = Getreportpath(rm.GetString("rptLateExit", ci));
                
        Session["Ses_dtHdr_LateExit"] = dtHdr;
        Session["Ses_dtSource_LateExit"] = dtSource;
        Session["Ses_rptFileName_LateExit"] = rptFileName;

    }
    /// <summary>
    /// Overtime report: the query and the report file both depend on SanctionType, and the results
    /// go under OverTimewithAmount session keys.
    /// </summary>
    public void LoadOverTimeReport()
    {
        if (Request.QueryString["ScheduleId"] != null)
        {
            this.dsEmp = this.rptEmp.SelectReportData(Filters,ReportName,ReportType);
        }
        else
        {
            // "OTCompOff" has its own query, which takes no sanction type; every other value goes
            // to SelectOverTime with SanctionType passed through.
            if (SanctionType == "OTCompOff")
            {
                this.dsEmp = this.rptEmp.SelectOverTimeCompOff(this.dtFrom, this.dtTo, this.empId, this.shft, this.employeeName, this.Level, this.EmployeeCategory, this.EmployeeType, Convert.ToString(Session["UserGroupName"]), this.GradeLevel, this.Status, this.strSwipeCard, Convert.ToInt16(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, Convert.ToInt32(strEmpAutoId));

            }
            else
            {
                this.dsEmp = this.rptEmp.SelectOverTime(this.dtFrom, this.dtTo, this.empId, this.shft, this.employeeName, this.Level, this.EmployeeCategory, this.EmployeeType, Convert.ToString(Session["UserGroupName"]), this.GradeLevel, this.Status, this.strSwipeCard, Convert.ToInt16(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, SanctionType, Convert.ToInt32(this.strEmpAutoId));

            }
            
        }
        if (((this.dsEmp.Tables["Table"] == null) || (this.dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            this.MessagewithClose(rm.GetString("Alert_Thereisnorecord",ci));
            return;
        }
        DataSet dtH = new DataSet();
        DataTable dtHr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_OverTime"] = dtHr;
        }
        else
        {
            Session["Ses_rptHeader_OverTime"] = dtHr;
        }
        
        DataTable dt = GetReportHeader();
        dtHdr = dt;
        dtSource = dsEmp.Tables[0];
        // Only "CompOff", "OverTime" and "OTCompOff" set rptFileName; any other sanction type
        // leaves the path it already held.
        if(SanctionType=="CompOff")
            rptFileName = Server.MapPath(rm.GetString("CompensationReport",ci));
        else if(SanctionType=="OverTime")
            rptFileName = Getreportpath(rm.GetString("overTimeReport",ci));
        else if (SanctionType == "OTCompOff")
            rptFileName = Server.MapPath(rm.GetString("OTCompensationReport", ci));
        // These header and source keys are the same ones LoadOverTimewithAmountReport writes, so
        // whichever runs last in the session holds them; the file-name key here differs from that
        // method's.
        Session["Ses_dtHdr_OverTimewithAmount"] = dtHdr;
        Session["Ses_dtSource_OverTimewithAmount"] = dtSource;
        Session["Ses_rptFileName_OverTimeAmount"] = rptFileName;

    }
    /// <summary>
    /// Worked-days report: builds its own header row with a fixed title, fetches rows, resolves a
    /// root organisation level to pick the level header, and stores four WorkedDaysNew session
    /// entries.
    /// </summary>
    public void LoadWorkedDaysDetails()
    {

        if (Request.QueryString["ReportType"] != null)
            Convert.ToInt32(Request.QueryString["ReportType"]);
        DataTable dtHeader = new DataTable();
        // The header comes from hdrTable.CreateHeader rather than GetReportHeader, with blank
        // company and address fields and row Link fixed at 1.
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow Row;
        Row = dtHeader.NewRow();
        Row["Link"] = 1;
        Row["Hdr1"] = "";
        Row["Hdr2"] = "";
        Row["Address1"] = "";
        Row["Address2"] = "";
        Row["ReportName"] = "Worked Days Report";
        // DateTime.Parse uses the current culture; the date is then shown as two-digit day,
        // abbreviated month name and four-digit year joined by hyphens, and an empty string leaves
        // the cell blank.
        if (dtFrom != "")
        {
            DateTime dztFrom = DateTime.Parse(dtFrom);
            Row["FromDate"] = dztFrom.ToString("dd-MMM-yyyy");
        }
        else
            Row["FromDate"] = "";
            

        if (dtTo != "")
        {
            DateTime dztTo = DateTime.Parse(dtTo);
            Row["ToDate"] = dztTo.ToString("dd-MMM-yyyy");
        }
        else
            Row["ToDate"] = "";
        
        dtHeader.Rows.Add(Row);


        // Session["UserGroupName"] is read with ToString here, so this query requires that session
        // entry to be present; GradeLevel is read from session rather than from the field.
        dsEmp = rptEmp.SelectWorkedDaysDetailsWithDeviations_Angler(empId, Level,  dtFrom, dtTo, employeeName, EmployeeCategory, EmployeeType, Session["UserGroupName"].ToString(), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt32(strEmpAutoId), Designation, Convert.ToInt16(ParentLevelid), Gender);
        
       
        // Only the first table is checked here, unlike the named "Table" check in the other
        // loaders.
        if (dsEmp.Tables[0].Rows.Count <= 0)
        {
            blnCheckDataExits = false;
            this.MessagewithClose(rm.GetString("Alert_Thereisnorecord",ci));
            return;
        }


        // With no parent level chosen, the root falls back to getMinLevel's minID; it stays 0 when
        // that query returns no row or a DBNull.
        int RootLevel = Convert.ToInt32(ParentLevelid);
        if (RootLevel == 0)
        {
            DataSet ds1 = new DataSet();
            ds1 = rptEmp.getMinLevel();
            if (ds1.Tables[0].Rows.Count > 0)
            {
                if (ds1.Tables[0].Rows[0]["minID"] != DBNull.Value)
                {
                    RootLevel = Convert.ToInt16(ds1.Tables[0].Rows[0]["minID"]);
                }
            }
        }
        int level1 = 0;

        // GetOrgParentLevels_FromID is called with the root before GetOrgParentLevels is read;
        // level1 takes the first row's levelID, or stays 0 when there are no rows.
        org_levelsEventData objOrgLevels = new org_levelsEventData();
        objOrgLevels.GetOrgParentLevels_FromID(RootLevel);
        DataSet dsLvlID = new DataSet();
        dsLvlID = objOrgLevels.GetOrgParentLevels();
        if (dsLvlID.Tables[0].Rows.Count > 0)
        {
            level1 = Convert.ToInt16(dsLvlID.Tables[0].Rows[0]["levelID"]);
        }


        // getHeader is called here even when level1 is 0, unlike the other loaders, which skip it
        // for level 0.
        DataTable dtHrder = new DataTable();
        dtHrder = rptEmp.getHeader(level1);
        rptHeader = dtHrder;

        dtHdr = dtHeader;
        // Copy gives a table detached from dsEmp, so later changes to the DataSet do not reach the
        // stored source.
        dtSource = dsEmp.Tables["Table"].Copy();
        rptFileName = Server.MapPath(rm.GetString("WorkedDaysReport",ci));

        dtHdr = dtHeader;

        Session["Ses_rptFileName_WorkedDaysNew"] = rptFileName;
        Session["Ses_dtHdr_WorkedDaysNew"] = dtHdr;
        Session["Ses_dtSource_WorkedDaysNew"] = dtSource;
        Session["Ses_rptHeader_WorkedDaysNew"] = rptHeader;
        
    }

    /// <summary>
    /// Overtime-with-amount report: builds a header row with dates from GetDateMonth, runs the
    /// details or summary query chosen by OverTimeReportType, and stores OverTimewithAmount session
    /// entries.
    /// </summary>
    public void LoadOverTimewithAmountReport()
    {
        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow Row;
        Row = dtHeader.NewRow();
        Row["Link"] = 1;
        Row["Hdr1"] = "";
        Row["Hdr2"] = "";
        Row["Address1"] = "";
        Row["Address2"] = "";
        Row["ReportName"] = "Over Time withAmount Report";

        // GetDateMonth's first row supplies the display from and to values in columns 0 and 1;
        // with no rows both header dates are blank.
        dtDate = this.rptEmp.GetDateMonth(this.dtFrom, this.dtTo);
        if (dtDate.Rows.Count > 0)
        {
            Row["FromDate"] = dtDate.Rows[0][0];
            Row["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            Row["ToDate"] = "";
            Row["FromDate"] = "";
        }

        dtHeader.Rows.Add(Row);
        // paylinesPerHour stays 0 and is passed as-is to the details query.
        decimal paylinesPerHour = 0;

        // "Details" runs the filtered query, while "Summary" calls a query that takes no filters;
        // any other value leaves dsOverTimewithAmount and rptFileName as they were.
        if (OverTimeReportType == "Details")
        {

            this.dsOverTimewithAmount = this.rptEmp.SelectOverTimewithAmountDetails(this.dtFrom, this.dtTo, this.empId, this.shft, this.employeeName, this.Level, this.EmployeeCategory, this.EmployeeType, Convert.ToString(Session["UserGroupName"]), this.GradeLevel, this.Status, this.strSwipeCard, Convert.ToInt16(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, paylinesPerHour, Convert.ToInt32(strEmpAutoId));
            rptFileName = Server.MapPath(rm.GetString("OverTimewithAmount_DetailsReport",ci));
        }
        else if (OverTimeReportType == "Summary")
        {
            this.dsOverTimewithAmount = this.rptEmp.SelectOverTimewithAmountSummary();
            rptFileName = Server.MapPath(rm.GetString("OverTime_withAmount_SummaryReport",ci));
        }
            

        // The empty check reads dsOverTimewithAmount, not dsEmp, since this report never fills
        // dsEmp.
        if (((this.dsOverTimewithAmount.Tables["Table"] == null) || (this.dsOverTimewithAmount.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            this.MessagewithClose(rm.GetString("Alert_Thereisnorecord",ci));
            return;
        }
        DataSet dtH = new DataSet();
        DataTable dtHr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_OverTimewithAmount"] = dtHr;
        }
        else
        {
            Session["Ses_rptHeader_OverTimewithAmount"] = dtHr;
        }
        
        // The header stored is the locally built row, not GetReportHeader's.
        dtHdr = dtHeader;
        dtSource = dsOverTimewithAmount.Tables[0];
        
        Session["Ses_dtHdr_OverTimewithAmount"] = dtHdr;
        Session["Ses_dtSource_OverTimewithAmount"] = dtSource;
        Session["Ses_rptFileName_OverTimewithAmount"] = rptFileName;

    }

    /// <summary>
    /// Leave report: picks a query and layout from the schedule's ReportType or from
    /// LeaveReportType, then stores the Leave session entries.
    /// </summary>
    public void LoadLeaveReport()
    {
        if (Request.QueryString["ScheduleId"] != null)
        {
            this.dsEmp = this.rptEmp.SelectReportData(Filters, ReportName, ReportType);

            // For a scheduled run, ReportType "0" selects the detail layout and any other value
            // the summary layout.
            if (ReportType=="0")
            {
                rptFileName = Server.MapPath(rm.GetString("leaveReport", ci));
            }
            else
            {
                rptFileName = Server.MapPath(rm.GetString("RptLeave_SummaryReport", ci));
            }
        }
        else
        {
            // Details passes Level and uses the leaveReport layout; Summary omits Level, adds
            // YrSettingID and uses the product summary layout. Another LeaveReportType value
            // leaves dsEmp and rptFileName unchanged.
            if (LeaveReportType == "Details")
            {
                this.dsEmp = this.rptEmp.SelectLeave(this.dtFrom, this.dtTo, this.empId, this.shft, this.employeeName, this.Level, this.LeaveType, this.Status, this.EmployeeCategory, this.EmployeeType, Convert.ToString(Session["UserGroupName"]), this.GradeLevel, this.strSwipeCard, Convert.ToInt16(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, Convert.ToInt32(this.strEmpAutoId));
                rptFileName = Server.MapPath(rm.GetString("leaveReport", ci));
            }
            else if (LeaveReportType == "Summary")
            {
                this.dsEmp = this.rptEmp.SelectLeaveSummary(this.dtFrom, this.dtTo, this.empId, this.shft, this.employeeName,  this.LeaveType, this.Status, this.EmployeeCategory, this.EmployeeType, Convert.ToString(Session["UserGroupName"]), this.GradeLevel, this.strSwipeCard, Convert.ToInt16(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, Convert.ToInt32(this.strEmpAutoId), this.YrSettingID);
                rptFileName = Server.MapPath(rm.GetString("RptLeave_SummaryReport_Product", ci));
            }
        }
        if (((this.dsEmp.Tables["Table"] == null) || (this.dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            this.MessagewithClose(rm.GetString("Alert_Thereisnorecord",ci));
            return;
        }
        DataSet dtH = new DataSet();
        DataTable dtHr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Leave"] = dtHr;
        }
        else
        {
            Session["Ses_rptHeader_Leave"] = dtHr;
        }
       
        DataTable dt = GetReportHeader();

        dtHdr = dt;
        dtSource = dsEmp.Tables[0];
        // These Leave keys are shared with LoadLeaveReport_Angler, so the two overwrite each
        // other's header, source and file entries.
        Session["Ses_dtHdr_Leave"] = dtHdr;
        Session["Ses_dtSource_Leave"] = dtSource;
        Session["Ses_rptFileName_Leave"] = rptFileName;
    }

    /// <summary>
    /// Variant leave report with a locally built header, an unplanned-leave option, and a
    /// month-name table stored in session beside the usual Leave entries.
    /// </summary>
    public void LoadLeaveReport_Angler()
    {
        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow Row;
        Row = dtHeader.NewRow();
        Row["Link"] = 1;
        Row["Hdr1"] = "";
        Row["Hdr2"] = "";
        Row["Address1"] = "";
        Row["Address2"] = "";
        Row["ReportName"] = " Unplanned (WI And WOI) Leave Report";
        if (dtFrom != "")
        {
            DateTime dztFrom = DateTime.Parse(dtFrom);
            // Dates are formatted with the pattern held in Session["MDateFormat"], so that entry
            // must exist whenever a date is given.
            Row["FromDate"] = dztFrom.ToString(Session["MDateFormat"].ToString());
        }
        else
            Row["FromDate"] = "";


        if (dtTo != "")
        {
            DateTime dztTo = DateTime.Parse(dtTo);
            Row["ToDate"] = dztTo.ToString(Session["MDateFormat"].ToString());
        }
        else
            Row["ToDate"] = "";  

        dtHeader.Rows.Add(Row);
        if (LeaveReportType == "Details")
        {
            // chkunplan is passed to the query and also picks the layout: 0 uses
            // leaveReport_Angler, any other value UnPlanedLeaveReport.
            this.dsEmp = this.rptEmp.SelectLeave_Angler(this.dtFrom, this.dtTo, this.empId, this.shft, this.employeeName, this.Level, this.LeaveType, this.Status, this.EmployeeCategory, this.EmployeeType, Session["UserGroupName"].ToString(), this.GradeLevel, this.strSwipeCard,Convert.ToInt64(strEmpAutoId), chkunplan,Convert.ToInt16(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender);
            rptFileName = Server.MapPath(chkunplan == 0 ? rm.GetString("leaveReport_Angler", ci) : rm.GetString("UnPlanedLeaveReport", ci));
        }
        else if (LeaveReportType == "Summary")
        {
            // Same summary query as LoadLeaveReport, but rendered with RptLeave_SummaryReport
            // instead of the product layout.
            this.dsEmp = this.rptEmp.SelectLeaveSummary(this.dtFrom, this.dtTo, this.empId, this.shft, this.employeeName,  this.LeaveType, this.Status, this.EmployeeCategory, this.EmployeeType, Convert.ToString(Session["UserGroupName"]), this.GradeLevel, this.strSwipeCard, Convert.ToInt16(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, Convert.ToInt32(this.strEmpAutoId), this.YrSettingID);
            rptFileName = Server.MapPath(rm.GetString("RptLeave_SummaryReport", ci));
        }
        if (((this.dsEmp.Tables["Table"] == null) || (this.dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;
            this.MessagewithClose(rm.GetString("Alert_Thereisnorecord",ci));
            return;
        }
        DataSet dtH = new DataSet();
        DataTable dtHr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Leave"] = dtHr;
        }
        else
        {
            Session["Ses_rptHeader_Leave"] = dtHr;
        }


        // The month-name table comes from the second result set ("Table1") for details, but from
        // the main "Table" for summary; Session.Add replaces an existing entry with the same name.
        if (LeaveReportType == "Details")
        {
            dtMonthName = dsEmp.Tables["Table1"].Copy();
            Session.Add("Session_dtMonthName", dtMonthName);
        }
        else if (LeaveReportType == "Summary")
        {
            dtMonthName = dsEmp.Tables["Table"].Copy();
            Session.Add("Session_dtMonthName", dtMonthName);
        }


        dtHdr = dtHeader;
        dtSource = dsEmp.Tables[0];
        Session["Ses_dtHdr_Leave"] = dtHdr;
        Session["Ses_dtSource_Leave"] = dtSource;
        Session["Ses_rptFileName_Leave"] = rptFileName;
    }

   

    /// <summary>
    /// Detailed attendance summary: builds a header with GetDateMonth dates, fetches rows for a
    /// scheduled or filtered run, and stores the DetailedAttendanceSummary session entries.
    /// </summary>
    public void LoadDetailedAttendanceSummaryReport()
    {
        DataTable dtHeader = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow Row;
        Row = dtHeader.NewRow();
        Row["Link"] = 1;
        Row["Hdr1"] = "";
        Row["Hdr2"] = "";
        Row["Address1"] = "";
        Row["Address2"] = "";
        Row["ReportName"] = "Detailed Attendance Summary Report";

        dtDate = this.rptEmp.GetDateMonth(this.dtFrom, this.dtTo);
        if (dtDate.Rows.Count > 0)
        {
            Row["FromDate"] = dtDate.Rows[0][0];
            Row["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            Row["ToDate"] = "";
            Row["FromDate"] = "";
        }
        dtHeader.Rows.Add(Row);
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            // Here EmployeeCategory and EmployeeType are converted to Int16 before the call, so
            // non-numeric values throw FormatException.
            dsEmp = rptEmp.SelectDetailAttendSummary(dtFrom, dtTo, empId, employeeName, Level, Convert.ToString(Session["UserGroupName"]), GradeLevel, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt16(EmployeeCategory), Convert.ToInt16(EmployeeType), Convert.ToInt32(strEmpAutoId));
        }

        // On no data, this loader registers an inline alert-and-close script itself instead of
        // calling MessagewithClose.
        if (((this.dsEmp.Tables["Table"] == null) || (this.dsEmp.Tables["Table"].Rows.Count == 0)))
        {
            blnCheckDataExits = false;

            string cstext1 = "<script language='javascript'>";
            cstext1 = cstext1 + "alert('" + rm.GetString("Alert_Thereisnorecord",ci) + "');window.close();";
            cstext1 += "</script>";

            Page.RegisterStartupScript("Display Message", cstext1);
            return;
        }

        DataSet dtH = new DataSet();
        DataTable dtHr = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_DetailedAttendanceSummary"] = dtHr;
        }
        else
        {
            Session["Ses_rptHeader_DetailedAttendanceSummary"] = dtHr;
        }
        

        rptFileName =  Server.MapPath(rm.GetString("rptDetailedAttendanceSummary",ci));
        

        // The header and first table go straight into session; the dtHdr and dtSource fields are
        // not updated by this method.
        Session["Ses_dtHdr_DetailedAttendanceSummary"] = dtHeader;
        Session["Ses_dtSource_DetailedAttendanceSummary"] = dsEmp.Tables[0];
        Session["Ses_rptFileName_DetailedAttendanceSummary"] = rptFileName;
    }

    /// <summary>
    /// Detailed attendance report: picks a query and layout, drops some columns, pads and renames
    /// the rest, and builds a one-row table of header labels that keeps the original column names
    /// for the report.
    /// </summary>
    public void LoadDetailedAttendanceReport()
    {
        // tstRpt stays 0 for a scheduled run, so its columns are padded and renamed by the same
        // rules as the licensed-check 0 path.
        int tstRpt = 0;
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters,ReportName,ReportType);
            rptFileName = Getreportpath(rm.GetString("detailedAttendanceReport",ci));
        }
        else
        {
            // A result of 0 selects the current query with layouts chosen by Normal; any other
            // value selects the _Old query and the Angler layout.
            tstRpt = objCommon.CheckPageExistsInLicense(185);
            if (tstRpt == 0)
            {
                dsEmp = rptEmp.SelectDetailAttend(dtFrom, dtTo, empId, employeeName, Level, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt16(EmployeeCategory), Convert.ToInt16(EmployeeType), Convert.ToInt32(strEmpAutoId));

                // Only the strings "True" and "False" set the layout; any other Normal value
                // leaves rptFileName as it was.
                switch (Normal )
                {
                    case "True":
                        rptFileName = Getreportpath(rm.GetString("detailedAttendanceReport",ci));
                        break;
                    case "False":
                        rptFileName = Getreportpath(rm.GetString("rptDetailedAttendanceGraph",ci));
                        break;
                }
               
                // Removing these columns when present changes the column count and the positions
                // that the padding and renaming below rely on.
                if (dsEmp.Tables[0].Columns.Contains("EmployeeCategory"))
                {
                    dsEmp.Tables[0].Columns.Remove("EmployeeCategory");
                }
                if (dsEmp.Tables[0].Columns.Contains("EmpCategory"))
                {
                    dsEmp.Tables[0].Columns.Remove("EmpCategory");
                }
                if (dsEmp.Tables[0].Columns.Contains("EmployeeType"))
                {
                    dsEmp.Tables[0].Columns.Remove("EmployeeType");
                }
                if (dsEmp.Tables[0].Columns.Contains("SwipeCardNo"))
                {
                    dsEmp.Tables[0].Columns.Remove("SwipeCardNo");
                }
                if (dsEmp.Tables[0].Columns.Contains("Gender"))
                {
                    dsEmp.Tables[0].Columns.Remove("Gender");
                }
                if (dsEmp.Tables[0].Columns.Contains("WD Spec.OT2"))
                {
                    dsEmp.Tables[0].Columns.Remove("WD Spec.OT2");
                }
                if (dsEmp.Tables[0].Columns.Contains("WO Spec.OT2"))
                {
                    dsEmp.Tables[0].Columns.Remove("WO Spec.OT2");
                }
                if (dsEmp.Tables[0].Columns.Contains("H Spec.OT2"))
                {
                    dsEmp.Tables[0].Columns.Remove("H Spec.OT2");
                }
            }
            else
            {
                dsEmp = rptEmp.SelectDetailAttend_Old(dtFrom, dtTo, empId, employeeName, Level, Session["UserGroupName"].ToString(), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt64(strEmpAutoId), Convert.ToInt32(Designation), Gender, Convert.ToInt16(ParentLevelid), 0);
                rptFileName = Server.MapPath(rm.GetString("detailedAttendanceReport_Angler",ci));
            }
        }

        if (((this.dsEmp.Tables["Table"] == null) || (this.dsEmp.Tables["Table"].Rows.Count == 0)))
            {
            blnCheckDataExits = false;
            this.MessagewithClose(rm.GetString("Alert_Thereisnorecord",ci));
            return;
        }

        int iCountField = 1;
        int checks = 0;

        DataTable dtHeaderLabels = new DataTable();
        dtHeaderLabels.TableName = "HeaderLabels";
        // Padding, header labels and renaming happen only when the result has more than 11
        // columns; otherwise rptHeaderLabels ends up an empty table with no columns.
        if (dsEmp.Tables[0].Columns.Count > 11)
        {
            if (tstRpt == 0)
            {
                // Pads with Int32 columns named iField0, iField1 and so on, up to 31 columns: 25
                // columns get 6 added. With 31 to 35 columns the difference is zero or negative
                // and the loop adds nothing.
                if (dsEmp.Tables[0].Columns.Count < 36)
                {
                    int addition = 31 - dsEmp.Tables[0].Columns.Count;

                    for (int ichk = 0; ichk < addition; ichk++)
                    {
                        dsEmp.Tables[0].Columns.Add(new DataColumn("iField" + checks, System.Type.GetType("System.Int32")));
                        checks++;
                    }
                }
            }
            else
            {
                // In the other path, String columns pad the table up to 16: 12 columns get iField0
                // to iField3. At 16 nothing is added.
                if (dsEmp.Tables[0].Columns.Count < 17)
                {
                    int addition = 16 - dsEmp.Tables[0].Columns.Count;

                    for (int ichk = 0; ichk < addition; ichk++)
                    {
                        dsEmp.Tables[0].Columns.Add(new DataColumn("iField" + checks, System.Type.GetType("System.String")));
                        checks++;
                    }
                }
            }

            // Adds one String column Header1..HeaderN per data column and fills it with that
            // column's name; "Others" is shown with its localized resource text instead.
            DataRow dr = dtHeaderLabels.NewRow();
            int iCountHeader = 1;
            for (int i = 0; i < dsEmp.Tables[0].Columns.Count; i++)
            {
                dtHeaderLabels.Columns.Add(new DataColumn("Header" + iCountHeader, System.Type.GetType("System.String")));
                if (dsEmp.Tables[0].Columns[i].ColumnName != "Others")
                {
                    dr[i] = dsEmp.Tables[0].Columns[i].ColumnName;
                }
                else if (dsEmp.Tables[0].Columns[i].ColumnName == "Others")
                {
                    dr[i] = rm.GetString("Employee_Others",ci);
                }
                iCountHeader++;
            }

            int chkIsOther = 0;

            // The filled row is inserted as the first and only row of the labels table.
            dtHeaderLabels.Rows.InsertAt(dr, 0);

            // Labels were taken before this renaming, so label i still holds the real name of data
            // column i. From column 36 (or 21 in the other path), every column except "Others"
            // becomes Field1, Field2 and so on in order: with non-Others at 36 and 37 and Others
            // at 38, they become Field1, Field2, Others.
            if (tstRpt == 0)
            {
                for (int i = 36; i < dsEmp.Tables[0].Columns.Count; i++)
                {
                    if (dsEmp.Tables[0].Columns[i].ColumnName != "Others")
                    {
                        dsEmp.Tables[0].Columns[i].ColumnName = "Field" + iCountField;
                        iCountField++;
                    }
                    else
                    {
                        chkIsOther = 1;
                    }
                }
            }
            else
            {
                for (int i = 21; i < dsEmp.Tables[0].Columns.Count; i++)
                {
                    if (dsEmp.Tables[0].Columns[i].ColumnName != "Others")
                    {
                        dsEmp.Tables[0].Columns[i].ColumnName = "Field" + iCountField;
                        iCountField++;
                    }
                    else
                    {
                        chkIsOther = 1;
                    }
                }
            }


        }

        rptHeaderLabels = dtHeaderLabels;

        DataSet dtH = new DataSet();
        DataTable dtHr = new DataTable();
        // As elsewhere, an empty table is stored as the level header when no parent level is
        // chosen.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHr = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_DetailedAttendance"] = dtHr;
        }
        else
        {
            Session["Ses_rptHeader_DetailedAttendance"] = dtHr;
        }
        

        DataTable dtHeader = GetReportHeader();

        dtHdr = dtHeader;
        dtSource = dsEmp.Tables[0];

        if (rptFileName.IndexOf("detailedAttendance.rpt") > 0)
        {
            rptHeaderLabels = dtHeaderLabels;
        }
        if (rptFileName.IndexOf("detailedAttendance_AR.rpt") > 0)
        {
            rptHeaderLabels = dtHeaderLabels;
        }


        // The header labels are stored with the other three entries under the DetailedAttendance
        // keys.
        Session["Ses_dtHdr_DetailedAttendance"] = dtHdr;
        Session["Ses_dtSource_DetailedAttendance"] = dtSource;
        Session["Ses_rptFileName_DetailedAttendance"] = rptFileName;
        Session["Ses_rptHeaderLabels_DetailedAttendance"] = rptHeaderLabels;
    }
}
