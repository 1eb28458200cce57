/*
 * Serves a movements report page. Each request it picks the resource set named by the session
 * language, localizes the labels, checks view rights for page 234, and turns the date and time
 * text boxes into the page fields strFromdate, strTodate, strInTime and strOutTime. GridBinding
 * reads those fields when View is clicked and the validators pass, so the work in Page_Load must
 * come before the click handler. GridBinding passes the fields and the filter controls to
 * SelectMovementsEntryReport and keeps the first result table in ViewState under "AllSwipes".
 * Page_Load hands that table back to the grid on later postbacks. The two export handlers use the
 * same table to pick a font size, then write the grid as PDF or XLS through the exporter.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Globalization;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using DevExpress.Web;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;


public partial class Reports_TA_UI_XGReportMovementsEntry : Base.BasePage
{

    #region Declaration
    
    /// <summary>
    /// Helper objects for report levels, dates and menus, report queries, user rights and employee
    /// lookups; a new set is made for each page instance.
    /// </summary>
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();

    GetReports objGetReport = new GetReports();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Converted from-date string; set in Page_Load and GetTimes, read by GridBinding.
    /// </summary>
    string strFromdate ;
    string gstrDateFormat;
    string strTodate;
    /// <summary>
    /// Script text for the alert message functions; it is built up in Page_Load by appending only.
    /// </summary>
    string strSetAlert = "";
    /// <summary>
    /// Start and end times of the report window; GetTimes sets them to the text box values or to
    /// whole-day defaults.
    /// </summary>
    string strInTime;
    string strOutTime;
    DataSet dsMovementsEntry = new DataSet();
    /// <summary>
    /// Resource manager and culture; Page_Load sets both before any other method reads them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    string strEmployeeId;
    string strEmployeeName;
    int levelId;

    /// <summary>
    /// Result of CheckIndividualUser for the session's user group; GridBinding treats 1 or more as
    /// a user limited to their own employee id.
    /// </summary>
    int intIndividualUser;
    string UserGroupName;

    #endregion


    #region "Page Events"

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // The grid's stylesheet path comes from the session, so each user's theme applies on every
        // request.
        movementsentryASPxGridView1.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        string activeLang = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session language string, looked up in the
        // App_GlobalResources assembly; LoadStrings and every alert below depend on it.
        rm = new ResourceManager(activeLang, System.Reflection.Assembly.Load("App_GlobalResources"));

        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Menu setup, format hidden fields and default dates happen only on the first request; on
        // postbacks the text boxes keep what the user typed.
        if (!IsPostBack)
        {
            CheckPages(234);
            objCommon.menu("Shift", "234");            
            // The hidden fields pass the session's date and time formats to the client-side
            // checks.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            Hidden2.Value = Convert.ToString(Session["ITimeFormat"]);
            // Defaults the range to the current month: the from-date is the month start from
            // objCommon and the to-date is today. Both are formatted with MDateFormat.
            this.txtFromDate.Text  = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());
            this.txtToDate.Text  = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }

        // Rights are checked on every request, postbacks included; a user without view rights is
        // redirected before any query runs.
        UserRights();

        // Passes the localized date and time messages to the client function SetAlertCheckDate as
        // quoted string arguments.
        strSetAlert += "<script language='javascript'>";
        strSetAlert += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "','" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToTime", ci) + "','" + rm.GetString("Alert_EnterFromTime", ci) + "');";
        strSetAlert += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strSetAlert);

        // A second startup script under its own key adds the max-length and date-required messages
        // to the client functions.
        strSetAlert += "<script language='javascript'>";
        strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strSetAlert += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";

        strSetAlert += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strSetAlert += "</script>";
        Page.RegisterStartupScript("SetMaxLengthAlertMessages", strSetAlert);

        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));

        // The dropdowns are filled once; view state keeps their items and selections on postbacks.
        if (!IsPostBack)
        {
        FillDesignation();
        BindingEmployeeCategoryandType(); 
        fillShift();
        }

        // The date format must be set before the conversions below and before GetTimes, which also
        // uses gstrDateFormat.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

		#region NewChanges
        strFromdate = this.txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

        strTodate = this.txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        #endregion

        // Sets strInTime and strOutTime, which GridBinding sends as the time window.
        GetTimes();

        //Added for login with no employee
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        
        #region Datatable ViewState
        // When a result table is in view state, the grid gets its rows back without a new query,
        // and the exports stay enabled; with no table, both export buttons are disabled.
        if (this.ViewState["AllSwipes"] != null)
        {

            this.movementsentryASPxGridView1.DataSource = this.ViewState["AllSwipes"] as DataTable;
            this.btnExportToResponse.Enabled =  true ;
            this.btnExportToExcel.Enabled =  true ;
        }
        else
        {
            this.btnExportToResponse.Enabled =  false;
            this.btnExportToExcel.Enabled = false;
        }
        #endregion

    }
    #endregion

    #region UserRights
    /// <summary>
    /// Calls checkRights for page 234, the session's user group and "viewPrv". A null result, a
    /// result with no tables, or a first table with no rows sends the user to
    /// ReportsLandingPage.aspx.
    /// </summary>
    private void UserRights()
    {
        DataSet ds2 = new DataSet();
        ds2 = objCheckUser.checkRights(234, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds2 != null && ds2.Tables.Count > 0)
        {
            if (ds2.Tables[0].Rows.Count == 0)
            {
                Response.Redirect("ReportsLandingPage.aspx");
            }
        }
        else
        {
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    #endregion

    #region LoadStrings

    /// <summary>
    /// Sets every caption from the resource set with the given culture. It indexes ddlGender items
    /// 0 to 2 and ddlDesignation item 0, so those items must already exist in the markup.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        lblEmployeeDetailsReport.Text = rm.GetString("Report_XtraGrid_AllSwipes", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);

        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);


        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblFromTime.Text = rm.GetString("AllSwipes_FromTime", ci);
        lblToTime.Text = rm.GetString("AllSwipes_ToTime", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);

        // Button captions start with two non-breaking spaces, which put a gap before the text.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);        

        lblExportPrinting.Text = rm.GetString("Caption_ExportPrintingMode", ci);
        rbtnPortrait.Text = rm.GetString("Caption_Portrait", ci);
        rbtnLandscape.Text = rm.GetString("Caption_Landscape", ci);
        btnCustWindow.Text = "&nbsp;&nbsp;" + rm.GetString("Caption_ShowCustomizationWindow", ci);
        btnExportToResponse.Text = "&nbsp;&nbsp;" + rm.GetString("Export_To_PDF", ci);        
        btnExportToExcel.Text = "&nbsp;&nbsp;" + rm.GetString("Caption_ExportToXLS", ci);
        butBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        //lbl_DateFilter
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
    }
   #endregion
    #region ExportToResponse & Excel

   
    /// <summary>
    /// Writes the grid to the response as PDF. It reads the table from ViewState "AllSwipes", which
    /// is there only after a search found rows, and that is also the only time this button is
    /// enabled. Tables with 12 or fewer columns export at font size 5; wider ones use size 3, so 14
    /// columns gives size 3. Landscape is used unless Portrait is checked.
    /// </summary>
    protected void btnExportToResponse_Click(object sender, EventArgs e)
    {
        DataTable dtAllSwipes = new DataTable();
        dtAllSwipes = this.ViewState["AllSwipes"] as DataTable;
        if (dtAllSwipes.Columns.Count <= 12)
        {
            this.ASPxGridViewExporter1.Styles.Header.Font.Size = 5;
            this.ASPxGridViewExporter1.Styles.Cell.Font.Size = 5;
             
        }
        if (dtAllSwipes.Columns.Count > 12)
        {
            this.ASPxGridViewExporter1.Styles.Header.Font.Size = 3;
            this.ASPxGridViewExporter1.Styles.Cell.Font.Size = 3;
        }
        if (rbtnPortrait.Checked)
        {
            ASPxGridViewExporter1.Landscape = false;
        }
        else
        {
            ASPxGridViewExporter1.Landscape = true;
        }
        ASPxGridViewExporter1.WritePdfToResponse();
    }

    /// <summary>
    /// Same as the PDF export, with the same font-size rule by column count and the same
    /// orientation choice, but the grid is written as XLS.
    /// </summary>
    protected void btnExportToExcel_Click(object sender, EventArgs e)
    {
        DataTable dtAllSwipes = new DataTable();
        dtAllSwipes = this.ViewState["AllSwipes"] as DataTable;
        if (dtAllSwipes.Columns.Count <= 12)
        {
            this.ASPxGridViewExporter1.Styles.Header.Font.Size = 5;
            this.ASPxGridViewExporter1.Styles.Cell.Font.Size = 5;
             
        }
        if (dtAllSwipes.Columns.Count > 12)
        {
            this.ASPxGridViewExporter1.Styles.Header.Font.Size = 3;
            this.ASPxGridViewExporter1.Styles.Cell.Font.Size = 3;
        }
        if (rbtnPortrait.Checked)
        {
            ASPxGridViewExporter1.Landscape = false;
        }
        else
        {
            ASPxGridViewExporter1.Landscape = true;
        }
        ASPxGridViewExporter1.WriteXlsToResponse();
    }

    #endregion

    #region Validations

    //********************************** Date Validations *************************************

    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        // Server validator for the from-date. It accepts today or any past date: a from-date of
        // tomorrow gives ts.Days of 1, so it is rejected with a message. Any conversion or parse
        // error is caught and marks the field invalid without a message.
        try
        {
            #region NewChanges
            strFromdate = this.txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            #endregion

            DateTime todate = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime fromdate = DateTime.Parse(strFromdate);
            TimeSpan ts = fromdate.Subtract(todate);
            int days = ts.Days;

            if (days <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_SelectvalidFromDate",ci));
                e.IsValid = false ;
            }

        }
        catch
        {
            e.IsValid = false;
        }
    }

    /// <summary>
    /// Validates the to-date the same way, against today: a date after today is rejected with the
    /// to-date message. Parse errors make it invalid without a message.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            #region NewChanges
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = this.txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            #endregion

            DateTime todate = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime fromdate = DateTime.Parse(strTodate);
            TimeSpan ts = fromdate.Subtract(todate);
            int days = ts.Days;

            if (days <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_SelectvalidToDate", ci));
                e.IsValid = false;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }

    /// <summary>
    /// Checks that the to-date is not before the from-date. Equal dates give 0 days and pass; a
    /// from-date of the 10th with a to-date of the 9th gives -1 and fails with a message. Any parse
    /// error makes it invalid.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = this.txtFromDate.Text;
            strTodate = this.txtToDate.Text;

            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime todate = DateTime.Parse(strTodate);
            DateTime fromdate = DateTime.Parse(strFromdate);
            TimeSpan ts = todate.Subtract(fromdate);
            int days = ts.Days;

            if (days >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }

    #endregion
    
    #region btn_Click Event

    /// <summary>
    /// Page.IsValid includes the three date validators above. GridBinding runs only when they all
    /// pass, using the fields Page_Load prepared.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        if (this.Page.IsValid)
        {
            GridBinding();
        } 
    }
    #endregion

    #region GetTimes
    /// <summary>
    /// A blank from-time becomes "12:00:00 AM" and a blank to-time becomes "11:59:59 PM", so an
    /// empty time box covers the whole day. Both dates are converted again with gstrDateFormat, so
    /// that field must be set first.
    /// </summary>
    private void GetTimes()
    {
        if (txtFromTime.Text != string.Empty )
        {
            strFromdate = this.txtFromDate.Text;
            strInTime = txtFromTime.Text;
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        }
        else
        {
            strFromdate = this.txtFromDate.Text ;
            strInTime = "12:00:00 AM";
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        }
        if (txtToTime.Text != string.Empty)
        {
            strTodate = this.txtToDate.Text;
            strOutTime = txtToTime.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        }
        else
        {
            strTodate = this.txtToDate.Text;
            strOutTime = "11:59:59 PM";
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        }

    }
     #endregion

    #region GridBinding
   
    
    private void GridBinding()
    {
        // Time order is checked only when both times are entered; a from-time of 18:00 with a
        // to-time of 09:00 shows a message and returns, leaving the grid as it was.
        if (txtFromTime.Text != "" && txtToTime.Text != "")
        {
            if (Convert.ToDateTime(txtFromTime.Text) > Convert.ToDateTime(txtToTime.Text))
            {
                Message(rm.GetString("Alert_FromTimeGreater", ci));
                return;
            }
        }
        
        
        // Local copies of the dates and times that Page_Load computed for this request.
        string curfromdate = strFromdate;
        string curtodate = strTodate;
        string curintime = strInTime;
        string curouttime = strOutTime;
        int curshiftid = 0;
        string strLevelCode = string.Empty;
        string empname = string.Empty;
       

        string emp_id = string.Empty;


        // A user limited to their own employee id searches with the session's employee code only;
        // name and level code stay empty.
        if (intIndividualUser >= 1)
        {
            strLevelCode = string.Empty;
            empname = string.Empty;
            emp_id = Convert.ToString(Session["EmployeeCodeId"]);
        }
        else
        {
            // For other users, single quotes in the name are doubled and spaces become '%', so "A
            // B" is sent as "A%B". The level code comes from getNodes using the session's parent
            // level id and level rights.
            emp_id = txtEmployeeId.Text.Trim().ToString();
            empname = txtEmployeeName.Text.Replace("'", "''");
            empname = empname.Replace(' ', '%');
            strLevelCode = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
        }
        // Category and type values come from the bound id columns and must be integers.
        int empcategoryid = Convert.ToInt32(ddlEmpCatagory.SelectedValue.ToString());
        int emptypeid = Convert.ToInt32(ddlEmpType.SelectedValue.ToString());
        UserGroupName = Convert.ToString(Session["UserGroupName"]);
        string accesslevel = Convert.ToString(Session["GradeLevel"]);

        // The card number is trimmed and its single quotes are doubled, like the name.
        string cardno = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
        strEmployeeId = txtEmployeeId.Text.Trim();
        strEmployeeName = txtEmployeeName.Text.Trim();

        int levelid;
        // The level id falls back to 0 when the session has no parent level id.
        if (Session["parentLevelId"] != null)
        {
            levelid = Convert.ToInt16(Session["parentLevelId"].ToString());
        }
        else
        {
            levelid = 0;
        }

        string designation = ddlDesignation.SelectedValue;
        string gender = ddlGender.SelectedValue;

        // The designation value is parsed as an integer. The shift id and the last four arguments
        // are sent as fixed zero values.
        dsMovementsEntry = objGetReport.SelectMovementsEntryReport(emp_id, strLevelCode, curfromdate, curtodate, empname, curshiftid, empcategoryid,emptypeid,
            UserGroupName, accesslevel,cardno, levelid, Convert.ToInt32(designation), gender, curintime, curouttime,0,"0", 0, 0);

        // Clears the grid, the stored table and the exports before the result is checked. A search
        // with no rows therefore shows an empty grid, and later postbacks do not bring back the
        // old rows.
        btnExportToResponse.Enabled = false;
        btnExportToExcel.Enabled = false;
        movementsentryASPxGridView1.DataSource = null;
        this.ViewState["AllSwipes"] = null;
        movementsentryASPxGridView1.DataBind();
        // The grid is bound, the table is stored and the exports are enabled only when the first
        // table has at least one row.
        if (dsMovementsEntry != null && dsMovementsEntry.Tables.Count > 0 && dsMovementsEntry.Tables[0].Rows.Count > 0)
        {
            movementsentryASPxGridView1.DataSource = dsMovementsEntry.Tables[0];
            this.ViewState["AllSwipes"] = dsMovementsEntry.Tables[0];
            movementsentryASPxGridView1.DataBind();
            btnExportToResponse.Enabled = true;
            btnExportToExcel.Enabled = true;
        }
    }
    
    #endregion

    #region butBack_Click
    /// <summary>
    /// Returns to the report list page.
    /// </summary>
    protected void butBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_XtraGridMain.aspx");
    }

    #endregion
 
    #region FillDesignation
    /// <summary>
    /// Binds designations as TitleName/TitleId only when the first table has rows. Every item gets
    /// a title attribute equal to its text, so the browser shows it as a tooltip.
    /// </summary>
    private void FillDesignation()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_CommonDesignation();
        if  (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = ds;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            ds.Dispose();

            foreach (ListItem li in ddlDesignation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    #endregion
    #region BindingEmployeeCategoryandType

    /// <summary>
    /// Fills the category and type dropdowns with the same pattern, passing an empty string to each
    /// lookup: bind when the first table has rows, then add a title tooltip to each item.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        // Bindig Employee category
        DataSet dsCategory = new DataSet();
        dsCategory = objEmployee.SelectCategoryDetailsEmployee("");

        if (dsCategory != null)
        {
            if (dsCategory.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dsCategory;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsCategory.Dispose();

            foreach (ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }

        // Binding Employee Type
        DataSet dsType = new DataSet();
        dsType = objEmployee.SelectTypeDetailsEmployee("");
        if (dsType != null)
        {
            if (dsType.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dsType;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dsType.Dispose();

            foreach (ListItem li in ddlEmpType.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }

    }
    #endregion

    /// <summary>
    /// Loads shifts for the session's user group and level rights. A row named "No Shift" gets the
    /// localized caption before binding. An "All" item with value "0" is then put at the top, and
    /// every item gets a title tooltip.
    /// </summary>
    public void fillShift()
    {
        ShiftEvenData objShift = new ShiftEvenData();
        DataSet ds = new DataSet();
        
        ds = objShift.SelectShift(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0);
        
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            switch (dr["Shift_Name"].ToString())
            {
                case "No Shift":
                    dr["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlShift.DataSource = ds;
                ddlShift.DataTextField = "Shift_Name";
                ddlShift.DataValueField = "Shift_Id";
                ddlShift.DataBind();
            }

            #region NeWAdd
                ListItem li;
                li = new ListItem();
                li.Value = "0";
                li.Text = rm.GetString("ExportData_All", ci);
                ddlShift.Items.Insert(0, li);
                foreach (ListItem li1 in ddlShift.Items)
                {
                    li1.Attributes.Add("title", li1.Text);
                }

             #endregion
    }
    /// <summary>
    /// The handler has no body, so it changes nothing about how columns are sorted.
    /// </summary>
    protected void movementsentryASPxGridView1_CustomColumnSort(object sender, DevExpress.Web.CustomColumnSortEventArgs e)
    {

    }




}
