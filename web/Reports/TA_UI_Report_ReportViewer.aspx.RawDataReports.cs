/*
 * Builds the data behind the raw-data and summary/details reports on the report viewer page, and
 * hands it to the rendering step through page fields and session entries. Each method first stores
 * header details for the selected level. It then picks one data query: a saved schedule
 * (ScheduleId in the query string) wins over the ad-hoc queries, which are chosen by the
 * RawDataDashboard flag or by ReportType. The header table, source table and mapped report file
 * path go into dtHdr, dtSource and rptFileName, and into session keys unique to each method, so
 * the raw, latest and summary variants don't overwrite each other. When the query returns no rows,
 * blnCheckDataExits is cleared and a no-record message is shown.
 */
using System;
using System.Data;
using System.Resources;
using System.Web.UI;

public partial class Reports_ReportViewer : Base.BasePage
{
    /// <summary>
    /// Fills the raw-data report. The date range is read into locals straight from the query
    /// string, so it comes from the current request even on scheduled runs.
    /// </summary>
    public void RawData()
    {
        DataTable dtHeader;
        // The header is a single row: Link is 1, the title and address columns are blank, and the
        // report name is fixed text that both raw-data variants share.
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow drHeader;
        drHeader = dtHeader.NewRow();
        drHeader["Link"] = 1;
        drHeader["Hdr1"] = "";
        drHeader["Hdr2"] = "";
        drHeader["Address1"] = "";
        drHeader["Address2"] = "";
        drHeader["ReportName"] = "Form 25 Report";
        string fromDate;
        string toDate;
        fromDate = "";
        toDate = "";
        fromDate = Convert.ToString(Request.QueryString["dtFrom"]);
        toDate = Convert.ToString(Request.QueryString["dtTo"]);
        // GetDateMonth turns the two raw strings into display values. Columns 0 and 1 of its first
        // row become FromDate and ToDate, and an empty result leaves both blank instead of DBNull.
        dtDate = rptEmp.GetDateMonth(fromDate, toDate);
        if (dtDate.Rows.Count > 0)
        {
            drHeader["FromDate"] = dtDate.Rows[0][0];
            drHeader["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            drHeader["ToDate"] = "";
            drHeader["FromDate"] = "";
        }
        dtHeader.Rows.Add(drHeader);
        string empIds;
        empIds = Convert.ToString(Request.QueryString["empid"]);
        DataTable dtHeaderDetails;
        dtHeaderDetails = new DataTable();
        // The session key is set in both branches, so a reader always finds a DataTable there;
        // when ParentLevelid is 0 it is an empty one with no columns.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeaderDetails = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_RawData"] = dtHeaderDetails;
        }
        else
        {
            Session["Ses_rptHeader_RawData"] = dtHeaderDetails;
        }

        DataSet dtset;
        DataTable dt;
        // A scheduled run ignores the ad-hoc filters and reloads the stored Filters, ReportName
        // and ReportType selection, so ScheduleId takes precedence over RawDataDashboard.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dtset = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            dt = dtset.Tables["Table"].Copy();
            rptFileName = Server.MapPath(rm.GetString("ReportFile_RawData", ci));
        }
        else if (RawDataDashboard == 1)
        {
            // When RawDataDashboard is 1 the RawData query runs, which, unlike the next branch,
            // also passes ProcessType and DeviceId.
            dtset = rptEmp.RawData(fromDate, toDate, empIds, employeeName, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), EmployeeCategory, EmployeeType, Convert.ToInt32(Designation), Gender, ProcessType, Convert.ToInt32(strEmpAutoId), DeviceId);
            dt = dtset.Tables["Table"].Copy();
            rptFileName = Server.MapPath(rm.GetString("ReportFile_RawData", ci));
        }
        else
        {
            dtset = rptEmp.RawDataDashBoard(fromDate, toDate, empIds, employeeName, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), EmployeeCategory, EmployeeType, Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
            dt = dtset.Tables["Table"].Copy();
            // Any other flag value uses the dashboard query and a fixed .rpt file mapped relative
            // to this page, not a resource key.
            rptFileName = Server.MapPath("RptRawDataDashboard.rpt");
        }



        // Fields and session are set before the empty check, so the session also carries an empty
        // result; only blnCheckDataExits tells callers there is nothing to show.
        dtHdr = dtHeader;
        dtSource = dt;
        Session["Ses_dtHdr_RawData"] = dtHdr;
        Session["Ses_dtSource_RawData"] = dtSource;
        Session["Ses_rptFileName_RawData"] = rptFileName;

        if (dtset.Tables["Table"] == null || dtset.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
        }
    }

    /// <summary>
    /// Follows the same flow as RawData but uses its own session keys and report-file resource
    /// keys, and takes its dates from the dtFrom and dtTo fields.
    /// </summary>
    public void RawData_Latest()
    {
        DataTable dtHeader;
        dtHeader = hdrTable.CreateHeader();
        dtHeader.TableName = "Header";
        DataRow drHeader;
        drHeader = dtHeader.NewRow();
        drHeader["Link"] = 1;
        drHeader["Hdr1"] = "";
        drHeader["Hdr2"] = "";
        drHeader["Address1"] = "";
        drHeader["Address2"] = "";
        drHeader["ReportName"] = "Form 25 Report";

        // On scheduled runs the dates are not read from the query string; dtFrom and dtTo keep
        // whatever values they already hold when this runs.
        if (Request.QueryString["ScheduleId"] == null)
        {
            dtFrom = "";
            dtTo = "";
            dtFrom = Convert.ToString(Request.QueryString["dtFrom"]);
            dtTo = Convert.ToString(Request.QueryString["dtTo"]);
        }

        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);
        if (dtDate.Rows.Count > 0)
        {
            drHeader["FromDate"] = dtDate.Rows[0][0];
            drHeader["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            drHeader["ToDate"] = "";
            drHeader["FromDate"] = "";
        }
        dtHeader.Rows.Add(drHeader);
        string empIds;
        empIds = Convert.ToString(Request.QueryString["empid"]);
        DataTable dtHeaderDetails;
        dtHeaderDetails = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeaderDetails = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_RawData_Latest"] = dtHeaderDetails;
        }
        else
        {
            Session["Ses_rptHeader_RawData_Latest"] = dtHeaderDetails;
        }

        DataSet dtset;
        DataTable dt;
        if (Request.QueryString["ScheduleId"] != null)
        {
            dtset = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            dt = dtset.Tables["Table"].Copy();
            rptFileName = Server.MapPath(rm.GetString("ReportFile_RawDataLatest", ci));
        }
        else if (RawDataDashboard == 1)
        {
            dtset = rptEmp.RawData(dtFrom, dtTo, empIds, employeeName, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), EmployeeCategory, EmployeeType, Convert.ToInt32(Designation), Gender, ProcessType, Convert.ToInt32(strEmpAutoId), DeviceId);
            dt = dtset.Tables["Table"].Copy();
            rptFileName = Server.MapPath(rm.GetString("ReportFile_RawDataLatest", ci));
        }
        else
        {
            dtset = rptEmp.RawDataDashBoard(dtFrom, dtTo, empIds, employeeName, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), EmployeeCategory, EmployeeType, Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
            dt = dtset.Tables["Table"].Copy();
            // Unlike RawData, the dashboard report path here also comes from a resource key.
            rptFileName = Server.MapPath(rm.GetString("ReportFile_RptRawDataDashboard", ci));
        }



        // Written under the _Latest keys, so a RawData result stored earlier in the same session
        // stays intact.
        dtHdr = dtHeader;
        dtSource = dt;
        Session["Ses_dtHdr_RawData_Latest"] = dtHdr;
        Session["Ses_dtSource_RawData_Latest"] = dtSource;
        Session["Ses_rptFileName_RawData_Latest"] = rptFileName;
        if (dtset.Tables["Table"] == null || dtset.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
        }
    }


    /// <summary>
    /// Loads summary or details data for the single date in dtFrom and the shift in shft.
    /// </summary>
    public void LoadSummaryReport()
    {
        DataTable dtHeaderDetails;
        dtHeaderDetails = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeaderDetails = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Summary"] = dtHeaderDetails;
        }
        else
        {
            Session["Ses_rptHeader_Summary"] = dtHeaderDetails;
        }

        DataSet dtset;
        dtset = new DataSet();
        // Scheduled and SummaryReport runs read a second table (index 1) and store it separately
        // as the shift breakdown; DetailsReport stores only table 0.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dtset = rptEmp.SelectReportData(Filters, ReportName, ReportType);
            rptFileName = Server.MapPath(rm.GetString("SummaryReport", ci));
            DataTable dt;
            dt = new DataTable();
            dt = dtset.Tables[1];
            Session["Ses_dtSource_SummaryShift"] = dt;
        }
        else if (ReportType == "SummaryReport")
        {
            // The literal 1 is passed to SelectSummaryReport as given.
            dtset = rptEmp.SelectSummaryReport(dtFrom, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), shft, 1, Convert.ToInt32(strEmpAutoId));
            rptFileName = Server.MapPath(rm.GetString("SummaryReport", ci));
            DataTable dt;
            dt = new DataTable();
            dt = dtset.Tables[1];
            Session["Ses_dtSource_SummaryShift"] = dt;
        }
        else if (ReportType == "DetailsReport")
        {
            dtset = rptEmp.SelectDetailsReport(dtFrom, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), shft, Convert.ToInt32(strEmpAutoId));
            rptFileName = Server.MapPath(rm.GetString("DetailsReport", ci));
        }
        // Only table 0 decides whether data exists. The header comes from GetReportHeader, not the
        // hand-built row the raw-data methods use.
        if (dtset.Tables[0].Rows.Count > 0)
        {

            DataTable dtHeader = GetReportHeader();
            dtHdr = dtHeader;
            dtSource = dtset.Tables[0];
            Session["Ses_dtHdr_Summary"] = dtHdr;
            Session["Ses_dtSource_Summary"] = dtSource;
            Session["Ses_rptFileName_Summary"] = rptFileName;
        }
        else
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
        }

    }

}
