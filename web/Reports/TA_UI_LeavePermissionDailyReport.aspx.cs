/*
 * Renders a daily leave-and-permission report filter page and either opens the report grid or
 * hands the chosen filters back to a scheduler window. Page_Load runs on every request and sets
 * the fields that the click handlers read later: the converted from-date, the individual-user
 * flag, the resource manager and the view right. btn_View_Click runs four queries, for planned and
 * unplanned leaves and permissions, and redirects to the grid page only when at least one of them
 * returns rows. When the page is opened from an email or a schedule, btnSave_Click writes a filter
 * string into the opener window instead, and IDTest1_Click reads such a string back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Resources;
using System.Threading;
using System.Text;
using System.Globalization;


public partial class Reports_TA_UI_LeavePermissionDailyReport : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    Rpt_Common rptcommon = new Rpt_Common();

    /// <summary>
    /// Built anew on each request from the active-language session value, so LoadStrings can only
    /// run after Page_Load has set it.
    /// </summary>
    System.Resources.ResourceManager rm;
    CultureInfo ci;

    /// <summary>
    /// Holds the from-date after objCommon.DateConvertion has converted it from the user's
    /// MDateFormat. A new page instance is created for each request, so Page_Load recomputes it
    /// before any click handler reads it.
    /// </summary>
    string strFromdate;
    string gstrDateFormat;
    /// <summary>
    /// Set by CheckIndividualUser on every load. A value of 1 or more clears the shift placeholder,
    /// and the level filter is then sent as an empty string instead of the user's node list.
    /// </summary>
    int intIndividualUser;

    protected override void Page_Load(object sender, EventArgs e)
    {
        objCommon.menu("LeaveReports", "112");

        base.Page_Load(sender, e);
        
        
        // IDateFormat is copied to the hidden field only on the first request. The value then
        // persists through view state on postbacks.
        if (!this.Page.IsPostBack)
        {
            Hidden1.Value = Session["IDateFormat"].ToString();
            base.CheckPages(0);
        }

        String strlang = Session["Session_ActiveLanguage"].ToString();
        rm = new System.Resources.ResourceManager(strlang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Must follow the creation of rm above, because LoadStrings reads its button text from it.
        LoadStrings(ci);

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Runs on every request, postbacks included. If no rights row exists, this redirects away
        // before the rest of the load runs.
        UserRights();


        if (!IsPostBack)
        {
            // Round-trips today's short date string through DateTime to drop the time. It is then
            // formatted in the session's MDateFormat, so the default from-date is always today.
            txtFromDate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());

            if (Request.QueryString["Source"] != null)
            {
                // In email mode the menu, logo header, level and time-period blocks are hidden and
                // only Save and Back remain. If Source has any other value, no script is
                // registered and the buttons keep their markup defaults.
                if (Request.QueryString["Source"].ToString() == "Email")
                {
                    String str = "";

                    str += "<script language='javascript'>";
                    str += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
                    str += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
                    str += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
                    str += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
                    str += "document.getElementById('ctl00_TA_uc_Header1_RptLogoHeader').style.display = 'none';";
                    
                    str += "document.getElementById('ctl00_BodyContentPHRpt_Modifylevel').style.display = 'none';";
                    str += "document.getElementById('ctl00_BodyContentPHRpt_TimePeriod').style.display = 'none';";

                    str += "</script>";

                    Page.RegisterStartupScript("Script", str);


                    btnSave.Visible = true;
                    btn_View.Visible = false;
                    btnBack.Visible = true;
                    IDTest1.Visible = false;
                }
                   
            }
            else
            {
                // On a normal visit only the Modifylevel block is hidden, and the schedule button
                // stays hidden.
                String str = "";

                str += "<script language='javascript'>";
                
                str += "document.getElementById('ctl00_BodyContentPHRpt_Modifylevel').style.display = 'none';";
                
                str += "</script>";

                Page.RegisterStartupScript("Script", str);
                IDTest1.Visible = false;
                   
            }
                    


                
                    

            // A ScheduleId in the query string makes the client call GethiddenValue on load and
            // shows IDTest1, the button that reads hdnReportFilters.
            if (Request.QueryString["ScheduleId"] != null)
            {
                String strScript0 = "<script language='javascript' type='text/javascript'>";
                strScript0 += "GethiddenValue();";
                strScript0 += " </script>";
                RegisterStartupScript("setScript", strScript0);
                IDTest1.Visible = true;
            }
        }


        intIndividualUser = objCheckUser.CheckIndividualUser(Session["UserGroupName"].ToString());
        if (intIndividualUser >= 1)
        {
            PlaceHolderShift.Controls.Clear();
        }

        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        // Converted on every request so the validator and btn_View_Click both work from the same
        // date string.
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

        if (!IsPostBack)
        {
        // Filled only on the first request. On postbacks the lists and their selections come back
        // from view state, and rebinding would reset the chosen values.
        fillReportingddl();
        fillSanctioningddl();
        }
    }

    /// <summary>
    /// Accepts only today or an earlier date. For example, today gives t.Days = 0 and is valid,
    /// while tomorrow gives 1 and is invalid. An empty or unparseable date throws, and the catch
    /// marks it invalid.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);


            DateTime Today = Convert.ToDateTime(DateTime.Today.Date);

            DateTime d1 = DateTime.Parse(strFromdate);

            TimeSpan t = d1.Subtract(Today);

            var days = t.Days;
            if (days <= 0)
                e.IsValid = true;
            else
                e.IsValid = false;

        }
        catch
        {
            e.IsValid = false;
        }
    }

    protected void btn_View_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
			 #region "define var"
            /// <summary>
            /// creates the header information for this report
            /// </summary>
            DataTable dtable;
            // The header row holds the report name and the from-date formatted as dd-MMM-yyyy, or
            // an empty string when no date was entered.
            dtable = hdrTable.CreateHeader();

            dtable.TableName = "Header";
            DataRow dr = dtable.NewRow();
            dr["Link"] = 1;
            dr["Hdr1"] = "";
            dr["Hdr2"] = "";
            dr["Address1"] = "";
            dr["Address2"] = "";
            dr["ReportName"] = "Monthly Attendance Report";

            if (txtFromDate.Text != "")
            {
                DateTime fromDate = DateTime.Parse(strFromdate);
                dr["FromDate"] = fromDate.ToString("dd-MMM-yyyy");
            }
            else
                 dr["FromDate"] = "";
            dr["ToDate"] ="";

            dtable.Rows.Add(dr);

            string fromDate1 = "";
            if (txtFromDate.Text != "")
            {
                fromDate1 = strFromdate;
            }

            DataSet dsPlannedLeaves;
            dsPlannedLeaves = new DataSet();
            string strLevel = string.Empty;

            if (intIndividualUser >= 1)
            {
                strLevel = string.Empty;
            }
            else
            {
                strLevel = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            }

            DataSet dsUnplannedLeaves = new DataSet();
            DataSet dsPlannedPermissions = new DataSet();
            DataSet dsUnplannedPermissions = new DataSet();
            // Stays "0" unless the ReportsBasedOn session value is present and not "False". In
            // that case the queries are limited to the logged-in user's EmpAutoID.
            String strEmp_Autoid = "0";


           
            if (Session["ReportsBasedOn"] != null)
            {
                if (Session["ReportsBasedOn"].ToString() == "False")
                {
                    strEmp_Autoid = "0";
                }
                else
                {
                    strEmp_Autoid = Session["EmpAutoID"].ToString();
                }
            }


            // Dropdown index 0 is sent as 0 in all four queries, and any other index sends the
            // selected employee_id. The third argument picks planned ("P") or unplanned ("U")
            // rows.
            dsPlannedLeaves = rptEmp.SelectLeavePermissionDailyReport_Leaves_Angler(fromDate1, strLevel, "P", Convert.ToInt64(strEmp_Autoid), ddl_ReportingToNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_ReportingToNew.SelectedValue), ddl_LeaveSancAuthorityNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue), Convert.ToInt16(Session["parentLevelId"]), Session["UserGroupName"].ToString());


            dsUnplannedLeaves = rptEmp.SelectLeavePermissionDailyReport_Leaves_Angler(fromDate1, strLevel, "U", Convert.ToInt64(strEmp_Autoid), ddl_ReportingToNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_ReportingToNew.SelectedValue), ddl_LeaveSancAuthorityNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue), Convert.ToInt16(Session["parentLevelId"]), Session["UserGroupName"].ToString());


            dsPlannedPermissions = rptEmp.SelectLeavePermissionDailyReport_Permission_Angler(fromDate1, strLevel, "P", Convert.ToInt64(strEmp_Autoid), ddl_ReportingToNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_ReportingToNew.SelectedValue), ddl_LeaveSancAuthorityNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue), Convert.ToInt16(Session["parentLevelId"]), Session["UserGroupName"].ToString());

            dsUnplannedPermissions = rptEmp.SelectLeavePermissionDailyReport_Permission_Angler(fromDate1, strLevel, "U", Convert.ToInt64(strEmp_Autoid), ddl_ReportingToNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_ReportingToNew.SelectedValue), ddl_LeaveSancAuthorityNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue), Convert.ToInt16(Session["parentLevelId"]), Session["UserGroupName"].ToString());
        #endregion
            // The selected values are kept in session, with the "-Select-" entry stored as "0", so
            // they match what the queries received.
            if (ddl_ReportingToNew.SelectedValue != "-Select-")
                Session["ddlReportingTo"] = ddl_ReportingToNew.SelectedValue;
            else
                Session["ddlReportingTo"] = "0";

            if (ddl_LeaveSancAuthorityNew.SelectedValue != "-Select-")
                Session["ddlSanctioningAuthority"] = ddl_LeaveSancAuthorityNew.SelectedValue;
            else
                Session["ddlSanctioningAuthority"] = "0";
            // The no-record alert is shown only when all four result sets are empty. If any single
            // one has rows, the user is sent to the grid page.
            if (dsPlannedLeaves.Tables["Table"].Rows.Count == 0 && dsUnplannedLeaves.Tables["Table"].Rows.Count == 0 && dsPlannedPermissions.Tables["Table"].Rows.Count == 0 && dsUnplannedPermissions.Tables["Table"].Rows.Count == 0)
            {
                String strMsg = "<script language='javascript'>";
                strMsg += "alert('There is no record ');";
                strMsg += "</script>";

                Page.RegisterStartupScript("Display Message", strMsg);
                return;

            }
            else
            {
                // To pass report parameters to the daily report grid page
                Response.Redirect("TA_UI_LeavePermissionDailyReportGrid.aspx?ReportName1=MonthlyAttendance" + "&dtFrom=" + fromDate1 + "&Level=" +
                    strLevel + "&ReportName=" + "DailyReport" + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]));
            }
                           
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                string strlevelid = string.Empty;

                if (intIndividualUser >= 1)
                {
                    strlevelid = string.Empty;
                }
                else
                {
                    strlevelid = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }

                // for Scheduler work

                StringBuilder userSelection = new StringBuilder();
                userSelection.Append("@fromDat= Duration_From ," );
                // Commas inside the level list are replaced with "~". The whole filter string is
                // split on commas when it is read back, so a raw comma would break one pair into
                // two.
                userSelection.Append("@LevelID=" + strlevelid.Replace(",", "~") + ",");
                userSelection.Append("@IntimationType=IntimationType,");
                userSelection.Append("@EmpAutoId=0,");
                userSelection.Append("@ReportingTo= " + Convert.ToString(ddl_ReportingToNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_ReportingToNew.SelectedValue)) + ",");
                userSelection.Append("@SanctioningAuthority= " + Convert.ToString(ddl_LeaveSancAuthorityNew.SelectedIndex == 0 ? 0 : Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue)) + ",");

                userSelection.Append("@ParentId=" + Convert.ToInt16(Session["parentLevelId"]) + ",");
                userSelection.Append("@UserGroupName=" + Session["UserGroupName"].ToString());

                String strRedirect = "<script language=\"javascript\">";
                // The script targets window.opener.parent, so it only has an effect when this page
                // was opened as a popup by the scheduling page.
                strRedirect += "{window.opener.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + (userSelection) + "'; window.opener.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]).ToString() + "';}";
                strRedirect += "self.close();";
                strRedirect += "</script>";
                Response.Write(strRedirect);
            }
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
    }
    protected void IDTest1_Click(object senser, EventArgs e)
    {
        if (hdnReportFilters.Value != "")
        {
            string userFilters = hdnReportFilters.Value;
            string[] arrFilters = new string[50];
            string[] arrFiltersValues = new string[50];
            arrFilters = userFilters.Split(',');

            for (int i = 0; i < arrFilters.Length; i++)
            {
                string[] arrFiltersValues1 = new string[5];
                arrFiltersValues1 = arrFilters[i].Split('=');
                arrFiltersValues[i] = arrFiltersValues1[1];
            }
            String str = "";

            str += "<script language='javascript'>";
            str += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
            str += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
            str += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
            str += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
            str += "document.getElementById('ctl00_TA_uc_Header1_RptLogoHeader').style.display = 'none';";
            str += "document.getElementById('ctl00_BodyContentPHRpt_TimePeriod').style.display = 'none';";

            str += "</script>";

            Page.RegisterStartupScript("Script", str);


            btnSave.Visible = true;
            btn_View.Visible = false;
            btnBack.Visible = true;
            IDTest1.Visible = false;
        }
    }
    /// <summary>
    /// Registers a client script that closes the popup window. No server state is changed.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        String strRedirect = "<script language='javascript'>";
        strRedirect += "window.close();";

        strRedirect += "</script>";
        Page.RegisterStartupScript("close report window", strRedirect);
    }
    /// <summary>
    /// Binds the reporting-person list with Name as the text and employee_id as the value. If the
    /// query returns no rows, the list is left unbound.
    /// </summary>
    void fillReportingddl()
    {
        DataSet ds = new DataSet();

        ds = objEmployee.SelectReportingPerson_Angler();


        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            ddl_ReportingToNew.DataSource = ds;
            ddl_ReportingToNew.DataTextField = "Name";
            ddl_ReportingToNew.DataValueField = "employee_id";
            ddl_ReportingToNew.DataBind();
        }
    }

    /// <summary>
    /// Same binding as fillReportingddl, but for the leave-sanctioning authority list.
    /// </summary>
    void fillSanctioningddl()
    {
        DataSet ds = new DataSet();

        ds = objEmployee.SelectSanctioningPerson_Angler();

        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            ddl_LeaveSancAuthorityNew.DataSource = ds;
            ddl_LeaveSancAuthorityNew.DataTextField = "Name";
            ddl_LeaveSancAuthorityNew.DataValueField = "employee_id";
            ddl_LeaveSancAuthorityNew.DataBind();
        }


    }
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        // Two non-breaking spaces are placed before the localized text to pad the link button.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);

    }
    /// <summary>
    /// Checks the view right for page id 44 and the user's group. No rights row sends the user to
    /// ReportsLandingPage.aspx. A null or 1 value in viewPrv shows the View button, and any other
    /// value hides it.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(44, Convert.ToInt32(Session["userGroup_Id"]),"viewPrv");

        if ((ds_Checkuser.Tables[0].Rows.Count) > 0)
        {
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value) || (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
                btn_View.Visible = true;
            }
            else
            {
                btn_View.Visible = false;
            }
        }
        else
        {
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
}
