/*
 * Builds the data behind several attendance reports on the report viewer page and streams a loaded
 * report out as a file. Each Load method gets its rows through rptEmp. When the query string has a
 * ScheduleId, it uses the saved Filters, ReportName and ReportType; otherwise it uses the page's
 * filter fields. Most of the Load methods stop with a "no record" close-message and clear
 * blnCheckDataExits when the first table is empty. After that, each method sets the shared fields
 * dtHdr, dtSource and rptFileName and copies the header, rows and .rpt path into Session under
 * keys with a report-specific suffix. The org-level header from getHeader is fetched only for a
 * nonzero ParentLevelid; otherwise an empty table goes under the same key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Xml.XPath;
using System.Xml.Xsl;

public partial class Reports_ReportViewer : Base.BasePage
{
    /// <summary>
    /// Shiftwise report generation. on date basis shiftId wise all employee details.
    /// </summary>
    private void LoadShiftwiseReport(int shiftId, string shiftDate, int level)
    {
        // The rows come from rptEmp for the given shift and date. Only the first table of the
        // result is used as the report source below, and this method does not check it for rows.
        DataSet dsEmp = new DataSet();
        dsEmp = rptEmp.SelectEmployeeShiftwiseReport(shiftId, shiftDate, Level);
        DataSet dsEmpTemp = new DataSet();

        DataTable dtHeader = new DataTable();
        // The org-level header is fetched only when a parent level is set. Otherwise an empty
        // DataTable is stored under the same key, so after this call the key always holds a table.
        if (Convert.ToInt16(this.ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(this.ParentLevelid));
            Session["Ses_rptHeader_Shiftwise"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_Shiftwise"] = dtHeader;
        }

        // The page header from GetReportHeader is kept apart from the org-level header stored
        // above, and each is placed under its own session key.
        DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
        dtSource = dsEmp.Tables[0];
        // The path goes through Getreportpath, so the package-specific folder prefix applies to
        // this report.
        rptFileName = Getreportpath(rm.GetString("rptShiftWiseAttendance", ci));


        // All three Shiftwise keys hold the same objects just assigned to the dtHdr, dtSource and
        // rptFileName fields.
        Session["Ses_dtHdr_Shiftwise"] = dtHdr;
        Session["Ses_dtSource_Shiftwise"] = dtSource;
        Session["ses_rptFileName_Shiftwise"] = rptFileName;
    }

    private void LoadGenerateContractor()
    {
        // A ScheduleId in the query string marks a scheduled run. In that case the data comes from
        // the saved filter set instead of the individual filter fields passed in the else branch.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.GetContractorAttendanceReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(this.ParentLevelid), Convert.ToInt32(this.Designation), this.Gender, shft, Convert.ToInt32(this.strEmpAutoId));

        }
        // The check for a missing "Table" comes first, so an empty data set is handled without
        // touching Rows. On no rows, nothing below runs and none of the
        // GeneralContractorAttendance session keys are written by this call.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false; //no data
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }


        DataSet dsEmpTemp = new DataSet();
        DataTable dtHeader = new DataTable();
        if (Convert.ToInt16(this.ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(this.ParentLevelid));
            Session["Ses_rptHeader_GeneralContractorAttendance"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_GeneralContractorAttendance"] = dtHeader;
        }

        // This report uses the contractor header builder rather than GetReportHeader.
        DataTable dtHdrTemp = GetReportHeaderContactor();
        dtHdr = dtHdrTemp;
        dtSource = dsEmp.Tables[0];
        // Server.MapPath is called directly here, so unlike the shiftwise report the
        // package-specific folder prefix is not applied.
        rptFileName = Server.MapPath(rm.GetString("rptGeneralContractorAttendance", ci));

        Session["Ses_dtHdr_GeneralContractorAttendance"] = dtHdr;
        Session["Ses_dtSource_GeneralContractorAttendance"] = dtSource;
        Session["Ses_rptFileName_GeneralContractorAttendance"] = rptFileName;
        // A second result table, when present, is stored under its own key, which has no "General"
        // in its name. With only one table, that key keeps whatever value it had before.
        if (dsEmp.Tables.Count > 1)
        {
            Session["Ses_dtSource1_ContractorAttendance"] = dsEmp.Tables[1];
        }


    }

    public void ExportMethod(string Reportname, string Filetype)
    {
        try
        {

            // Only "Excel", "Word" and "PDF" are mapped. Any other Filetype leaves eType at the
            // enum's default value, which is then passed to the export unchanged.
            ExportFormatType eType = new ExportFormatType();
            switch (Filetype)
            {
                case "Excel":
                    eType = ExportFormatType.Excel;
                    break;
                case "Word":
                    eType = ExportFormatType.WordForWindows;
                    break;
                case "PDF":
                    eType = ExportFormatType.PortableDocFormat;
                    break;
            }
            // Passing true sends the file as an attachment named Reportname. rptDoc must already
            // hold a loaded report before this method is called.
            rptDoc.ExportToHttpResponse(eType, Response, true, Reportname);
            Response.End();
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
    }


    /// <summary>
    /// weekly work hours report
    /// </summary>
    public void LoadWeeklyWorkHours_Angler()
    {
        #region "Weekly Work Hours"

        // In a URL query a '+' decodes to a space, so spaces are turned back into plus signs. When
        // the parameter is missing, the detailed weekly report is used.
        string reportType = Request.QueryString["ReportType"] == null ? "WeeklyWorkHours_Angler" : Request.QueryString["ReportType"].Replace(" ", "+");

        System.Data.DataTable dtHeader = new System.Data.DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        // Only the exact default value gives the "Detailed" title, and any other value gives
        // "Summary". The .rpt file chosen further down looks only for "SummaryReport".
        dr["ReportName"] = reportType == "WeeklyWorkHours_Angler" ? "Cumulative Weekly Work Hours Detailed" : "Cumulative Weekly Work Hours Summary";
        // The date is read with DateTime.Parse under the current culture and written back out with
        // the session's MDateFormat pattern. An empty string leaves the header date blank, and a
        // non-date string throws here.
        if (dtFrom != "")
        {

            DateTime date = DateTime.Parse(dtFrom);
            dr["FromDate"] = date.ToString(Session["MDateFormat"].ToString());
        }
        else
        {
            dr["FromDate"] = "";

        }
        if (dtTo != "")
        {
            DateTime date = DateTime.Parse(dtTo);
            dr["ToDate"] = date.ToString(Session["MDateFormat"].ToString());
        }
        else
        {
            dr["ToDate"] = "";

        }
        dtHeader.Rows.Add(dr);



        empName = Convert.ToString(Request.QueryString["EmpName"]);


        // This call passes the GradeLevel held in Session, where the other reports in this file
        // pass the GradeLevel field.
        dsEmp = rptEmp.SelectWeeklyWorkHours_Angler(empId, Level, dtFrom, dtTo, empName, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt32(strEmpAutoId), Convert.ToInt16(ParentLevelid), shft);
        // An empty or missing "Table" ends the method before any Cumulative session key is
        // written.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false; //no data
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }

        DataSet dsEmpTemp = new DataSet();
        DataTable dtHeader1 = new DataTable();
        // Both branches store the same new empty table, so this report's org-level header is
        // always empty.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            Session["Ses_rptHeader_Cumulative"] = dtHeader1;
        }
        else
        {
            Session["Ses_rptHeader_Cumulative"] = dtHeader1;
        }

        // "Table1" supplies the main rows and "Table" the details. It must exist whenever "Table"
        // has rows. Copy detaches both tables from dsEmp.
        System.Data.DataTable dtTemp = dsEmp.Tables["Table1"].Copy();

        dtHdr = dtHeader;
        dtSource = dtTemp;
        dtSourceDetails = dsEmp.Tables["Table"].Copy();
        // "SummaryReport" selects the summary layout, and every other value, including the
        // default, selects the detailed layout.
        rptFileName = Server.MapPath(rm.GetString(reportType == "SummaryReport" ? "WeeklyWorkHoursSummary_Angler" : "WeeklyWorkHours_Angler", ci));
        Session["Ses_dtHdr_Cumulative"] = dtHdr;
        Session["Ses_dtSource_Cumulative"] = dtSource;
        Session["Ses_rptFileName_Cumulative"] = rptFileName;
        // The key name says FileName, but it holds the details DataTable, not a path.
        Session["Ses_rptFileName_CumulativeDetails"] = dtSourceDetails;

        #endregion
    }


    /// <summary>
    /// Builds the Form 25 in/out report. The header's Address2 column holds the number 0 here,
    /// where the _0 variant puts the working-day count.
    /// </summary>
    public void LoadEmployeeInOutReportNew()
    {
        string empCat = string.Empty;
        string empType = string.Empty;
        string fdt = string.Empty;
        string tdt = string.Empty;
        string empIds = "";
        System.Data.DataTable dtHeader = new System.Data.DataTable();
        System.Data.DataTable dtNew = new System.Data.DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = 0;
        dr["ReportName"] = "Form 25 Report";

        if (Request.QueryString["EmpName"] != null)
        {
            Convert.ToString(Request.QueryString["EmpName"]);
        }
        if (Request.QueryString["empid"] != null)
        {
            empIds = Convert.ToString(Request.QueryString["empid"]);
        }
        // "-Select-" and an empty value both mean no category filter. A missing parameter leaves
        // empCat empty as well.
        if (Request.QueryString["EmpCategory"] != null)
        {
            if (Convert.ToString(Request.QueryString["EmpCategory"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
            {
                empCat = Convert.ToString(Request.QueryString["EmpCategory"]);
            }
            else
            {
                empCat = string.Empty;
            }
        }
        if (Request.QueryString["EmpType"] != null)
        {
            if (Convert.ToString(Request.QueryString["EmpType"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpType"]) != "")
            {
                empType = Convert.ToString(Request.QueryString["EmpType"]);
            }
            else
            {
                empType = string.Empty;
            }
        }
        else
        {
            empType = string.Empty;
        }

        // Dates in the query string take priority over the page's dtFrom and dtTo fields, and the
        // fields are used only when the parameter is absent.
        if (Request.QueryString["dtFrom"] != null)
        {
            fdt = Convert.ToString(Request.QueryString["dtFrom"]);
        }
        else { fdt = Convert.ToString(dtFrom); }

        if (Request.QueryString["dtTo"] != null)
        {
            tdt = Convert.ToString(Request.QueryString["dtTo"]);
        }
        else { tdt = Convert.ToString(dtTo); }


        // GetDateMonth returns a row whose first two columns become the header's from and to
        // values. With no row, both are left blank.
        dtDate = rptEmp.GetDateMonth(fdt, tdt);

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

        dtHeader.Rows.Add(dr);
        DataSet dsEmpTemp = new DataSet();
        DataTable dtHeader1 = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            // The org-level header goes to the shared "reportHeader" key now, and later to the
            // EmployeeInOut key through dtNew.
            dtHeader1 = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["reportHeader"] = dtHeader1;
        }
        else
        {
            Session["reportHeader"] = dtHeader1;
        }


        dtNew = dtHeader1;
        DataSet ds = new DataSet();
        DataTable dt = new DataTable();
        DataTable dt1 = new DataTable();
        DataSet dsNew = new DataSet();

        // For a scheduled run, rptFileName is set only when strReportType is "Summary" or
        // "Details". Any other value leaves the field with its earlier contents.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsNew = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            if (strReportType == "Summary")
            {
                rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOutSummary", ci));
            }
            else if (strReportType == "Details")
            {
                rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOut", ci));
            }
        }
        else if (strReportType == "Summary")
        {
            // A muster-roll data set already in Session is used instead of a fresh query. The same
            // cached set serves both Summary and Details.
            if (Session["Ses_MusterRollData"] != null)
            {
                dsNew = (DataSet)Session["Ses_MusterRollData"];
            }
            else
            {
                dsNew = rptEmp.SelectInOutEmployeeSummary(empIds, employeeName, Level, empCat, empType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt16(ParentLevelid), fdt, tdt, Convert.ToInt32(Designation), Gender, Convert.ToInt32(this.strEmpAutoId));
            }

            rptFileName = Getreportpath(rm.GetString("rptEmployeeInOutSummary", ci));

        }
        else if (strReportType == "Details")
        {
            if (Session["Ses_MusterRollData"] != null)
            {
                dsNew = (DataSet)Session["Ses_MusterRollData"];
            }
            else
            {
                dsNew = rptEmp.SelectInOutEmployeeNew(empIds, employeeName, Level, empCat, empType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt16(ParentLevelid), fdt, tdt, Convert.ToInt32(Designation), Gender, Convert.ToInt32(this.strEmpAutoId));
            }

            rptFileName = Getreportpath(rm.GetString("rptEmployeeInOut", ci));

        }

        // Only the first table's row count is checked. When it has rows, the second table must
        // also exist for the next lines.
        if (dsNew.Tables[0].Rows.Count == 0)
        {
            blnCheckDataExits = false; //no data
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        dt = dsNew.Tables[0];
        dt1 = dsNew.Tables[1];
        // Both result tables are also stored under SessTable2 and sessTable3, whose names differ
        // only in case.
        Session["SessTable2"] = dt;
        Session["sessTable3"] = dt1;

        Session["Ses_rptFileName_EmployeeInOut"] = rptFileName;
        Session["Ses_dtHdr_EmployeeInOut"] = dtHeader;

        // Only dtSource is assigned as a field here. The header and file path reach the viewer
        // only through Session.
        dtSource = dt;
        Session["Ses_dtSource_EmployeeInOut"] = dtSource;
        Session["Ses_rptHeader_EmployeeInOut"] = dtNew;

    }


    /// <summary>
    /// A variant of the Form 25 report that puts the month's working-day count into the header's
    /// Address2 column. It always requires dtFrom and dtTo in the query string.
    /// </summary>
    public void LoadEmployeeInOutReportNew_0()
    {
        string empCat = string.Empty;
        string empType = string.Empty;
        Int32 intNoOfWorkingDays = 0;
        DataSet dsTotalWorkingDays = new DataSet();

        dsTotalWorkingDays = rptEmp.SelectTotalWorkingDays(Convert.ToString(Request.QueryString["dtMonth"]), Convert.ToString(Request.QueryString["dtYear"]));
        // A null set, no tables, no rows or a DBNull count all leave intNoOfWorkingDays at 0.
        if (dsTotalWorkingDays != null && dsTotalWorkingDays.Tables.Count > 0 && dsTotalWorkingDays.Tables[0].Rows.Count > 0 && dsTotalWorkingDays.Tables[0].Rows[0]["TotalWokingDays"] != DBNull.Value)
        {
            intNoOfWorkingDays = Convert.ToInt32(dsTotalWorkingDays.Tables[0].Rows[0]["TotalWokingDays"]);
        }
        DataTable dtHeader = new DataTable();
        DataTable dt1 = new DataTable();
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow dr = dtHeader.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = intNoOfWorkingDays;
        dr["ReportName"] = "Form 25 Report";
        string fdt = string.Empty;
        string tdt = string.Empty;
        fdt = Convert.ToString(Request.QueryString["dtFrom"]);
        tdt = Convert.ToString(Request.QueryString["dtTo"]);

        // Both parses throw when the query value is missing or not a date, so the method fails
        // before any report data is fetched.
        DateTime frdate = DateTime.Parse(fdt);
        DateTime todate = DateTime.Parse(tdt);


        dtDate = rptEmp.GetDateMonth(fdt, tdt);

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

        dtHeader.Rows.Add(dr);

        string empIds = "";
        string empNames = Convert.ToString(Request.QueryString["EmpName"]);
        empIds = Convert.ToString(Request.QueryString["empid"]);
        // "-Select-" and an empty value are treated as no filter. A missing parameter gives a null
        // string from Convert.ToString, which fails both comparisons and so also becomes empty.
        if (Convert.ToString(Request.QueryString["EmpCategory"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
        {
            empCat = Convert.ToString(Request.QueryString["EmpCategory"]);
        }
        else
        {
            empCat = string.Empty;
        }
        if (Convert.ToString(Request.QueryString["EmpType"]) != "-Select-" && Convert.ToString(Request.QueryString["EmpType"]) != "")
        {
            empType = Convert.ToString(Request.QueryString["EmpType"]);
        }
        else
        {
            empType = string.Empty;
        }



        DataSet dsNew = new DataSet();
        // Single quotes are doubled, as in an SQL string literal. This escaped name, not empNames,
        // is what the queries below receive.
        string empNam = Convert.ToString(Request.QueryString["EmpName"] ?? "").Replace("'", "''");
        string month = Convert.ToString(Request.QueryString["dtMonth"]);
        string year = Convert.ToString(Request.QueryString["dtYear"]);


        DataSet dsEmpTemp = new DataSet();
        DataTable dtHeaderNew = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeaderNew = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["reportHeader"] = dtHeaderNew;
        }
        else
        {
            Session["reportHeader"] = dtHeaderNew;
        }
        dt1 = dtHeaderNew;

        //This table is used to store temporary data from dsrepdata.
        Session["parentLevelId"] = null;
        // temp starts with a fixed schema: name columns, totals and Day1 to Day31, which covers
        // the longest month. If the query returns no rows, this empty table reaches the no-data
        // check.
        DataTable temp = new DataTable();
        DataColumn col;
        col = new DataColumn();
        col.ColumnName = "Name";
        temp.Columns.Add(col);

        col = new DataColumn();
        col.ColumnName = "FatherName";
        temp.Columns.Add(col);

        col = new DataColumn();
        col.ColumnName = "Designation";
        temp.Columns.Add(col);

        col = new DataColumn();
        col.ColumnName = "Employee_Code_Id";
        temp.Columns.Add(col);

        col = new DataColumn();
        col.ColumnName = "Present";
        temp.Columns.Add(col);

        col = new DataColumn();
        col.ColumnName = "Absent";
        temp.Columns.Add(col);

        col = new DataColumn();
        col.ColumnName = "Leave";
        temp.Columns.Add(col);

        col = new DataColumn();
        col.ColumnName = "Holiday";
        temp.Columns.Add(col);

        col = new DataColumn();
        col.ColumnName = "TotalOT";
        temp.Columns.Add(col);

        for (int i = 1; i <= 31; i++)
        {
            col = new DataColumn();
            col.ColumnName = "Day" + i;
            temp.Columns.Add(col);
        }

        DataSet dsrepdata = new DataSet();
        if (strReportType == "Summary")
        {
            // The employee id here comes from Session["EmpAutoID"], not strEmpAutoId, and the file
            // path skips Getreportpath.
            dsrepdata = rptEmp.SelectInOutEmployeeSummary(empIds, empNam, Level, empCat, empType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt16(ParentLevelid), fdt, tdt, Convert.ToInt32(Designation), Gender, Convert.ToInt32(Session["EmpAutoID"]));
            rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOutSummary", ci));
        }
        else if (strReportType == "Details")
        {
            dsrepdata = rptEmp.SelectInOutEmployeeNew(empIds, empNam, Level, empCat, empType, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt16(ParentLevelid), fdt, tdt, Convert.ToInt32(Designation), Gender, Convert.ToInt32(Session["EmpAutoID"]));
            rptFileName = Server.MapPath(rm.GetString("rptEmployeeInOut", ci));
        }

        // When the query has rows, temp ends up referring to the query's own first table, so that
        // table's columns replace the fixed schema.
        if (dsrepdata.Tables[0].Rows.Count > 0)
        {
            foreach (DataRow rowEmployeeInOut in dsrepdata.Tables[0].Rows)
            {
                temp = dsrepdata.Tables[0];
            }
        }



        // No rows, or a strReportType other than Summary or Details, leaves temp empty and ends
        // the method with the no-data message.
        if (temp.Rows.Count == 0)
        {
            blnCheckDataExits = false; //no data
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        // When rows were returned, temp is the query table itself, so this renames dsrepdata's
        // table as well.
        temp.TableName = "Table";

        dtHdr = dtHeader;
        dtSource = temp;
        rptHeader = dt1;
        Session["Ses_rptFileName_EmployeeInOut"] = rptFileName;
        Session["Ses_dtHdr_EmployeeInOut"] = dtHdr;
        Session["Ses_dtSource_EmployeeInOut"] = dtSource;
        Session["Ses_rptHeader_EmployeeInOut"] = rptHeader;

    }
    /// <summary>
    /// The EarlyEntry header key is written before the data check, so it is updated even when the
    /// method returns with no data.
    /// </summary>
    public void LoadEarlyEntryReport()
    {
        #region "EarlyEntry"

        DataSet dsEarly = new DataSet();
        DataTable dtHeader = new DataTable();
        if (Convert.ToInt16(this.ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(this.ParentLevelid));
            Session["Ses_rptHeader_EarlyEntry"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_EarlyEntry"] = dtHeader;
        }

        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEarly = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            if (Request.QueryString["MinExceptHours"] != null)
            {
                // MinExceptkHours is overwritten only when the query supplies it. Otherwise the
                // field keeps its earlier value.
                MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);
            }
            dsEarly = rptEmp.SelectEarlyEntryReport(empId, Level, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Designation, Gender, 1, MinExceptkHours, Convert.ToInt32(Session["EmpAutoID"]));
        }
        if (dsEarly.Tables["Table"] == null || dsEarly.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false; //no data
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataTable dtEarly = new DataTable();
        // The table is copied so that adding the column leaves dsEarly's table unchanged. Every
        // row then gets Link = 1, the same value used in the header rows this file builds.
        dtEarly = dsEarly.Tables["Table"].Copy();
        System.Data.DataColumn dtCol = new System.Data.DataColumn("Link", System.Type.GetType("System.Int32"));
        dtEarly.Columns.Add(dtCol);
        int count;
        for (count = 0; count < dtEarly.Rows.Count; count++)
            dtEarly.Rows[count]["Link"] = 1;

        rptFileName = Server.MapPath(rm.GetString("ReportFile_Earlyentry", ci));

        System.Data.DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
        dtSource = dtEarly;
        Session["Ses_dtHdr_EarlyEntry"] = dtHdr;
        Session["Ses_dtSource_EarlyEntry"] = dtSource;
        Session["Ses_rptFileName_EarlyEntry"] = rptFileName;
        #endregion

    }
    /// <summary>
    /// Unlike the early entry report, this method has no empty-data check. The first table is
    /// passed on whatever its row count.
    /// </summary>
    public void LoadLateEntryReport()
    {
        #region "LateEntry"
        DataTable dtHeader = new DataTable();
        DataSet dsLate = new DataSet();
        if (Convert.ToInt16(this.ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(this.ParentLevelid));
            Session["Ses_rptHeader_LateEntry"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_LateEntry"] = dtHeader;
        }

        if (Request.QueryString["ScheduleId"] != null)
        {
            dsLate = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            if (Request.QueryString["MinExceptHours"] != null)
            {
                MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);
            }
            dsLate = rptEmp.SelectLateInstanceReport(empId, Level, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(this.strEmpAutoId), 1, MinExceptkHours);
        }
        // A Normal value of "Graph" selects the graph layout through Server.MapPath directly. Any
        // other value goes through Getreportpath and its package folder rule.
        if (Normal == "Graph")
        {
            rptFileName = Server.MapPath(rm.GetString("rptLateEntryGraph", ci));
        }
        else
        {
            rptFileName = Getreportpath(rm.GetString("rptLateEntry", ci));
        }
        System.Data.DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
        dtSource = dsLate.Tables[0];

        Session["Ses_dtHdr_LateEntry"] = dtHdr;
        Session["Ses_dtSource_LateEntry"] = dtSource;
        Session["Ses_rptFileName_LateEntry"] = rptFileName;
        #endregion
    }

    /// <summary>
    /// The path gets a fixed subfolder prefix only when the session packageID is exactly "156". For
    /// example, "X.rpt" becomes the same file under that subfolder before MapPath resolves it
    /// against the current request's folder.
    /// </summary>
    private string Getreportpath(string path)
    {
        if (Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "156")
        {
            path = "pelrotor/" + path;  //replace path with pelrotor folder path
        }
        return Server.MapPath(path);
    }
    /// <summary>
    /// Here the data check runs before the header is fetched, so on no data the Exception header
    /// key is left untouched.
    /// </summary>
    public void LoadAllExceptionReport()
    {
        DataSet dsEx = new DataSet();
        // With no ScheduleId, the page's filter fields drive the query, and MinExceptHours from
        // the query string overrides the stored value when present.
        if (Request.QueryString["ScheduleId"] == null)
        {
            if (Request.QueryString["MinExceptHours"] != null)
            {
                MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);
            }
            dsEx = rptEmp.SelectExceptionReport(empId, Level, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, MinExceptkHours, Convert.ToInt32(strEmpAutoId));

        }
        else
        {
            dsEx = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        if (dsEx.Tables["Table"] == null || dsEx.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false; //no data
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataSet dsExceptTemp = new DataSet();
        DataTable dtHeader = new DataTable();
        if (Convert.ToInt16(this.ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(this.ParentLevelid));
            Session["Ses_rptHeader_Exception"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_Exception"] = dtHeader;
        }
        rptFileName = Server.MapPath(rm.GetString("rptExceptionReport", ci));
        System.Data.DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
        dtSource = dsEx.Tables[0];
        Session["Ses_dtHdr_Exception"] = dtHdr;
        Session["Ses_dtSource_Exception"] = dtSource;
        Session["Ses_rptFileName_Exception"] = rptFileName;

    }
    /// <summary>
    /// Builds the early exit report. dsEarlyout is assigned in both branches and then read without
    /// a row check.
    /// </summary>
    public void LoadEarlyExitReport()
    {
        DataSet dsEarlyout;
        #region "EarlyExit"
        DataTable dtHeader = new DataTable();
        if (Convert.ToInt16(this.ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(this.ParentLevelid));
            Session["Ses_rptHeader_EarlyExit"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_EarlyExit"] = dtHeader;
        }

        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEarlyout = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            if (Request.QueryString["MinExceptHours"] != null)
            {
                MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);
            }
            dsEarlyout = rptEmp.SelectEarlyOutReportNew(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, 1, MinExceptkHours, Convert.ToInt32(this.strEmpAutoId));
        }
        // A Normal value of "Graph" picks the graph layout. Both paths use Server.MapPath
        // directly, so no package folder is applied.
        if (Normal == "Graph")
        {
            rptFileName = Server.MapPath(rm.GetString("rptEarlyExitGraph", ci));
        }
        else
        {
            rptFileName = Server.MapPath(rm.GetString("rptEarlyExit", ci));
        }
        System.Data.DataTable dtHdrTemp = GetReportHeader();
        dtHdr = dtHdrTemp;
        dtSource = dsEarlyout.Tables[0];
        // The file path, header and rows are stored under the three EarlyExit keys, which all
        // point to the objects just assigned to the fields.
        Session["Ses_rptFileName_EarlyExit"] = rptFileName; Session["Ses_dtHdr_EarlyExit"] = dtHdr; Session["Ses_dtSource_EarlyExit"] = dtSource;
        #endregion
    }
}
