/*
 * Builds the year closure report filter page. On each load it checks view rights, sets captions
 * and client alert text from the user's language resources, and on the first request fills the
 * category, type, designation and year dropdowns. Clicking View turns the chosen filters into a
 * query string and writes a script that opens the report viewer page in a new window. For users
 * the rights check marks as individual, the employee filters are hidden and the report is limited
 * to the employee code held in session.
 */
#region NameSpaces

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using System.Globalization;
using System.Resources;
using System.Threading;

using System.Data.SqlClient;
#endregion

public class Reports_TA_UI_Report_YearClosure : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();

    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Recreated on every Page_Load before LoadStrings runs, so it always matches the session's
    /// current language.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
   
    /// <summary>
    /// Set in every Page_Load and read in btn_View_Click, which runs after Page_Load in the same
    /// request, so the value is always current when the report is built.
    /// </summary>
    int intIndividualUser;

    protected Label lblYearClosureReport;
    protected SiteMapPath site;
    protected Label lblFilter;
    protected Label lbl_Mandatory;
    protected Label lblEmpSwipe;
    protected TextBox txtSwipeCard;
    protected AjaxControlToolkit.AutoCompleteExtender acSwipeCardNo;
    protected HiddenField Hidden1;
    protected HiddenField Hidden2;
    protected HiddenField hdnReportFilters;
    protected HiddenField hdnReportType1;
    protected HiddenField hdnCompanyId1;
    protected Label lblEmployeeName;
    protected TextBox txtEmployeeName;
    protected Label lblEmployeeId;
    protected TextBox txtEmployeeId;
    protected Label lblEmpCategory;
    protected DropDownList ddlEmpCatagory;
    protected Label lblEmpType;
    protected DropDownList ddlEmpType;
    protected Label lblDesignation;
    protected DropDownList ddlDesignation;
    protected Label lblGender;
    protected DropDownList ddlGender;
    protected HtmlGenericControl divEmployeeDetails;
    protected Label lblYear;
    protected DropDownList ddlYear;
    protected UserControls_TA_uc_OrganizationLevels ucOrganizationLevel;
    protected PlaceHolder PlaceHolderYearClosure;
    protected UpdatePanel upOrgLevel;
    protected RadioButton rbtNormalReport;
    protected RadioButton rbtGraphReport;
    protected LinkButton btn_View;
    protected ValidationSummary ValidationSummary1;
    protected Button IDTest1;

    /// <summary>
    /// Handles the Load event of the Page control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first, before any session values are read here.
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // Runs only on the first request, not on postbacks.
            CheckPages(0);
        }

        // The resource base name comes from the session language, so every caption and alert
        // follows the user's chosen language.
        string strKey = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strKey, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Needs rm and ci set first, because every caption is looked up through them.
        LoadStrings(ci);

        string strScript = "";
        strScript += "<script language='javascript'>";
        // The localized messages are placed inside single-quoted JavaScript literals, which are
        // passed to client functions that show length and year-selection alerts.
        strScript += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strScript += "SetAlertMessages('" + rm.GetString("Alert_SelectYear", ci) + "');";
        strScript += "</script>";

        // Registered under a fixed key, so the alert script is added only once per page render.
        Page.RegisterStartupScript("SetAlertMessages", strScript);
      
        // Can end the request with a redirect when the user group has no rights row for this
        // report.
        UserRights();

        if (!Page.IsPostBack)
        {
            objClassCommon.menu("ExportReport", "70");
            BindingEmployeeCategoryandType();
           
            FillDesignation();
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            fillYearDetails();
            // Whenever a parent level is stored in session, it is cleared, so a new visit starts
            // without a previously chosen organization level.
            if (Session["parentLevelId"] != null || Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                Session["parentLevelId"] = null;
            }
        }
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString((Session["UserGroupName"])));
        // Individual users lose the organization-level controls and the employee, name and card
        // filters; btn_View_Click then uses their own employee code instead.
        if (intIndividualUser >= 1)
        {
            PlaceHolderYearClosure.Controls.Clear();
            divEmployeeDetails.Visible = false;
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }
    }


    #region LoadStrings

    private void FillDesignation()
    {
        DataSet ds1 = new DataSet();
        ds1 = objEmployee.select_CommonDesignation();
        if (ds1 != null)
        {
            // When the query returns no rows, binding is skipped and the dropdown keeps whatever
            // items it already has.
            if (ds1.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = ds1;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            // Safe to dispose here because DataBind has already copied the rows into list items.
            ds1.Dispose();
            foreach (ListItem item in ddlDesignation.Items)
            {
                // The title attribute gives each entry a tooltip with its full text, useful when
                // long names are cut off by the dropdown width.
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
     
        ds = objEmployee.SelectCategoryDetailsEmployee("");
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";                
                ddlEmpCatagory.DataBind();
            }
            ds.Dispose();
            foreach (ListItem item in ddlEmpCatagory.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }        

        DataSet ds1 = new DataSet();
              
        ds1 = objEmployee.SelectTypeDetailsEmployee("");
        if (ds1 != null)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds1;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds1.Dispose();
            foreach (ListItem item in ddlEmpType.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    private void fillYearDetails()
    {
        DataSet ds1 = new DataSet();
        ds1 = objYearSettingsEventData.GetAllYearSettings();
        ddlYear.DataSource = ds1;
        ddlYear.DataValueField = "YearSettings_Id";
        ddlYear.DataTextField = "YearSetting";
        ddlYear.DataBind();
        ListItem listBigItem = new ListItem();
        listBigItem.Value = "-Select-";
        listBigItem.Text = "-Select-";
        // The "-Select-" entry goes in after binding so it sits at index 0 as the default;
        // btn_View_Click reads this value as no year chosen.
        ddlYear.Items.Insert(0, listBigItem);
        foreach (ListItem item in ddlYear.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }
    /// <summary>
    /// Reapplies the tooltips at PreRender, after any later rebinding in the same request, so the
    /// designation entries still carry a title when rendered.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
        foreach (ListItem curItem in ddlDesignation.Items)
        {
            curItem.Attributes.Add("title", curItem.Text);
        }

    }
    /// <summary>
    /// Loads the strings.
    /// </summary>
    /// <param name="ci">The ci.</param>
    private void LoadStrings(CultureInfo ci)
    {
        #region English
        // Two non-breaking spaces pad the button caption away from its left edge.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);        
        lblYearClosureReport.Text = rm.GetString("Report_Year_Closure_Header", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblYear.Text = rm.GetString("PayrollProcess_Year", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        // These index writes need the first item of each dropdown to exist; gender needs three
        // items, read in order as both, male, female.
        ddlEmpCatagory.Items [0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender",ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci); ;
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male",ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female",ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All",ci);
         lblFilter.Text = rm.GetString("lblFilter", ci);
         lbl_Mandatory.Text = rm.GetString("IndicatesMandatoryFields", ci);        
        #endregion

      
    }
    #endregion LoadStrings

    /// <summary>
    /// Users the rights.
    /// </summary>
    private void UserRights()
    {
        // 70 is the same report id passed to the menu call in Page_Load.
        ds_Checkuser = objCheckUser.checkRights(70, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null viewPrv counts as permission, so only an explicit value other than 1 hides
            // the View button.
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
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
            // No rights row for this user group means no access at all, so the user is sent back
            // to the reports landing page.
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    /// <summary>
    /// Handles the Click event of the btn_View control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void btn_View_Click(object sender, EventArgs e)
    {


        string YearSettingsId;
        int EmpCategory = 0, EmpType = 0;

        // The "-Select-" placeholder becomes an empty YearSettingsId, so the viewer receives
        // "&YearSettingsId=" with no value.
        if (ddlYear.SelectedItem.Value == "-Select-")
        {
            YearSettingsId = "";
        }

        else
        {
            YearSettingsId = ddlYear.SelectedItem.Value;
        }
        try
        {
            // Only builds the report when all page validators pass; otherwise nothing is written.
            if (Page.IsValid)
            {
                DataTable dsHeaders = new DataTable();
                dsHeaders = hdrTable.CreateHeader();
                dsHeaders.TableName = "Header";
                DataRow dr = dsHeaders.NewRow();
                dr["Link"] = 1;
                dr["Hdr1"] = "Example Pharma Corporation";
                dr["Hdr2"] = "EXAMPLE";
                dr["Address1"] = "HeadOffice";
                dr["Address2"] = "Sample City";
                dr["ReportName"] = "Year Closure Report";
                // A selected value of 0 means no category filter; the value must parse as an
                // integer or the conversion throws and the catch below handles it.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                {
                    EmpCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                }
                else
                {
                    EmpCategory = 0;
                }
                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                {
                    EmpType = Convert.ToInt32(ddlEmpType.SelectedValue);
                }
                else
                {
                    EmpType = 0;
                }

                string EmpName = string.Empty;

                string Level = string.Empty;
                string EmployeeId = string.Empty;
                // For individual users the name and level filters are emptied and the employee id
                // is taken from session, so typed input cannot widen the report.
                if (intIndividualUser >= 1)
                {
                    EmpName = string.Empty;
                    Level = string.Empty;
                    EmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    txtEmployeeName.Text.ToString();
                    EmployeeId = txtEmployeeId.Text.Trim().ToString();
                    // Doubles single quotes, then turns each space into %, so a name like "Ann
                    // O'Neil" becomes "Ann%O''Neil", a wildcard pattern matching any text between
                    // the words.
                    EmpName = txtEmployeeName.Text.Replace("'", "''");
                    EmpName = EmpName.Replace(' ', '%');
                    // The level list is derived from the parent level and level rights stored in
                    // session.
                    Level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }
                
                string strSwipeCard = "";                

                // The card number is trimmed and its single quotes doubled, the same quoting used
                // for the name.
                strSwipeCard =   txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
                                
                StringBuilder sb = new StringBuilder();
                sb.Append("<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>");
                sb.Append("<meta http-equiv='X-UA-Compatible' content='IE=edge' />");
                sb.Append("<script language='javascript'>");
                // Date and shift parameters are sent empty or as 0 because this report filters by
                // year; free-text values are URL-escaped so characters such as & or spaces don't
                // break the query string.
                sb.Append("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=" + "YearClosure" + "&dtFrom=" + "&dtTo=" +
                               "&empid=" + Uri.EscapeDataString(EmployeeId) + "&shft=0&EmpName=" + Uri.EscapeDataString(EmpName) + "&Level=" + Level +
                                "&EmpCategory=" + EmpCategory + "&EmpType=" + EmpType +
                                "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) +
                                "&UserGroupName=" + Uri.EscapeDataString(Convert.ToString(Session["UserGroupName"])) +
                                "&GradeLevel=" + Uri.EscapeDataString(Convert.ToString(Session["GradeLevel"])) +
                                "&YearSettingsId=" + YearSettingsId +
                                "&SwipeCard=" + Uri.EscapeDataString(strSwipeCard)
                                +
                                "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) +
                                "&Gender=" + ddlGender.SelectedValue +
                                "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');");

                sb.Append("</script>");
                // The script is written straight into the response ahead of the page markup; the
                // browser runs it to open the viewer in a 1000 by 600 popup.
                Response.Write(sb);
                
            }
        }
        catch (Exception ex)
        {
            // Any failure while building the request, such as a non-numeric dropdown value, is
            // written to the response as the exception text instead of opening the viewer.
            Response.Write(ex);
        }
    }
}
