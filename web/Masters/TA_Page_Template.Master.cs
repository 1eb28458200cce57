/*
 * Master page that turns away missing or superseded logins, shows the current user and active
 * year, and builds the role-based side menu as HTML. Page_Load first compares the session ID with
 * the one recorded in the application cache under the upper-cased employee ID, then requires
 * Session["user"]. On first load it reuses menu markup kept in Session["TopMenu"] or calls
 * loadMenu, which queries pages and report submenus for the user group and stores the result back
 * in session. The shared ResourceManager rm must exist before LoadStrings or any GetString call.
 * lbtn_logout_Click records the logout and removes the cache entry that the login check depends
 * on.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;
using ASP;

public partial class Masters_TA_Page_Template : System.Web.UI.MasterPage
{

    cls_Common objCommon = new cls_Common();
    LoginListEventData loginList = new LoginListEventData();
    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    DataSet ds_Image = new DataSet();
    /// <summary>
    /// Shared by Page_Load, loadMenu and LoadStrings. Page_Load and loadMenu both rebuild it from
    /// Session["Session_ActiveLanguage"], which names the resource base, for example
    /// Resources.Resource_AR.
    /// </summary>
    System.Resources.ResourceManager rm;
    #region /* Render Page - Event */
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["EmployeeId"] != null)
        {
            // The cache value is a comma-separated record whose third field (index 2) is the
            // session ID that owns the login. An absent entry, or a different session ID such as
            // when the same employee logs in elsewhere, sends the user to Index.aspx.
            // Response.Redirect ends the response, so later code does not run.
            string cachedData = Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);
            if (cachedData == null || cachedData == string.Empty)
            {
                Response.Redirect("~/Index.aspx");
            }
            else
            {
                string innerCachedData = Convert.ToString(Cache[((Session["EmployeeId"]).ToString()).ToUpper()]);

                // A record with fewer than three fields makes loginCategory[2] throw
                // IndexOutOfRangeException.
                string[] loginCategory = innerCachedData.Split(new Char[] { ',' });

                string sessionId = loginCategory[2].ToString();

                if (Session.SessionID != sessionId)
                {
                    Response.Redirect("~/Index.aspx");
                }
            }
        }

        if (Session["user"] == null || Session["user"].ToString() == "")
        {
            Response.Redirect("~/Index.aspx");
        }
        else
        {
            // Names longer than 15 characters are cut for display and the full name is kept in the
            // tooltip. For example, a 20-character name shows its first 15 characters followed by
            // "...".
            if (Convert.ToString(Session["user"]).Length > 15)
            {
                lbl_user.Text = Convert.ToString(Session["user"]).Substring(0, 15) + "...";
                lbl_User2.Text = lbl_user.Text;
                lbl_user.ToolTip = Convert.ToString(Session["user"]);
                lbl_User2.ToolTip = Convert.ToString(Session["user"]);
            }
            else
            {
                lbl_user.Text = Convert.ToString(Session["user"]);
                lbl_user.ToolTip = Convert.ToString(Session["user"]);
                lbl_User2.Text = Convert.ToString(Session["user"]);
                lbl_User2.ToolTip = Convert.ToString(Session["user"]);
            }
        }

        // Menu, labels, year and the logout confirmation are set only on the first request;
        // postbacks skip this block.
        if (!this.Page.IsPostBack)
        {
            // Session["TopMenu"] holds the markup that loadMenu produced earlier in the session,
            // so the menu queries run once per session until the key is cleared or holds an empty
            // string.
            if (Convert.ToString(Session["TopMenu"]) != string.Empty)
            {
                MainMenu.InnerHtml = Convert.ToString(Session["TopMenu"]);
            }
            else
            {
                
                loadMenu();
               
            }

            String _lan = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(_lan, Assembly.Load("App_GlobalResources"));

            // rm must be assigned before LoadStrings, which reads it without a null check.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
            // Session yearsetting show
            string year = Convert.ToString(Cache["ActiveYearSetting"]);
            if (year != null && year != "")
            {
                lblYear.Text = rm.GetString("Year", ci);
                lblYearData.Text = year;
                if (lblYearData.Text.Contains("January"))
                { lblYearData.Text = lblYearData.Text.Replace("January", "Jan"); }
                if (lblYearData.Text.Contains("February"))
                { lblYearData.Text = lblYearData.Text.Replace("February", "Feb"); }
                if (lblYearData.Text.Contains("March"))
                { lblYearData.Text = lblYearData.Text.Replace("March", "Mar"); }
                if (lblYearData.Text.Contains("April"))
                { lblYearData.Text = lblYearData.Text.Replace("April", "Apr"); }
                if (lblYearData.Text.Contains("May"))
                { lblYearData.Text = lblYearData.Text.Replace("May", "May"); }
                if (lblYearData.Text.Contains("June"))
                { lblYearData.Text = lblYearData.Text.Replace("June", "Jun"); }
                if (lblYearData.Text.Contains("July"))
                { lblYearData.Text = lblYearData.Text.Replace("July", "Jul"); }
                if (lblYearData.Text.Contains("August"))
                { lblYearData.Text = lblYearData.Text.Replace("August", "Aug"); }
                if (lblYearData.Text.Contains("September"))
                { lblYearData.Text = lblYearData.Text.Replace("September", "Sep"); }
                if (lblYearData.Text.Contains("October"))
                { lblYearData.Text = lblYearData.Text.Replace("October", "Oct"); }
                if (lblYearData.Text.Contains("November"))
                { lblYearData.Text = lblYearData.Text.Replace("November", "Nov"); }
                if (lblYearData.Text.Contains("December"))
                { lblYearData.Text = lblYearData.Text.Replace("December", "Dec"); }
            }
            else
            {
                lblYearData.Text = string.Empty;
            }

            // The localized message sits inside a single-quoted JavaScript string, and the click
            // posts back only when the user confirms.
            lbtn_logout.OnClientClick = "javascript:return confirm('" + rm.GetString("Alert_Logout", ci) + "');";
          
        }
        
     }

    /// <summary>
    /// Builds a three-level menu. Top-level pages come from getUserMenu with parent 0, and their
    /// children from getUserMenu with each top-level pageid. Under a child go any report items
    /// belonging to getReportMenu rows whose ParentIdForSubMenu equals the child's pageId. Display
    /// names double as resource keys for titles and labels.
    /// </summary>
    private void loadMenu()
    {
        String lan = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(lan, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        
        // Only "Standard" or "Express" is passed on as the demo type; any other value, or no
        // Session["Demo"], gives an empty string.
        string _DemoType = string.Empty;
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                _DemoType = "Standard";
            }
            else if (Session["Demo"].ToString() == "Express")
            {
                _DemoType = "Express";
            }
        }
        cls_Common ObjLogin = new cls_Common();
        DataSet ds1 = new DataSet();
        DataSet ds2 = new DataSet();
        DataSet ds3 = new DataSet();
        DataSet ds4 = new DataSet();
        int i = 0;
        int j = 0;
        int y = 1;

        // Only the resource base Resources.Resource_AR selects this layout, which has no icons or
        // element ids; every other language takes the else branch.
        if (lan == "Resources.Resource_AR")
        {
            MainMenu.InnerHtml = "<ul class='sidebar-menu' id='MainMenu' runat='server'>";
            MainMenu.InnerHtml = "<ul class='treeview-menu'>";

            // A zero or missing user group (Convert.ToInt32 of null is 0) yields no menu items.
            if (Convert.ToInt32(Session["userGroup_Id"]) != 0)
            {
                ds1 = ObjLogin.getUserMenu(0, Convert.ToInt32(Session["userGroup_Id"]), _DemoType);
                for (int xx = 0; xx <= ds1.Tables[0].Rows.Count - 1; xx++)
                {
                    string toolN = (ds1.Tables[0].Rows[xx]["displayName"].ToString());
                    MainMenu.InnerHtml = MainMenu.InnerHtml
                    + "<li class='hasmore'><a href='" + ds1.Tables[0].Rows[xx]["path"] + "' title='"
                    + rm.GetString(toolN, ci) + " '><span>" + rm.GetString(toolN, ci) + "</span> </a>";
                    // Each top-level row triggers one more query for its children, and each child
                    // triggers the report queries, so the number of database calls grows with the
                    // size of the menu.
                    ds2 = ObjLogin.getUserMenu(Convert.ToInt32(ds1.Tables[0].Rows[xx]["pageid"]), Convert.ToInt32(Session["userGroup_Id"]), _DemoType);
                    MainMenu.InnerHtml += "<ul class='treeview-menu'>";
                    for (int yy = 0; yy <= ds2.Tables[0].Rows.Count - 1; yy++)
                    {

                        string toolN1 = (ds2.Tables[0].Rows[yy]["displayName"].ToString());
                        string umPath = ds1.Tables[0].Rows[xx]["path"].ToString();
                        string[] temp = umPath.Split("/".ToCharArray());
                        if (ds2.Tables[0].Rows[yy]["path"].ToString() != string.Empty)
                        {
                            MainMenu.InnerHtml = MainMenu.InnerHtml
                             + "<li class='hasmore'><a href='" + ds2.Tables[0].Rows[yy]["path"] + "' title='"
                             + rm.GetString(toolN1, ci) + " '>" + rm.GetString(toolN1, ci) + " </a>";
                        }
                        else
                        {
                            MainMenu.InnerHtml = MainMenu.InnerHtml
                               + "<li class='hasmore'><a title='"
                               + rm.GetString(toolN1, ci) + " '><span class='nav-arrow'>" + rm.GetString(toolN1, ci) + " </span></a>";
                        }

                        // The report parent list is fetched again for each second-level item. The
                        // child gets one nested list per matching row, filled from getReportMenu
                        // keyed by that row's parent ID.
                        ds3 = ObjLogin.getReportMenu("ReportsMenu", Convert.ToInt32(Session["userGroup_Id"]));
                        for (i = 0; i <= ds3.Tables[0].Rows.Count - 1; i++)
                        {
                            if (ds2.Tables[0].Rows[yy]["pageId"].ToString() == ds3.Tables[0].Rows[i]["ParentIdForSubMenu"].ToString())
                            {
                                ds4 = ObjLogin.getReportMenu(ds3.Tables[0].Rows[i]["ParentIdForSubMenu"].ToString(), Convert.ToInt32(Session["userGroup_Id"]));
                                MainMenu.InnerHtml += "<ul class='dropdown'>";
                                for (j = 0; j <= ds4.Tables[0].Rows.Count - 1; j++)
                                {
                                    string toolN2 = (ds4.Tables[0].Rows[j]["displayName"].ToString());
                                    MainMenu.InnerHtml = MainMenu.InnerHtml
                                    + "<li class='hasmore'><a href='" + ds4.Tables[0].Rows[j]["path"] + "' title='"
                                    + rm.GetString(toolN2, ci) + " '>" + rm.GetString(toolN2, ci) + "</a></li>";
                                }
                                MainMenu.InnerHtml += "</ul>";
                            }
                        }
                        // The child li closes only after any nested report list, so the dropdown
                        // stays inside its parent item.
                        MainMenu.InnerHtml += "</li>";
                    }
                    MainMenu.InnerHtml += "</ul>";
                    MainMenu.InnerHtml += "</li>";
                    ds2.Dispose();
                    y++;
                }
            }
            MainMenu.InnerHtml += "</ul>";
            MainMenu.InnerHtml += "</div>";
        }
        else
        {
            if (Convert.ToInt32(Session["userGroup_Id"]) != 0)
            {
                ds1 = ObjLogin.getUserMenu(0, Convert.ToInt32(Session["userGroup_Id"]), _DemoType);
                for (int xx = 0; xx <= ds1.Tables[0].Rows.Count - 1; xx++)
                {
                    string toolN = (ds1.Tables[0].Rows[xx]["displayName"].ToString());
                    // Items in this layout carry the raw display name as their id and the Css
                    // column as an icon class.
                    MainMenu.InnerHtml = MainMenu.InnerHtml
                    + "<li class='treeview' id='" + ds1.Tables[0].Rows[xx]["displayName"].ToString()
                    + "'><a href='" + ds1.Tables[0].Rows[xx]["path"] + "' title='"
                    + rm.GetString(toolN, ci) + " '><i class='"
                    + ds1.Tables[0].Rows[xx]["Css"] + "'></i><span>" + rm.GetString(toolN, ci) + "</span><i class='fa fa-angle-left pull-right'></i> </a>";
                    ds2 = ObjLogin.getUserMenu(Convert.ToInt32(ds1.Tables[0].Rows[xx]["pageid"]), Convert.ToInt32(Session["userGroup_Id"]), _DemoType);
                    MainMenu.InnerHtml += "<ul class='treeview-menu'>";
                    for (int yy = 0; yy <= ds2.Tables[0].Rows.Count - 1; yy++)
                    {

                        string toolN1 = (ds2.Tables[0].Rows[yy]["displayName"].ToString());
                        string Css = ds2.Tables[0].Rows[yy]["Css"].ToString();
                        string umPath = ds1.Tables[0].Rows[xx]["path"].ToString();
                        string[] temp = umPath.Split("/".ToCharArray());
                        // A child with an empty path renders an anchor without href and with an
                        // expand arrow, so it acts only as a group heading.
                        if (ds2.Tables[0].Rows[yy]["path"].ToString() != string.Empty)
                        {
                            MainMenu.InnerHtml = MainMenu.InnerHtml
                             + "<li id='" + toolN1 + "'><a href='" + ds2.Tables[0].Rows[yy]["path"] + "' title='"
                             + rm.GetString(toolN1, ci) + " '><i class='" + ds2.Tables[0].Rows[yy]["Css"] + "'></i>" + rm.GetString(toolN1, ci) + " </a>";
                        }
                        else
                        {
                            MainMenu.InnerHtml = MainMenu.InnerHtml
                               + "<li id='" + toolN1 + "'><a title='"
                               + rm.GetString(toolN1, ci) + " '><i class='" + Css + "'></i>" + rm.GetString(toolN1, ci) + " <i class='fa fa-angle-left pull-right'></i></a>";
                        }

                        ds3 = ObjLogin.getReportMenu("ReportsMenu", Convert.ToInt32(Session["userGroup_Id"]));
                        for (i = 0; i <= ds3.Tables[0].Rows.Count - 1; i++)
                        {
                            if (ds2.Tables[0].Rows[yy]["pageId"].ToString() == ds3.Tables[0].Rows[i]["ParentIdForSubMenu"].ToString())
                            {
                                ds4 = ObjLogin.getReportMenu(ds3.Tables[0].Rows[i]["ParentIdForSubMenu"].ToString(), Convert.ToInt32(Session["userGroup_Id"]), _DemoType);
                                MainMenu.InnerHtml += "<ul class='treeview-menu' id='" + ds2.Tables[0].Rows[yy]["displayname"].ToString() + "'>";
                                for (j = 0; j <= ds4.Tables[0].Rows.Count - 1; j++)
                                {
                                    string toolN2 = (ds4.Tables[0].Rows[j]["displayName"].ToString());
                                    MainMenu.InnerHtml = MainMenu.InnerHtml
                                    + "<li class='active' id='" + toolN2 + "'><a href='" + ds4.Tables[0].Rows[j]["path"] + "' title='"
                                    + rm.GetString(toolN2, ci) + " '>" + rm.GetString(toolN2, ci) + "</a></li>";
                                }

                                MainMenu.InnerHtml += "</ul>";
                            }
                        }
                        MainMenu.InnerHtml += "</li>";
                    }
                    MainMenu.InnerHtml += "</ul>";
                    MainMenu.InnerHtml += "</li>";
                    ds2.Dispose();
                    y++;
                }
            }
        }
        ds1.Clear();
        ds1.Dispose();
        // Both keys receive the same markup. Page_Load reads only TopMenu and treats an empty
        // value as absent, so an empty menu is rebuilt on the next first load.
        Session["TopMenu"] = MainMenu.InnerHtml;
        Session["TopMenuPrevious"] = MainMenu.InnerHtml;

    }

    #endregion
    /// <summary>
    /// Needs rm set beforehand; Page_Load assigns it just before calling this.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Login.Text = rm.GetString("Login", ci);
        lbtn_logout.Text = rm.GetString("btn_Logout", ci);
    }

    /// <summary>
    /// On postback, the master's Page_Load runs before this handler, so the login check has already
    /// passed. The logout is recorded and the cache entry removed only when an entry exists. After
    /// that, any session holding this employee ID fails the cache check. The redirect to Index.aspx
    /// happens in every case.
    /// </summary>
    protected void lbtn_logout_Click(object sender, EventArgs e)
    {
        if (Session["EmployeeId"] != null)
        {
            string EmpLoginId = Session["EmployeeId"].ToString();

            string cachedData = Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);
            if (cachedData != null && cachedData != string.Empty)
            {
                ObjEmployeeEventData.InsertUpdateLastLogout(EmpLoginId);
                HttpContext.Current.Cache.Remove(Session["EmployeeId"].ToString().ToUpper());
                // Clearing the session also drops Session["user"] and TopMenu, so the next page
                // load redirects and a later login rebuilds the menu.
                Session.Clear();
            }
        }
        HttpContext.Current.Response.Redirect("~/Index.aspx");
    }
}
