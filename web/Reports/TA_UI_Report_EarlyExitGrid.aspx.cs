/*
 * Shows the early exits that match the query string's filters in a grid and lets the user export
 * that grid. Page_Load checks the user's view right, builds the level and employee filters,
 * fetches the rows from SelectEarlyOutReportNew, sets the heading and binds the grid. There is no
 * IsPostBack check, so this runs on every request, including the postback of an export click. The
 * exporter therefore writes a grid that has just been filled, under the heading label set in the
 * same request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using DevExpress.Web;

/// <summary>The early-exit result page that the exception report sends the user to: the early exits of
/// SelectEarlyOutReportNew for the query string's filters in a grid, with the late-in grid's xlsx/pdf export.</summary>
public class Reports_TA_UI_Report_EarlyExitGrid : Base.BasePage
{
    protected Label lblEarlyExit;
    protected ASPxGridView grv_EarlyExit;
    protected ASPxGridViewExporter ASPxGridViewExporter1;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // No rows means the user's group has no view right on report 37. Response.Redirect with
        // one argument ends the request, so no report data is fetched.
        if (new Cls_CheckUser().checkRights(37, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv").Tables[0].Rows.Count == 0)
        {
            Response.Redirect("ReportsLandingPage.aspx");
        }
        string level = new Rpt_Common().getNodes(Convert.ToInt16(Request.QueryString["ParentLevelId"]), Convert.ToString(Session["LevelRights"]));
        // Only the session string "False" widens the report to all employees by passing 0. Any
        // other value, including a missing one, passes the session's employee auto id.
        long autoId = Convert.ToString(Session["ReportsBasedOn"]) == "False" ? 0 : Convert.ToInt64(Session["EmpAutoID"]);
        DataSet ds = new GetReports().SelectEarlyOutReportNew(Request.QueryString["From"], Request.QueryString["To"], Request.QueryString["EmpID"],
            Convert.ToInt32(Request.QueryString["Shift"]), Request.QueryString["EmpName"], level, Convert.ToInt32(Request.QueryString["employeeCategory"]),
            Convert.ToInt32(Request.QueryString["employeeType"]), Request.QueryString["userGroupName"], Request.QueryString["gradeLevel"], Request.QueryString["SwipeCard"],
            Convert.ToInt32(Request.QueryString["ParentLevelId"]), Convert.ToInt32(Request.QueryString["Designation"]), Request.QueryString["Gender"], 1,
            Request.QueryString["MinExceptHours"], autoId);
        // The dates come from the query string, so they are HTML-encoded before display.
        // btnExport_Click reuses this text as the export's page header.
        lblEarlyExit.Text = "Early Exit Report From - " + HttpUtility.HtmlEncode(Request.QueryString["From"]) + " To - " + HttpUtility.HtmlEncode(Request.QueryString["To"]);
        grv_EarlyExit.DataSource = ds;
        grv_EarlyExit.DataBind();
    }

    protected void btnExport_Click(object sender, EventArgs e)
    {
        ASPxGridViewExporter1.Landscape = true;
        // The current culture's short date goes into the name. Slashes become dashes and spaces
        // are then removed, so the name ends up as "EarlyExitReport-" followed by that date.
        ASPxGridViewExporter1.FileName = string.Format("Early Exit Report -{0:d}", DateTime.Now).Replace("/", "-").Replace(" ", "");
        ASPxGridViewExporter1.PageHeader.Center = lblEarlyExit.Text;
        // Only the command name "pdf" gives a PDF. Any other name, empty included, gives xlsx.
        if (((LinkButton)sender).CommandName == "pdf")
        {
            ASPxGridViewExporter1.WritePdfToResponse();
        }
        else
        {
            ASPxGridViewExporter1.WriteXlsxToResponse();
        }
    }
}
