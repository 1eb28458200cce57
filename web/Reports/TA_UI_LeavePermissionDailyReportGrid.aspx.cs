/*
 * Fills four grids with one day's leaves and permissions, planned and unplanned, on the first
 * request only. The query string gives the day, level and parent level. Session values narrow the
 * results by employee, reporting person, sanctioning authority and user group. The same arguments
 * go to two report calls, each made once with "P" and once with "U".
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>Result page of the leave/permission daily report: the day's planned and unplanned leaves and permissions
/// for the query string (dtFrom, Level, ParentLevelId) and the reporting person / sanctioning authority kept in Session.</summary>
public partial class Reports_TA_UI_LeavePermissionDailyReportGrid : Base.BasePage
{
    protected Label lblDate;
    protected GridView grdPlannedLeaves, grdUnplannedLeaves, grdPlannedPermissions, grdUnplannedPermissions;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Postbacks return here, so the four queries run only when the page is first requested.
        if (IsPostBack)
        {
            return;
        }
        GetReports rpt = new GetReports();
        string date = Convert.ToString(Request.QueryString["dtFrom"]);
        string level = Convert.ToString(Request.QueryString["Level"]);
        int parentId = Convert.ToInt32(Request.QueryString["ParentLevelId"] ?? "0");
        // When Session["ReportsBasedOn"] is the string "False", the employee filter is 0;
        // otherwise, even when it is unset, the session's EmpAutoID is used.
        long autoId = Convert.ToString(Session["ReportsBasedOn"]) == "False" ? 0 : Convert.ToInt64(Session["EmpAutoID"]);
        long reportingTo = Convert.ToInt64(Session["ddlReportingTo"] ?? "0");
        long sanctioning = Convert.ToInt64(Session["ddlSanctioningAuthority"] ?? "0");
        string group = Convert.ToString(Session["UserGroupName"]);
        DateTime day;
        // The label shows the day in the session's date format when dtFrom parses, and the raw
        // text when it does not; the queries always receive the raw text.
        lblDate.Text = DateTime.TryParse(date, out day) ? day.ToString(Convert.ToString(Session["MDateFormat"])) : date;
        Bind(grdPlannedLeaves, rpt.SelectLeavePermissionDailyReport_Leaves_Angler(date, level, "P", autoId, reportingTo, sanctioning, parentId, group));
        Bind(grdUnplannedLeaves, rpt.SelectLeavePermissionDailyReport_Leaves_Angler(date, level, "U", autoId, reportingTo, sanctioning, parentId, group));
        Bind(grdPlannedPermissions, rpt.SelectLeavePermissionDailyReport_Permission_Angler(date, level, "P", autoId, reportingTo, sanctioning, parentId, group));
        Bind(grdUnplannedPermissions, rpt.SelectLeavePermissionDailyReport_Permission_Angler(date, level, "U", autoId, reportingTo, sanctioning, parentId, group));
    }

    private static void Bind(GridView grid, DataSet ds)
    {
        grid.DataSource = ds.Tables[0];
        grid.DataBind();
    }
}
