/*
 * Handles the login button. When the credentials fail, it shows a message. On success it clears
 * and refills the session with the user's identity, group, level rights and fixed formats, caches
 * the active leave year and an entry per login, records the login, and redirects. A notification
 * link carrying EmpID, ReportName and From leads to the late-in report instead of the landing
 * page.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>The start of the site: checks the login and fills the session that the pages and the master page read.</summary>
public class Index : Page
{
    protected TextBox txtUserName;
    protected TextBox txtPassword;
    protected Label lblMessage;

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        // The user name is trimmed and the password is not.
        DataTable user = new LoginListEventData().CheckLogin(txtUserName.Text.Trim(), txtPassword.Text);
        if (user.Rows.Count == 0)
        {
            // On failure the message comes from the global resources in the thread's culture, and
            // the session is left untouched.
            ResourceManager rm = new ResourceManager("Resources.Resource", Assembly.Load("App_GlobalResources"));
            lblMessage.Text = rm.GetString("Alert_InvalidUserNameOrPassword", Thread.CurrentThread.CurrentCulture);
            return;
        }
        DataRow row = user.Rows[0];
        string loginId = Convert.ToString(row["LoginId"]);
        // The session is cleared first, so nothing from an earlier login in this session survives.
        Session.Clear();
        Session["user"] = Convert.ToString(row["Employee_Name"]);
        Session["EmployeeId"] = loginId;
        Session["EmpAutoID"] = Convert.ToString(row["Employee_Id"]);
        Session["EmployeeCodeId"] = Convert.ToString(row["Employee_Code_Id"]);
        Session["userGroup_Id"] = Convert.ToString(row["UserGroup_Id"]);
        Session["UserGroupName"] = Convert.ToString(row["UserGroupName"]);
        Session["ReportsBasedOn"] = Convert.ToString(row["ReportsBasedOn"]);
        Session["LevelRights"] = Convert.ToString(row["LevelRights"]);
        Session["GradeLevel"] = Convert.ToString(row["GradeLevel"]);
        // Rpt_Common.getNodes and cls_master_levels.getOrgLevelUpdated treat a parent of 0 as no
        // parent filter.
        Session["parentLevelId"] = "0";
        Session["Session_ActiveLanguage"] = "Resources.Resource";
        Session["SiteMapProvider"] = "SiteMapEnglish";
        Session["MDateFormat"] = "dd/MM/yyyy";
        Session["IDateFormat"] = "dd/mm/yy";
        Session["MTimeFormat"] = "HH:mm";
        Session["ITimeFormat"] = "HH:mm";
        Session["GridCSS"] = ResolveUrl("~/Styles/Grid.css");
        Session["Demo"] = string.Empty;
        // This is the plain server time, not moved by any time-zone offset.
        Session["EmployeeCountryGetDateTime"] = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
        Session["HostServerURL"] = Request.Url.GetLeftPart(UriPartial.Authority) + ResolveUrl("~/Index.aspx");
        // The master page's year label: the leave year that holds today.
        Cache.Insert("ActiveYearSetting", new YearSettingsEventData().GetActiveYearName());
        // The key is the upper-cased login, so "abc" and "ABC" share one entry, and a later login
        // replaces it. The value is "login,groupId,sessionId". The sliding expiration equals the
        // session timeout.
        Cache.Insert(loginId.ToUpper(), loginId + "," + Session["userGroup_Id"] + "," + Session.SessionID, null,
            Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(Session.Timeout));
        new LoginListEventData().UpdateLastLogin(loginId);
        // All three parameters must be present; otherwise the user goes to the landing page.
        if (Request.QueryString["EmpID"] != null && Request.QueryString["ReportName"] != null && Request.QueryString["From"] != null)
        {
            // The link of a late-in/absent/early-exit notification opens its reason entry once logged in.
            Session["hdnEmpID"] = Request.QueryString["EmpID"];
            Session["HdnReportName"] = Request.QueryString["ReportName"];
            Session["HdnFrom"] = Request.QueryString["From"];
            // From and to are both the From value, a one-day range.
            Session["HdnTo"] = Request.QueryString["From"];
            // Response.Redirect(url) ends the response, so the landing-page redirect runs only
            // when the link parameters are missing.
            Response.Redirect("~/Reports/TA_UI_Report_LateInGrid.aspx");
        }
        Response.Redirect("~/Masters/MasterLandingPage.aspx");
    }
}
