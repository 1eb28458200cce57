using System;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;

/// <summary>The fields that every piece of the report viewer uses and none declares; forms as in GetGraphicalReportData.</summary>
public partial class Reports_ReportViewer
{
    DataSet dsEmp = new DataSet();
    DataSet dsOverTimewithAmount = new DataSet();
    GetReports rptEmp = new GetReports();
    ReportDocument rptDoc = new ReportDocument();
    HeaderInformation hdrTable = new HeaderInformation();
    Rpt_Common rptcommon = new Rpt_Common();
    EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    DataTable dtDate = new DataTable();
    bool blnCheckDataExits = true;

    string Level = string.Empty;
    string employeeName = string.Empty;
    string empName = string.Empty;
    string empId = string.Empty;
    string strSwipOpt = "";
    string strSwipeCard = "";
    string strMaxDeviationHrs = string.Empty;
    string strPunchType = string.Empty;
    string Gender = string.Empty;
    string ReportType = string.Empty;
    string TotalDays = string.Empty;
    string OverTimeReportType = string.Empty;
    string LeaveReportType = string.Empty;
    string SanctionType = string.Empty;
    string SummaryOrDetail = string.Empty;
    string strReportType = string.Empty;
    string strEmpAutoId = "0";
    string punchTypeValue = "All";
    string Filters = string.Empty;
    string MinExceptkHours = string.Empty;
    string Dashboard = string.Empty;
    string isPresent = string.Empty;
    string CanteenReportType = string.Empty;
    string strLeavePlanned = string.Empty;
    string strLeaveWI = string.Empty;
    string strLeaveWOI = string.Empty;
    string CommonUTCTime = string.Empty;
    string hours = string.Empty;
    string Minutes = string.Empty;
    DateTime ConvertUTCTime;
}
