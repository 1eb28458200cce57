/*
 * Runs one of three exception reports for the query-string filters and draws the result as
 * horizontal HTML bars. Both dates pass through DateConvertion with the session's date format, and
 * the level list comes from the parent level and the user's level rights. ReportName picks the
 * query. The report's first cell holds comma-separated "label:count" pairs, and each pair becomes
 * a labelled bar whose width grows with its count.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>The graph view of the exception report: the chart data that GetGraphicalReportData.aspx computes
/// for the same query string (the report's graph form, "label:count" pairs), drawn as simple HTML bars.</summary>
public class Reports_TA_UI_Report_Graphical_View : Base.BasePage
{
    protected Label lblTitle;
    protected Literal litBars;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        cls_Common common = new cls_Common();
        string format = Convert.ToString(Session["MDateFormat"]);
        string from = common.DateConvertion(format, Convert.ToString(Request.QueryString["dtFrom"]));
        string to = common.DateConvertion(format, Convert.ToString(Request.QueryString["dtTo"]));
        int parent = Convert.ToInt16(Request.QueryString["ParentLevelId"]);
        string level = new Rpt_Common().getNodes(parent, Convert.ToString(Session["LevelRights"]));
        string empId = Request.QueryString["empid"], name = Convert.ToString(Request.QueryString["EmpName"]).Replace("''", "'");
        string group = Convert.ToString(Session["UserGroupName"]), grade = Request.QueryString["GradeLevel"], card = Request.QueryString["SwipeCard"];
        string gender = Request.QueryString["Gender"], min = Request.QueryString["MinExceptHours"], report = Request.QueryString["ReportName"];
        int shift = Convert.ToInt32(Request.QueryString["shft"]), category = Convert.ToInt32(Request.QueryString["EmpCategory"]);
        int type = Convert.ToInt32(Request.QueryString["EmpType"]), designation = Convert.ToInt32(Request.QueryString["Designation"]);
        long autoId = Convert.ToString(Session["ReportsBasedOn"]) == "False" ? 0 : Convert.ToInt64(Session["EmpAutoID"]);
        GetReports reports = new GetReports();
        DataSet ds;
        // EarlyExit and EarlyEntry pick their own reports; any other or missing ReportName falls
        // through to the late-instance report, whose argument order differs, with autoId before
        // the literal 0.
        switch (report)
        {
            case "EarlyExit":
                ds = reports.SelectEarlyOutReportNew(from, to, empId, shift, name, level, category, type, group, grade, card, parent, designation, gender, 0, min, autoId);
                break;
            case "EarlyEntry":
                ds = reports.SelectEarlyEntryReport(empId, level, from, to, name, shift, category, type, group, grade, card, parent, designation, gender, 0, min, autoId);
                break;
            default:
                ds = reports.SelectLateInstanceReport(empId, level, from, to, name, shift, category, type, group, grade, card, parent, designation, gender, autoId, 0, min);
                break;
        }
        lblTitle.Text = HttpUtility.HtmlEncode(Request.QueryString["ReportHeaderName"] + " " + report + " " + Request.QueryString["dtFrom"] + " - " + Request.QueryString["dtTo"]);
        // Only the first cell of the first row is read; a result with no rows yields an empty
        // string, so no bars are drawn and the no-record message shows.
        string data = ds.Tables[0].Rows.Count == 0 ? "" : Convert.ToString(ds.Tables[0].Rows[0][0]);
        StringBuilder bars = new StringBuilder();
        foreach (string pair in data.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            // The last colon splits label from value, so labels may contain colons: "09:30:4"
            // gives label "09:30" and value 4.
            int colon = pair.LastIndexOf(':');
            // Invariant culture makes "2.5" parse the same on servers whose culture uses a decimal
            // comma.
            decimal value = decimal.Parse(pair.Substring(colon + 1), CultureInfo.InvariantCulture);
            // Each unit is 40 px, cut down to a whole pixel: 2.5 gives 100 px and 0.03 gives 1 px.
            // Labels are HTML-encoded, and the value is written in invariant form.
            bars.Append("<div class=\"bar\"><span class=\"label\">" + HttpUtility.HtmlEncode(pair.Substring(0, colon)) + "</span>" +
                "<span style=\"display:inline-block;background:#3c8dbc;height:18px;width:" + (int)(value * 40) + "px\"></span> <span class=\"value\">" +
                value.ToString(CultureInfo.InvariantCulture) + "</span></div>");
        }
        litBars.Text = bars.Length == 0 ? "There is no record." : bars.ToString();
    }
}
