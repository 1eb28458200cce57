/// <summary>Controls of Reports/TA_UI_Report_ReportViewer.aspx that the code uses.</summary>
public partial class Reports_ReportViewer
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::CrystalDecisions.Web.CrystalReportViewer rptViewer;
}
