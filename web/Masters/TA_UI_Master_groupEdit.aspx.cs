/*
 * Edits an existing user group. On first load it fills the name box and the option controls from
 * the query string. On save it turns the controls back into 0/1 flags and writes them with an
 * update call keyed by the group id kept in session. Page_Load must run first on every request,
 * because it rebuilds the resource manager and culture that the change handler, the save button's
 * confirm text and the success alert all read. Users whose group lacks the modify right are sent
 * back to the group list.
 */
using System;
using System.Data;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Masters_TA_UI_Master_groupEdit : Base.BasePage
{
    userRightsEventData usrRights = new userRightsEventData();
    cls_Common objcommon = new cls_Common();

    /// <summary>
    /// Rebuilt in every Page_Load, because page fields start empty on each request, including
    /// postbacks.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Zero hides the past-day leave approval option; any other value leaves it shown.
    /// </summary>
    int payrollConfig;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string names the resource set to load, so labels and messages
        // follow the user's chosen language.
        rm = new ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

       
        if (!Page.IsPostBack)
        {
            LoadStrings(ci);
            base.CheckPages(228);
            txt_groupName.Focus();
            if (Request.QueryString["gid"] != null)
            {
                // Convert.ToInt16 throws for a non-numeric gid or one outside -32768..32767. The
                // id is kept in session because the save postback does not read the query string.
                int gid = Convert.ToInt16(Request.QueryString["gid"]);
                Session["gid"] = gid;
                txt_groupName.Text = usrRights.selectUserGroupName(gid);
                // Item 0 is the Yes option and item 1 the No option (see LoadStrings). The
                // checkbox label also switches between its individual and group wording to match.
                if (Request.QueryString["IndUsers"] == "True")
                {
                    rbtnIndUsers.Items[0].Selected = true;
                    string rbScript1 = "<script>CheckUser();</script>";
                    cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission_Individual", ci);
                    Page.RegisterStartupScript("test", rbScript1);
                }
                else
                {
                    cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission", ci);

                    rbtnIndUsers.Items[1].Selected = true;
                }
                if (Request.QueryString["hasSpecialRights"] == "True")
                {
                    cbSpecialRights.Checked = true;
                }
                // Kept in step with the save handler: "True" selects item 1 (Reporting To
                // Mapping), and item 1 saves as 1, so the choice survives a reload.
                if (Request.QueryString["ReportsBasedOn"] == "True")
                {
                    rblReportsBasedOn.Items[1].Selected = true;
                }
                else
                {
                    rblReportsBasedOn.Items[0].Selected = true;
                }

                if (Request.QueryString["AllowLeaveApprovalPastEntry"] == "True")
                {
                    cbAllowLeaveApprovalPastEntry.Checked = true;
                }
            }
            objcommon.menu("Previlege", "21");
            CheckUserRights();
        }
        // Set on every request so postbacks keep it. Client validation must pass and the user must
        // confirm; otherwise the script returns false and no postback happens.
        btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";


        if (ViewState["payrollConfig"] != null)
        {
            payrollConfig = (int)ViewState["payrollConfig"];
        }
        else
        {
            payrollConfig = objcommon.CheckPageExistsInLicense(185);
        }
        if (payrollConfig == 0)
        {
            divAllowLeavePastEntry.Style.Add("display", "none");
        }
    }

    private void CheckUserRights()
    {
        Cls_CheckUser objUsers = new Cls_CheckUser();
        DataSet ds_Master;
        // An empty first table means the signed-in user's group lacks the modifyPrv right for code
        // 21, so the page redirects to the group list.
        ds_Master = objUsers.checkRights(21, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Master.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TA_UI_Master_groupView.aspx");
        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_groupView.aspx");
    }
    protected void rbtnIndUsers_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        if (Convert.ToString(rbtnIndUsers.SelectedValue) == "Yes")
        {
            cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission_Individual", ci);
        }
        else
        {
            cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission", ci);
        }
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        DataSet dsUserName = new DataSet();
        int indUsers = 0;
        int hasSpecialRights = 0;
        int ReportsBasedOn = 0;
        int AllowLeaveApprovalPastEntry = 0;

        // Each control becomes a 0/1 flag. For example, Yes under individual users plus a ticked
        // special-rights box gives indUsers 1 and hasSpecialRights 1.
        if (rbtnIndUsers.Items[0].Selected == true)
        {
            indUsers = 1;
        }
        if (cbSpecialRights.Checked == true)
        {
            hasSpecialRights = 1;
        }
        if (rblReportsBasedOn.Items[1].Selected == true)
        {
            ReportsBasedOn = 1;
        }

        if (cbAllowLeaveApprovalPastEntry.Checked == true)
        {
            AllowLeaveApprovalPastEntry = 1;
        }

        // Single quotes in the name are doubled and the result trimmed before the "U" update for
        // the session group id; the save time is the server's local clock.
        usrRights.insertUserGroup("U", Convert.ToInt16(Session["gid"]), Convert.ToString(txt_groupName.Text.Replace("'", "''").Trim()), 0, indUsers, hasSpecialRights, Convert.ToString(Session["EmpAutoID"]), System.DateTime.Now, ReportsBasedOn, AllowLeaveApprovalPastEntry);

        // location.replace swaps the current history entry for the list page, so going back after
        // the alert does not return to this form.
        string strScript = "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');location.replace('TA_UI_Master_groupView.aspx');";
        ClientScript.RegisterStartupScript(GetType(), "alertBox", strScript, true);
    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_GroupName.Text = rm.GetString("AddGroups_GroupName", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        Req_LeaveType.ErrorMessage = rm.GetString("Validator_AddGroups_GroupName", ci);
        lbl_HeaderAddGroups.Text = rm.GetString("Menu_Masters_UserGroups", ci);
        lblIndividualUser.Text = rm.GetString("Individual_Users", ci);
        lblSpecialRights.Text = rm.GetString("Special_Rights", ci);
        cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        rbtnIndUsers.Items[0].Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnIndUsers.Items[1].Text = rm.GetString("ShiftSetting_No", ci);
        // These three texts are fixed English strings rather than resource lookups, so they do not
        // change with the session language.
        rblReportsBasedOn.Items[0].Text = "Level Rights";
        rblReportsBasedOn.Items[1].Text = "Reporting To Mapping";
        cbAllowLeaveApprovalPastEntry.Text = "Allow Leave Approval for past days";
        lblImportNote.Text = rm.GetString("Field_ImportantNote", ci);
    }
}
