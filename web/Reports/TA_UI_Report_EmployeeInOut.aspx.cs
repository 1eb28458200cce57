/*
 * Builds the employee in/out (muster roll) attendance report page. It gathers filters such as
 * employee, category, type, designation, gender, swipe card and a date range of at most 31 days.
 * It then opens a viewer window, shows the data in one of two on-page grids, exports it to a file,
 * or saves the filters for a scheduled e-mail. Every request reloads localized texts and view
 * rights and rebinds any grid whose data is held in ViewState; the first request also restores
 * filters from a schedule or from the session's saved filter string. The view, grid and export
 * handlers each run GetAndSetFieldValues to fill the page fields and then GetDataset, whose result
 * holds a data table plus a second table of per-day header text. Saved filters are one
 * comma-separated list of '@Name=value' pairs, so the positions btnSave_Click writes must match
 * those Page_Load and IDTest1_Click read back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using DevExpress.Web;
using System.Resources;
using System.Globalization;
using System.Threading;

public partial class Reports_TA_UI_Report_EmployeeInOut : Base.BasePage
{
    #region "User Defined Variables"
    /// <summary>
    /// Answers, per user group, whether the user is an individual user and which view rights they
    /// hold; Page_Load and UserRights cache both results in ViewState so the lookups run once per
    /// page visit.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();

    /// <summary>
    /// Resource manager for the language named in Session['Session_ActiveLanguage']. Page_Load
    /// rebuilds it on every request before any localized string is read, so LoadStrings and the
    /// alert script depend on that order.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Culture of the current thread, passed to every rm.GetString call so texts follow the
    /// thread's culture.
    /// </summary>
    private CultureInfo ci;

    /// <summary>
    /// Rights table returned by checkRights; UserRights reads the viewPrv column of its first row
    /// and keeps the whole set in ViewState.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Data source for the schedule filters, both report queries and the company header used in the
    /// export.
    /// </summary>
    private GetReports rptEmp = new GetReports();
    /// <summary>
    /// Builds the level list from the session's parent level and level rights.
    /// </summary>
    private Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Supplies the menu selection, the current month's start date and the conversion of entered
    /// dates from the session date format.
    /// </summary>
    private cls_Common objCommon = new cls_Common();
    private EmployeeEventData objEmployee = new EmployeeEventData();
    private HeaderInformation hdrTable = new HeaderInformation();
    /// <summary>
    /// Export file name without extension. GetDataset sets it from the report type, and
    /// btn_Export_Click uses it in the attachment header.
    /// </summary>
    string reportName = "";
    DataSet dsEmp = new DataSet();
    string empName = "";
    string empId = "";
    string Level = "";
    /// <summary>
    /// Script text that btn_View_Click appends to and then writes straight into the response.
    /// </summary>
    string strScript = "";
    string strReportType = string.Empty;
    /// <summary>
    /// Organisation level id from the session, held as text. GetDataset turns an empty value into
    /// '0' before converting it to a short.
    /// </summary>
    string ParenetLevelid = string.Empty;
    string strSwipeCard = "";
    string SelectedMonth = "";
    string SelectedYear = "";
    /// <summary>
    /// Numeric text passed to both queries as the employee auto id. GetAndSetFieldValues sets it
    /// only when Session['ReportsBasedOn'] exists, and GetDataset converts it with Convert.ToInt32,
    /// so it must hold digits by then.
    /// </summary>
    string strEmpAutoId = string.Empty;
    /// <summary>
    /// A value of 1 or more marks an individual user, who may only report on their own employee
    /// code. It is cached in ViewState as vs_intIndividualUser.
    /// </summary>
    int intIndividualUser;
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    int ColCount;
    int EndCount;
    int rowCountval;
    /// <summary>
    /// Worksheet name and title text for the Excel export, set by GetDataset.
    /// </summary>
    string sheetName;
    int rowIndex1;
    /// <summary>
    /// Inclusive length of the chosen range in days, computed by GetAndSetFieldValues. Each caller
    /// checks it against 31 again, because that method's early return does not stop the caller.
    /// </summary>
    int day;
    /// <summary>
    /// Selected category id, with 0 meaning no category filter; employeeType below follows the same
    /// rule.
    /// </summary>
    int employeeCategory;
    int employeeType;
    /// <summary>
    /// Date texts after conversion from the session date format; these values go to the queries and
    /// into the viewer URL.
    /// </summary>
    string strdtFromDate;
    string strdtToDate;
    DateTime dtFromDate1;
    DateTime dtToDate1;
    TimeSpan diff;
    #endregion "User Defined Variables"

    #region "Events"

    /// <summary>
    /// Runs on every request in this order: localization, the alert script, grid styles, rights,
    /// then rebinding any grid data kept in ViewState so the grids keep their rows across
    /// postbacks. After that it does either first-request setup or postback visibility, and finally
    /// applies the individual-user restrictions and converts the entered dates.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The page check and the menu selection only need to run once per page visit.
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objCommon.menu("Attendance Reports", "105"); // for master page         
        }

        #region " Get Language from session and create object from ResourceManager "

        // The session holds the resource base name, and the resources are loaded from the
        // App_GlobalResources assembly, so the language follows the session while formatting
        // follows the thread culture.
        string strPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strPath, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        #endregion " Get Language from session and create object from ResourceManager "
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Must run after rm and ci are set, because every label text is read through them.
        LoadStrings(ci); // Load all strings indicating to currentculture
        #region " Set Alerts "

        // Passes localized alert texts as quoted arguments to client-side validation functions.
        // The argument order must match each function's parameter order, so adding or moving a
        // string shifts every later message.
        string strAlert;
        strAlert = "<script language='javascript'>";
        strAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strAlert += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";
        strAlert += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) +
                        "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) +
                        "','" + rm.GetString("Alert_Entertime", ci) + "','" +
                        rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" +
                        rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strAlert += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strAlert);

        #endregion " Set Alerts "
        gvData.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        gvDataDetailed.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
       
        // May redirect to the reports landing page when no rights row exists, which ends this
        // request before the code below runs.
        UserRights();

        // Rebinding from ViewState on each request keeps a grid filled across postbacks such as
        // paging or export. clearControls nulls these keys to stop it.
        if (ViewState["musterSummary"] != null)
        {
            gvData.DataSource = ViewState["musterSummary"];
            gvData.DataBind();
        }
        if (ViewState["musterDetailed"] != null)
        {
            gvDataDetailed.DataSource = ViewState["musterDetailed"];
            gvDataDetailed.DataBind();
        }
        if (!IsPostBack)
        {
            // A Source query value marks popup mode; with Source=Email the date inputs, the view
            // row and the grid link are hidden and the save row is shown instead.
            if (Request.QueryString["Source"] != null)
            {
                #region "Reports Summary Screen"
                if (Convert.ToString(Request.QueryString["Source"]) == "Email")
                {
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                    lnkbtnGrid.Visible = false;
                }
                #endregion "Reports Summary Screen"
            }
            else
            {
                #region "Report Screen from Schedule Delivery"
                // Without a Source value the normal view mode is shown, and a client script hides
                // the element ctl00_BodyContentPH_Modifylevel once the page has loaded.
                string strScript1 = "";
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
                strScript1 = "";
                strScript1 += "<script language='javascript'>";
                strScript1 += "document.getElementById('ctl00_BodyContentPH_Modifylevel').style.display = 'none';";
                strScript1 += "</script>";
                Page.RegisterStartupScript("Script", strScript1);
                #endregion "Report Screen from Schedule Delivery"
            }

            // A ScheduleId refills the filters from a stored e-mail schedule. Row 0 of table 0
            // holds the filter columns, and row 0, column 0 of table 1 holds the report type.
            if (Request.QueryString["ScheduleId"] != null)
            {
                #region "Scheduled Report Parameters"

                #region Oninit for Set Parameters of Email Mode
                // Asks the client to run GethiddenValue after load so the hidden fields used in
                // e-mail mode are filled.
                string strSetScript = "<script language='javascript' type='text/javascript'>";
                strSetScript += "GethiddenValue();";
                strSetScript += " </script>";
                RegisterStartupScript("setScript", strSetScript);
                #endregion Oninit for Set Parameters of Email Mode

                DataSet dsReportFilter = new DataSet();
                dsReportFilter = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                // With no table or no row, the controls keep their defaults. Table 1 is only read
                // inside this check, so it must exist whenever table 0 has a row.
                if(dsReportFilter.Tables.Count>0 && dsReportFilter.Tables[0].Rows.Count>0)
                {
                    txtEmployeeId.Text = Convert.ToString(dsReportFilter.Tables[0].Rows[0]["EmployeeId"]);
                    txtEmployeeName.Text = Convert.ToString(dsReportFilter.Tables[0].Rows[0]["EmployeeName"]);
                    ddlEmpCatagory.SelectedValue = Convert.ToString(dsReportFilter.Tables[0].Rows[0]["EmployeeCategory"]);
                    ddlEmpType.SelectedValue = Convert.ToString(dsReportFilter.Tables[0].Rows[0]["EmployeeType"]);
                    txtSwipeCard.Text = Convert.ToString(dsReportFilter.Tables[0].Rows[0]["EmpSwipeCard"]);
                    ddlDesignation.SelectedValue = Convert.ToString(dsReportFilter.Tables[0].Rows[0]["DesignationID"]);
                    ddlGender.SelectedValue = Convert.ToString(dsReportFilter.Tables[0].Rows[0]["Gender"]);
                    Session["EMailParentId"] = Convert.ToString(dsReportFilter.Tables[0].Rows[0]["ParentID"]);
                    // Sets the report type and calls its change handler directly, so the report-by
                    // list is shown or hidden and old grid data is cleared just as a user click
                    // would do.
                    rbReportType.SelectedValue = Convert.ToString(dsReportFilter.Tables[1].Rows[0][0]);
                    rbReportType_SelectedIndexChanged(sender, e);
                }
                #endregion "Scheduled Report Parameters"
            }
            else if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
            {
                #region "Report Parameters Saved"
                string strReportFilters = Convert.ToString(Session["hdnReportFilters"]);
                // arParameter holds at most 50 values, and every segment must contain '=' because
                // index 1 of its split is read.
                string[] arFilter = new string[50];
                string[] arParameter = new string[50];
                // The Split result replaces the preallocated array, so only arParameter's size
                // limits how many segments can be read.
                arFilter = strReportFilters.Split(',');
                for (int i = 0; i < arFilter.Length; i++)
                {
                    string[] arReptValue = new string[5];
                    arReptValue = arFilter[i].Split('=');
                    arParameter[i] = arReptValue[1];
                }
                // Reverses the save encoding: '~' goes back to ',' and doubled single quotes go
                // back to one quote.
                txtEmployeeName.Text = Convert.ToString(arParameter[3]).Replace("~", ",").Replace("''", "'");
                txtEmployeeId.Text = Convert.ToString(arParameter[2]).Replace("~", ",");
                ddlEmpCatagory.SelectedValue = Convert.ToString(arParameter[5]);
                ddlEmpType.SelectedValue = Convert.ToString(arParameter[6]);
                ddlDesignation.SelectedValue = Convert.ToString(arParameter[11]);
                // Gender is at position 12 in the detailed layout, which ends with @EmpAutoId and
                // @Type. It is at 13 in the summary layout, where @EmpAutoId comes before @Gender.
                // The presence of '@Type=' tells the two layouts apart.
                ddlGender.SelectedValue = Convert.ToString(arParameter[strReportFilters.Contains("@Type=") ? 12 : 13]);

                // ParentId is position 10, and Convert.ToInt16 requires it to be numeric text.
                Session["EMailParentId"] = Convert.ToInt16(arParameter[10]);
                // The report type is not part of the filter string; btnSave_Click keeps it
                // separately in Session['ReportTypeID'].
                rbReportType.SelectedValue = Convert.ToString(Session["ReportTypeID"]);
                rbReportType_SelectedIndexChanged(sender, e);
                #endregion "Report Parameters Saved"
            }
            
            // Clears any organisation level left in the session so a fresh visit starts without
            // one. A null entry converts to 0, fails both tests and is left alone.
            if (Session["parentLevelId"] != null || Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                Session["parentLevelId"] = null;
            }
            // The client reads the input date format from this hidden field.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // Default range runs from the first day of the current month to today, both formatted
            // with Session['MDateFormat'].
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Convert.ToString(Session["MDateFormat"]));
            txtToDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            // The year list runs from the current year down to 20 years earlier, which is 21
            // items, with a localized 'Select' item inserted at index 0. For a current year Y the
            // values are Y, Y-1, …, Y-20.
            int CurrentYear = Convert.ToInt32(DateTime.Now.Year);
            int PreviousYear = Convert.ToInt32(DateTime.Now.Year) - 20;
            ListItem li;

            for (int i = CurrentYear; i >= PreviousYear; i--)
            {
                li = new ListItem();
                li.Value = Convert.ToString(i);
                li.Text = Convert.ToString(i);
                ddlYear.Items.Add(li);
            }
            li = new ListItem();
            li.Value = "Select";
            li.Text = rm.GetString("Select", ci);
            ddlYear.Items.Insert(0, li);
            // Month and year start on today's values, so the month list must contain every month
            // number as a value.
            ddlMonth.SelectedValue = Convert.ToString(DateTime.Today.Month);
            ddlYear.SelectedValue = Convert.ToString(DateTime.Today.Year);
            // Lists are bound only on the first request; on postbacks their items come back
            // through view state.
            BindingEmployeeCategoryandType();
            BindDesignation();
            BindReportBy();
            // This handler is attached only on the first request, so the designation tooltips are
            // re-added at render time only then; BindDesignation has already set them once before
            // that.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
        }
        else
        {
            // On postbacks the same Source test picks the visible rows again, because the
            // first-request block above does not run.
            if (Request.QueryString["Source"] != null)
            {
                #region "Reports Summary Screen"
                if (Convert.ToString(Request.QueryString["Source"]) == "Email")
                {

                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                }
                #endregion "Reports Summary Screen"
            }
            else
            {
                #region "Report Screen from Schedule Delivery"
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
                #endregion "Report Screen from Schedule Delivery"
            }
        }
        // The individual-user check runs once per page visit, and its result is read back from
        // ViewState afterwards.
        if (ViewState["vs_intIndividualUser"] == null)
        {
            intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
            ViewState.Add("vs_intIndividualUser", intIndividualUser);
        }
        else
        {
            intIndividualUser = (int)ViewState["vs_intIndividualUser"];
        }
        // Individual users cannot choose employees, so the employee details block and the swipe
        // card field are hidden, and the controls in the placeholder are removed.
        if (intIndividualUser >= 1)
        {
            PlaceHolderDetailedAttendance.Controls.Clear();
            divEmployeeDetails.Visible = false; 
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }

        // Converts the entered dates to the internal format on every request, so handlers that run
        // later in the request see current values.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
        // In popup mode, chosen in Page_PreInit, the page header is hidden.
        if (Convert.ToString(this.Page.MasterPageFile) == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }
        
    }
    /// <summary>
    /// A master page can only be changed during or before PreInit, so popup mode is chosen here
    /// from the Source query value.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
       
        if (Request.QueryString["Source"] != null)
        {
            this.Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
        }
    }
    /// <summary>
    /// Fills the designation list from select_CommonDesignation. A null result leaves the list
    /// unchanged; otherwise tooltips are added even when table 0 has no rows, in which case only
    /// the existing items get them.
    /// </summary>
    private void BindDesignation()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_CommonDesignation();
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = ds;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            ds.Dispose();
            BindTitle(ddlDesignation);
        }
    }

    /// <summary>
    /// Fills the category list and then the type list from one EmployeeEventData object. Each list
    /// has its own null and empty-table checks, and each gets item tooltips after binding.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        EmployeeEventData objEmpCategory = new EmployeeEventData();
        DataSet ds = new DataSet();
        ds = objEmpCategory.SelectCategoryDetailsEmployee("");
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
            BindTitle(ddlEmpCatagory);
        }

        DataSet dsType = new DataSet();
        dsType = objEmpCategory.SelectTypeDetailsEmployee("");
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
            BindTitle(ddlEmpType);
        }
    }
    /// <summary>
    /// To Bind the Combotext
    /// </summary>
    /// <param name="ddl">Combobox Name</param>
    private void BindTitle(DropDownList ddl)
    {
        // Gives each item a tooltip equal to its text. ListItem attributes are not kept in view
        // state, which is why LB_PreRender adds them again before render for the designation list.
        foreach (ListItem item in ddl.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }
    /// <summary>
    /// To Load Strings for the for controls in specified language
    /// </summary>
    /// <param name="ci">Cult_Info</param>
    private void LoadStrings(CultureInfo ci)
    {
        
        // Item 0 of the category, type and designation lists, and items 0 to 2 of the gender list,
        // must already exist when this runs. On the first request that is before the data-bound
        // items are added.
        lblFilter.Text = rm.GetString("lblFilter", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblReport.Text = rm.GetString("Mustor_roll", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);

        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);

        lblreportby.Text = rm.GetString("lblreportby", ci);
        lblReportType.Text = rm.GetString("EmployeeInOutReportType", ci);
        rbReportType.Items[0].Text = rm.GetString("EmployeeInOutSummary", ci);
        rbReportType.Items[1].Text = rm.GetString("EmployeeInOutDetails", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        // Gender items are expected in the order both, male, female.
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
    }
    /// <summary>
    ///  Check the User Rights
    /// </summary>
    private void UserRights()
    {
        // Rights are fetched once for menu id 105 and the user's group, then reused from ViewState
        // on every postback.
        if (ViewState["vsUserRights"] != null)
        {
            ds_Checkuser = (DataSet)ViewState["vsUserRights"];
        }
        else
        {
            ds_Checkuser = objCheckUser.checkRights(105, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        }
        // An empty rights table sends the user to the reports landing page.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            ViewState["vsUserRights"] = ds_Checkuser;
            
                   
            #region  View Data

            // A null viewPrv is treated as allowed; only a non-null value other than 1 hides the
            // View button.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value)
            {
                if (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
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
                btn_View.Visible = true;
            }
            #endregion View Data
        }
        else
        {
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
    /// <summary>
    /// Adds the designation tooltips again just before render, because item attributes are lost
    /// between requests.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
        foreach (ListItem item in ddlDesignation.Items)
        {
            item.Attributes.Add("title", item.Text);
        }

    }
    /// <summary>
    /// To Get and set the values 
    /// </summary>
    private void GetAndSetFieldValues()
    {
        // Collects every filter value into fields for GetDataset and the viewer URL. The swipe
        // card is trimmed and its single quotes are doubled before use.
        strSwipeCard = Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''");
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strdtFromDate = txtFromDate.Text;
        strdtToDate = txtToDate.Text;
        strdtFromDate = objCommon.DateConvertion(gstrDateFormat, strdtFromDate);
        strdtToDate = objCommon.DateConvertion(gstrDateFormat, strdtToDate);
        // If either converted date is empty, day keeps its starting value of 0 and becomes 1
        // below, so the range check passes.
        if (strdtFromDate != string.Empty && strdtToDate != string.Empty)
        {
            // The from date drops any time part, while the to date is parsed as it stands;
            // Subtract then counts whole days only.
            dtFromDate1 = Convert.ToDateTime(strdtFromDate).Date;
            dtToDate1 = DateTime.Parse(strdtToDate);
            diff = dtToDate1.Subtract(dtFromDate1);
            day = diff.Days;
        }
        // day is the inclusive count. From the 1st to the 31st of a month gives a difference of
        // 30, plus 1, which is 31 and allowed; from the 1st to the 1st of the next 31-day month
        // gives 32 and is rejected.
        day++;
        if (day > 31)
        {
            Message("Selected Date range should not exceed 31 Days");
            return;
        }
        // Individual users always report on their own employee code from the session, with no name
        // filter and no level filter.
        if (intIndividualUser >= 1)
        {
            empName = string.Empty;
            empId = Convert.ToString(Session["EmployeeCodeId"]);
        }
        else
        {
            empName = Convert.ToString(txtEmployeeName.Text);
            empId = Convert.ToString(txtEmployeeId.Text).Trim();
            // Level is the node list getNodes builds from the session's parent level and level
            // rights.
            Level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
        }
        // SelectedValue must be numeric text, and '0' means no filter; the type list below uses
        // the same rule.
        if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
        {
            employeeCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
        }
        else
        {
            employeeCategory = 0;
        }
        if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
        {
            employeeType = Convert.ToInt32(ddlEmpType.SelectedValue);
        }
        else
        {
            employeeType = 0;
        }
         
        SelectedMonth = ddlMonth.SelectedValue;
        SelectedYear = ddlYear.SelectedValue;
            ParenetLevelid = Convert.ToString(Session["parentLevelId"]);
        // strEmpAutoId is set only when Session['ReportsBasedOn'] exists: the text 'False' gives
        // '0', and any other value takes the session's EmpAutoID.
        if (Session["ReportsBasedOn"] != null)
        {
            if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
            {
                strEmpAutoId = "0";
            }
            else
            {
                strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);
            }

        }

    }
    /// <summary>
    /// Validates the page, loads the data once to check that rows exist, and then writes a script
    /// that opens the report viewer in a new window with every filter in its query string.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                GetAndSetFieldValues();
                if (day > 31) return;
                // This local data set hides the dsEmp field of the same name for the rest of the
                // method.
                DataSet dsEmp = new DataSet();
                dsEmp = GetDataset();
                // An empty result, or one without a table named 'Table', counts as having no
                // records.
                if ((dsEmp.Tables["Table"] == null) || (dsEmp.Tables["Table"].Rows.Count == 0))
                {
                    Message(rm.GetString("Alert_Thereisnorecord", ci));
                    return;
                }
                // The doctype, meta tag and script are written through Response.Write, so they
                // come before the normal page output in the response.
                strScript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                strScript += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                strScript += "<script language='javascript'>";
                // The summary passes the computed level and the month number. The detailed report
                // passes the fixed level text 'LevelEmployeeInOut' and the month's display text.
                if (rbReportType.SelectedValue == "0")
                {
                    strReportType = "Summary";
                    // Free-text values are JavaScript-string-encoded because they sit inside a
                    // single-quoted JavaScript literal.
                    strScript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EmployeeInOut&dtFrom=" + strdtFromDate + "&dtTo=" + strdtToDate + "&dtMonth=" + SelectedMonth + "&dtYear=" + SelectedYear + "&empid=" + HttpUtility.JavaScriptStringEncode(empId) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(empName) + "&ReportType=" + strReportType + "&Level=" + Level + "&EmpCategory=" + employeeCategory +
                    "&EmpType=" + employeeType + "&ParentLevelId=" + ParenetLevelid + "&UserGroupName=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + HttpUtility.JavaScriptStringEncode(strSwipeCard) + "&mon=" + ddlMonth.SelectedValue + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    strScript += "</script>";
                }
                else if (rbReportType.SelectedValue == "1")
                {
                    // Report-by values come from BindReportBy: '1' is the first half, '2' the
                    // second half, and anything else both. The choice travels in the session, not
                    // in the URL.
                    switch (ddlReportBy.SelectedValue)
                    {
                        case "1":
                            Session["strReportType"] = "First";
                            break;
                        case "2":
                            Session["strReportType"] = "Second";
                            break;
                        default:
                            Session["strReportType"] = "Both";
                            break;
                    }
                    strReportType = "Details";
                    strScript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EmployeeInOut&dtFrom=" + strdtFromDate + "&dtTo=" + strdtToDate + "&dtMonth=" + SelectedMonth + "&dtYear=" + SelectedYear + "&empid=" + HttpUtility.JavaScriptStringEncode(empId) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(empName) + "&ReportType=" + strReportType + "&Level=LevelEmployeeInOut&EmpCategory=" + employeeCategory +
                    "&EmpType=" + employeeType + "&ParentLevelId=" + ParenetLevelid + "&UserGroupName=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(Session["UserGroupName"])) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + HttpUtility.JavaScriptStringEncode(strSwipeCard) + "&mon=" + ddlMonth.SelectedItem.Text + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    strScript += "</script>";
                }
              
                Response.Write(strScript);
            }

        }
        catch (Exception ex)
        {
            // Any failure, including a data error, is shown to the user as the full exception
            // text.
            Message(ex.ToString());
        }
    }

    /// <summary>
    /// Builds the filter string for a scheduled e-mail and hands it to hidden fields of the parent
    /// page, then closes the modal; no data is queried here.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                string empName = string.Empty;
                string empId = string.Empty;
                string Level = "";
                // Individual users save only their own employee code, with an empty name and an
                // empty level.
                if (intIndividualUser >= 1)
                {
                    empId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    empId = Convert.ToString(txtEmployeeId.Text.Trim());
                    empName =   txtEmployeeName.Text.Replace("'", "''"); 
                    Level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    // Commas inside values become '~' because a comma separates the pairs;
                    // Page_Load turns '~' back into commas for the employee id and name.
                    if (Level.Contains(","))
                        Level = Level.Replace(",", "~");
                    if (empName.Contains(","))
                        empName = empName.Replace(",", "~");
                    if (empId.Contains(","))
                        empId = empId.Replace(",", "~");
                }
                // Segment order is fixed and read back by position. In the summary layout: 0
                // FromDate1, 1 ToDate1, 2 EmployeeId, 3 EmployeeName, 4 LevelID, 5 category, 6
                // type, 7 UserGroupName, 8 GradeLevel, 9 EmpSwipeCard, 10 ParentId, 11
                // DesignationID, 12 EmpAutoId, 13 Gender.
                StringBuilder strBuilder = new StringBuilder();
                if (rbReportType.SelectedValue == "0")
                {
                    // The dates are stored as the fixed words Duration_From and Duration_To, not
                    // as the dates entered on the page.
                    strBuilder.Append("@FromDate1= Duration_From ,");
                    strBuilder.Append("@ToDate1= Duration_To ,");
                    strBuilder.Append("@EmployeeId=" + empId + ",");
                    strBuilder.Append("@EmployeeName=" + empName + ",");
                    strBuilder.Append("@LevelID=" + Level + ",");
                    strBuilder.Append("@employeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                    strBuilder.Append("@employeeType=" + ddlEmpType.SelectedValue + ",");
                    strBuilder.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                    strBuilder.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strBuilder.Append("@EmpSwipeCard=" + Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''") + ",");
                    strBuilder.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                    strBuilder.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                    strBuilder.Append("@EmpAutoId=0,");
                    strBuilder.Append("@Gender=" + ddlGender.SelectedValue);
                    Session["ReportTypeID"] = rbReportType.SelectedValue;
                }
                else if (rbReportType.SelectedValue == "1")
                {
                    // Same half-month mapping as btn_View_Click; the value ends up both in the
                    // session and as @Type in the filter.
                    if (ddlReportBy.SelectedValue == "1")
                    {
                        Session["strReportType"] = "First";
                    }
                    else if (ddlReportBy.SelectedValue == "2")
                    {
                        Session["strReportType"] = "Second";
                    }
                    else
                    {
                        Session["strReportType"] = "Both";
                    }

                    // The detailed layout matches the summary layout up to position 11, then
                    // continues with 12 Gender, 13 EmpAutoId, 14 Type. That is why readers look
                    // for '@Type=' to find the gender position.
                    strBuilder.Append("@FromDate1= Duration_From ,");
                    strBuilder.Append("@ToDate1= Duration_To ,");
                    strBuilder.Append("@EmployeeId=" + empId + ",");
                    strBuilder.Append("@EmployeeName=" + empName + ",");
                    strBuilder.Append("@LevelID=" + Level + ",");
                    strBuilder.Append("@employeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                    strBuilder.Append("@employeeType=" + ddlEmpType.SelectedValue + ",");
                    strBuilder.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                    strBuilder.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strBuilder.Append("@EmpSwipeCard=" + Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''") + ",");
                    strBuilder.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]) + ",");
                    strBuilder.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                    strBuilder.Append("@Gender=" + ddlGender.SelectedValue + ",");
                    strBuilder.Append("@EmpAutoId=0,");
                    strBuilder.Append("@Type=" + Convert.ToString(Session["strReportType"]));
                    Session["ReportTypeID"] = rbReportType.SelectedValue;
                }
                Session["hdnReportFilters"] = string.Empty;
                // The StringBuilder object itself is stored; later readers call Convert.ToString
                // on it to get the text.
                Session["hdnReportFilters"] = strBuilder;
                string strScript = "<script language=\"javascript\">";
                // Writes the encoded filter text, the company level id and the report type into
                // hidden fields of the top window's page so that page can save the schedule.
                strScript += "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(strBuilder.ToString()) + "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]) + "';window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnReportType').value='" + rbReportType.SelectedValue + "'}";
                strScript += "parent.$('#myModalReport').modal('hide');";
                strScript += "</script>";

                Response.Write(strScript);

            }
        }
        catch (Exception ex) { Message(ex.Message); }
    }
    /// <summary>
    /// Refills the filter controls from the posted hidden filter field, reading the positions
    /// btnSave_Click writes, and switches the page to save mode.
    /// </summary>
    protected void IDTest1_Click(object sender, EventArgs e)
    {
        if (hdnReportFilters.Value != "")
        {
            string strReportFilters = hdnReportFilters.Value;
            string[] arFilter = new string[50];
            string[] arParameter = new string[50];
            arFilter = strReportFilters.Split(',');
            // Every segment must contain '=', and at most 50 segments fit in arParameter.
            for (int i = 0; i < arFilter.Length; i++)
            {
                string[] arReptValue = new string[5];
                arReptValue = arFilter[i].Split('=');
                arParameter[i] = arReptValue[1];
            }
            txtEmployeeId.Text = Convert.ToString(arParameter[2]);
            // Unlike the session path in Page_Load, '~' is left unchanged here. The name is
            // trimmed, doubled quotes become one quote, and '%' becomes a space.
            txtEmployeeName.Text = Convert.ToString(arParameter[3]).Trim().Replace("''", "'");
            txtEmployeeName.Text = txtEmployeeName.Text.Replace("%", " ");
            ddlEmpCatagory.SelectedValue = Convert.ToString(arParameter[5]);
            ddlEmpType.SelectedValue = Convert.ToString(arParameter[6]);
            // Position 9 holds EmpSwipeCard in both layouts.
            txtSwipeCard.Text = Convert.ToString(arParameter[9]);
            ucOrganizationLevel.Visible = false;
            // The level from the hidden company id is kept under its own session key while the
            // level picker is hidden.
            Session["parentLevelId_modify"] = Convert.ToString(hdnCompanyId1.Value);
            ddlDesignation.SelectedValue = Convert.ToString(arParameter[11]);
            // Uses the same rule as the session path: position 12 when '@Type=' is present
            // (detailed), 13 otherwise (summary).
            ddlGender.SelectedValue = Convert.ToString(arParameter[strReportFilters.Contains("@Type=") ? 12 : 13]);
            string strScript1 = "";
            // Hides the main menu blocks and the view row on the client and shows the save row.
            strScript1 += "<script language='javascript'>";
            strScript1 += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
            strScript1 += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
            strScript1 += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
            strScript1 += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
            strScript1 += "document.getElementById('trView').style.display = 'none';";
            strScript1 += "document.getElementById('trSave').style.display = 'block';";
            strScript1 += "</script>";
            Page.RegisterStartupScript("Script", strScript1);
        }
    }

    /// <summary>
    /// Closes the parent page's report modal without saving anything.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        string strScript = "<script language='javascript'>";
        strScript += "parent.$('#myModalReport').modal('hide');";
        strScript += "</script>";
        Page.RegisterStartupScript("close report window", strScript);
    }

    #endregion "Events"
    /// <summary>
    /// To get dataset
    /// </summary>
    /// <returns>DataSet</returns>
    private DataSet GetDataset()
    {

        // Returns an empty DataSet when the report type is neither '0' nor '1'; callers then find
        // no 'Table' table and report that there are no records.
        DataSet dsEmp = new DataSet();
        // Convert.ToInt16 cannot parse empty text, so an empty level becomes '0' first.
        if (ParenetLevelid == "")
        {
            ParenetLevelid = "0";
        }
        
             // The summary and detailed queries take the same arguments in the same order. Only
             // the procedure called, the sheet name, the file name and the ViewState key differ.
             if (rbReportType.SelectedValue == "0")
             {
             strReportType = "Summary";
             sheetName = "Muster Roll Summary";
             reportName = "MusterRollSummary";
             dsEmp = rptEmp.SelectInOutEmployeeSummary(empId, empName,
                 Level, Convert.ToString(employeeCategory),
                 Convert.ToString(employeeType),
                 Convert.ToString(Session["UserGroupName"]),
                 Convert.ToString(Session["GradeLevel"]),
                 strSwipeCard, Convert.ToInt16(ParenetLevelid),
                 strdtFromDate, strdtToDate, 
                 Convert.ToInt32(ddlDesignation.SelectedValue),
                 Convert.ToString(ddlGender.SelectedValue),Convert.ToInt32(strEmpAutoId));
             // Kept in ViewState so Page_Load can rebind the summary grid on later postbacks.
             ViewState["musterSummary"] = dsEmp;
                    
             }
             else if (rbReportType.SelectedValue == "1")
             {
             strReportType = "Details";
             sheetName = "Muster Roll Detailed";
             reportName = "MusterRollDetailed";
             dsEmp = rptEmp.SelectInOutEmployeeNew(empId, empName, Level, Convert.ToString(employeeCategory), Convert.ToString(employeeType), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt16(ParenetLevelid), strdtFromDate, strdtToDate, Convert.ToInt32(ddlDesignation.SelectedValue), Convert.ToString(ddlGender.SelectedValue), Convert.ToInt32(strEmpAutoId));
             // Kept in ViewState so Page_Load can rebind the detailed grid on later postbacks.
             ViewState["musterDetailed"] = dsEmp;
               
             }
       
        // The latest result of either type is also placed in the session, replacing any earlier
        // one.
        Session["Ses_MusterRollData"] = dsEmp;
        return dsEmp;
    }
    /// <summary>
    /// To Export the dataset to Excel
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">Event Handler</param>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
       // Writes the report as an HTML table that Excel opens as an .xls file. The output is a
       // style block with the worksheet name, an optional company row, a title row, a header row
       // built by GenerateHeaders, then the data rows; the response is then ended.
       if (Page.IsValid)
        {
            GetAndSetFieldValues();
            if (day > 31) return;
            DataSet dsEmp = new DataSet();
            dsEmp = GetDataset();

            if ((dsEmp.Tables["Table"] == null) || (dsEmp.Tables["Table"].Rows.Count == 0))
            {
                Message(rm.GetString("Alert_Thereisnorecord", ci));
                return;
            }
            string style = "";
            // The Excel namespace and the conditional XML block name the worksheet after
            // sheetName. The xl67 to xl80 classes style the header cells and the total cells.
            style = "<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>";
            style += "<HEAD><meta charset='utf-8'><style type=\"text/css\">  <!--table";
            style += "  @page {mso-header-data:'&CMultiplication Table\\000ADate\\: &D\\000APage &P';mso-page-orientation:landscape;}";
            style += "br{mso-data-placement:same-cell;}";
            style += ".xl67{mso-style-parent:style0;text-align:center;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
            style += ".xl68{mso-style-parent:style0;text-align:left;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
            style += ".xl69{mso-style-parent:style0;text-align:center;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";

            style += ".xl72{ mso - style - parent:style0; text - align:center; white - space:normal; mso - font - charset:134; border: .5pt solid windowtext; }";

            style += ".xl80{ mso - style - parent:style0; text - align:center; white - space:normal; mso - pattern:auto none; background:#AEAAAA;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial;mso-font-charset:134;border:.5pt solid windowtext;}";
            style += "--></style>";
            style += "<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet>";
            style += "<x:Name>" + sheetName + "</x:Name><x:WorksheetOptions><x:Print><x:ValidPrinterInfo/>";
            style += "</x:Print></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook>";
            style += "</xml><![endif]--></HEAD><body><table>";
            // dt is the same object as dsEmp.Tables[0], so the column removals below also change
            // dt. dt1 is the second table, which must exist, and holds one row of 'Day1'..'Day31'
            // texts joined with '#'.
            dsEmp.Tables[0].TableName = "Sheet 1";
            DataTable dt = dsEmp.Tables[0];
            DataTable dt1 = dsEmp.Tables[1];
            dt.TableName = "Sheet 1";
            string attachment = "attachment; filename=" + reportName + ".xls";

            // ClearContent drops anything already buffered, so the file contains only what is
            // written from here on.
            Response.ClearContent();
            Response.AddHeader("content-disposition", attachment);
            Response.ContentType = "application/vnd.ms-excel";
            Response.Write(style);
            DataTable dtHeader = new DataTable();
            // The company name row is written only when the session holds a non-zero organisation
            // level and getHeader returns a row.
            if (Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                dtHeader = rptEmp.getHeader(Convert.ToInt16(Session["parentLevelId"]));
                if (dtHeader.Rows.Count > 0)
                {
                    Response.Write("<tr>");
                    Response.Write("<td  class='header' height='20' width='3470.53' colspan='40' style='height:15.00pt;width:2602.90pt;border-right:none;border-bottom:none;' x:str>" + Convert.ToString(dtHeader.Rows[0][0]) + "</td>");
                    Response.Write("</tr>");
                }
            }
            Response.Write("<tr>");
            // The title is the sheet name followed by the From and To texts exactly as the user
            // typed them.
            Response.Write("<td  class='header' height='20' width='3470.53' colspan='40' style='text-align:center;height:15.00pt;width:2602.90pt;border-right:none;border-bottom:none;' x:str>" + sheetName + " " + Convert.ToString(txtFromDate.Text) + " To " + Convert.ToString(txtToDate.Text) + "</td>");
            Response.Write("</tr>");
            Response.Write("<tr>");

            // headerDay counts which 'DayN' column of dt1 supplies the next day header;
            // GenerateHeaders returns it advanced.
            int headerDay = 1;
            if (rbReportType.SelectedValue == "0")
            {
                #region "Summary Report"  
                // These columns are dropped before writing so the remaining positions match the
                // cell layout below. Each removal shifts the index of every later column.
                if (dsEmp.Tables[0].Columns.Contains("FatherName"))
                {
                    dsEmp.Tables[0].Columns.Remove("FatherName");
                }
                if (dsEmp.Tables[0].Columns.Contains("Present"))
                {
                    dsEmp.Tables[0].Columns.Remove("Present");
                }
                if (dsEmp.Tables[0].Columns.Contains("Absent"))
                {
                    dsEmp.Tables[0].Columns.Remove("Absent");
                }
                if (dsEmp.Tables[0].Columns.Contains("Leave"))
                {
                    dsEmp.Tables[0].Columns.Remove("Leave");
                }
                if (dsEmp.Tables[0].Columns.Contains("Holiday"))
                {
                    dsEmp.Tables[0].Columns.Remove("Holiday");
                }
                if (dsEmp.Tables[0].Columns.Contains("TotalOT"))
                {
                    dsEmp.Tables[0].Columns.Remove("TotalOT");
                }
                if (dsEmp.Tables[0].Columns.Contains("DesignationID"))
                {
                    dsEmp.Tables[0].Columns.Remove("DesignationID");
                }
                if (dsEmp.Tables[0].Columns.Contains("Grade_Level"))
                {
                    dsEmp.Tables[0].Columns.Remove("Grade_Level");
                }
                if (dsEmp.Tables[0].Columns.Contains("OrderBy"))
                {
                    dsEmp.Tables[0].Columns.Remove("OrderBy");
                }
                // Headers stop at the first column whose name contains A_Day or AFDay, so the
                // columns after it get no header cell.
                foreach (DataColumn col in dt.Columns)
                {
                    if (col.ColumnName.Contains("A_Day") || (col.ColumnName.Contains("AFDay")))
                    {
                        break;
                    }
                    headerDay = GenerateHeaders(dt1, headerDay, col);

                }
                Response.Write("</tr><tr>");

                foreach (DataRow dr in dt.Rows)
                {
                    // Each employee takes two table rows. Positions 0–42 go on the first row,
                    // where 0–3 and 35–42 span both rows and 4–34 are 31 single cells. At 43 the
                    // row is closed, and 43–73, another 31 cells, fill the second row. Columns
                    // from 74 on are not written, so a row of 80 columns gives 43 cells, 31 cells
                    // and 6 dropped.
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (j == 43)
                        {
                            Response.Write("</tr><tr>");
                        }
                        else if (j == 74)
                        {
                            break;
                        }
                        switch (j)
                        {
                            case 0:
                                {
                                    Response.Write("<td rowspan='2' style='width:120px;border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 1:
                                {
                                    Response.Write("<td rowspan='2' style='width:120px;border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 2:
                                {
                                    Response.Write("<td rowspan='2' style='width:120px;border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 3:
                                {
                                    Response.Write("<td rowspan='2' style='width:120px;border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }

                            case 35:
                                {
                                    Response.Write("<td rowspan='2' style='border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 36:
                                {
                                    Response.Write("<td rowspan='2' style='border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 37:
                                {
                                    Response.Write("<td rowspan='2' style='border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 38:
                                {
                                    Response.Write("<td rowspan='2' style='border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 39:
                                {
                                    Response.Write("<td rowspan='2' style='border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 40:
                                {
                                    Response.Write("<td rowspan='2' style='border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 41:
                                {
                                    Response.Write("<td rowspan='2' style='border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 42:
                                {
                                    Response.Write("<td rowspan='2' style='border:1px solid black;'>" + dr[j].ToString() + "</td>");
                                    break;
                                }

                            default:
                                {
                                    // A cell may hold several values joined with '#'; they are
                                    // shown separated by spaces instead.
                                    Response.Write("<td style='width:5px;border:1px solid black;'>" + dr[j].ToString().Replace("#", " ") + "</td>");
                                    break;
                                }
                        }
                    }
                    Response.Write("</tr>");
                }
                if (rbReportType.SelectedValue == "100")
                {
                    SubTotalRowCreation(dt1);
                }
                Response.Write("</BODY></HTML>");
                // Ending the response keeps the rest of the page from being rendered into the
                // file.
                Response.End();
                #endregion "Summary Report"  
            }
            else
            {
                #region "Detailed Report"

                // Header writing stops as soon as headerDay reaches 32, which is after the 31st
                // day header. Any later column gets no header cell, even one with a fixed name.
                foreach (DataColumn col in dt.Columns)
                {
                    if (headerDay == 32)
                    {
                        break;
                    }
                    headerDay = GenerateHeaders(dt1, headerDay, col);
                }
                Response.Write("</tr><tr>");
                foreach (DataRow dr in dt.Rows)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        // Only columns 0–34 of each detailed row are written, one table row per
                        // data row.
                        if (j == 35)
                        {
                            break;
                        }
                        switch (j)
                        {
                            // Positions 1–3 are written without the '#' replacement that every
                            // other cell gets, position 0 included.
                            case 1:
                                {
                                    Response.Write("<td>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 2:
                                {
                                    Response.Write("<td>" + dr[j].ToString() + "</td>");
                                    break;
                                }
                            case 3:
                                {
                                    Response.Write("<td>" + dr[j].ToString() + "</td>");
                                    break;
                                }

                            default:
                                {
                                    Response.Write("<td>" + dr[j].ToString().Replace("#", " ") + "</td>");
                                    break;
                                }
                        }
                    }
                    Response.Write("</tr>");
                }
                if (rbReportType.SelectedValue == "100")
                {
                    SubTotalRowCreation(dt1);
                }
                Response.Write("</BODY></HTML>");
                // Ending the response keeps the rest of the page from being rendered into the
                // file.
                Response.End();
                #endregion "Detailed Report" 
            }
        }
    }
    /// <summary>
    /// For Subtotal of Present,Absent and Leave
    /// </summary>
    /// <param name="dt1">datatable</param>
    private void SubTotalRowCreation(DataTable dt1)
    {
        // Builds three total rows, present, absent and leave, from the first row of dt1. The nth
        // column other than 'id' reads 'Day' + n, splits it on '#' and uses parts 1, 2 and 3, so
        // each value needs at least four parts. With Day1 = 'a#5#2#1' and Day2 = 'b#6#0#1' the
        // rows become Present 5, 6; Absent 2, 0; Leave 1, 1.
        int subCount = 1;
        string subData = string.Empty;
        string[] subValues1; 
        foreach (DataColumn col in dt1.Columns)
        {
            if (col.ColumnName != "id")
            {
                subValues1 = Convert.ToString(dt1.Rows[0]["Day" + subCount + ""]).Split('#');
                // The first column creates the three rows, each with a label cell spanning four
                // columns, and ends each row with its marker text.
                if (subCount == 1)
                {
                    subData += "<tr>";
                    subData += "<td class='xl80' colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;'" + " x:str>Total Present</td>";
                    subData += "<td class='xl80'" + " x:num>" + subValues1[1] + "</td>cell1";
                    subData += "</tr>";

                    subData += "<tr>";
                    subData += "<td class='xl80'  colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;'" + " x:str>Total Absent</td>";
                    subData += "<td class='xl80'" + " x:num>" + subValues1[2] + "</td>cell2";
                    subData += "</tr>";
                    subData += "<tr>";
                    subData += "<td class='xl80'  colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;'" + " x:str>Total Leave</td>";
                    subData += "<td class='xl80'" + " x:num>" + subValues1[3] + "</td>cell3";
                    subData += "</tr>";
                }
                else
                {
                    // Later columns insert a new cell in front of each marker, which keeps the
                    // marker at the end of its row for the next column.
                    if (subData.Contains("cell1"))
                    {
                        subData = subData.Replace("cell1", "<td class='xl80'>" + subValues1[1] + "</td>cell1");
                    }
                    if (subData.Contains("cell2"))
                    {
                        subData = subData.Replace("cell2", "<td class='xl80'>" + subValues1[2] + "</td>cell2");
                    }

                    if (subData.Contains("cell3"))
                    {
                        subData = subData.Replace("cell3", "<td class='xl80'>" + subValues1[3] + "</td>cell3");
                    }
                }

                subCount = subCount + 1;
            }
        }
        // The markers are removed before writing, so only the cells remain.
        Response.Write(subData.Replace("cell1", "").Replace("cell2", "").Replace("cell3", ""));
    }
    /// <summary>
    /// To Add headers
    /// </summary>
    /// <param name="dt1">datatable</param>
    /// <param name="dc">datacolumn</param>
    private int GenerateHeaders(DataTable dt1, int increment, DataColumn dc)
    {
        // Writes one header cell for column dc and returns the day counter. Fixed names get fixed
        // captions. Any other column takes the text before the first '#' of dt1's 'Day' +
        // increment value and advances the counter, or shows its own name once 31 days are used or
        // dt1 has no rows. With increment 3 and Day3 = 'X#1#0#0' it writes 'X' and returns 4.
        string[] _date;
        switch (dc.ColumnName)
        {
            case "SlNo":
                {
                    Response.Write("<td class='xl67' >" + " Sl.No." + "</td>");
                    break;
                }
            case "Name":
                {
                    Response.Write("<td class='xl68' >" + " Employee Name" + "</td>");
                    break;
                }

            case "Employee_Code_Id":
                {
                    Response.Write("<td class='xl67' >" + " Employee ID" + "</td>");
                    break;
                }

            case "Designation":
                {
                    Response.Write("<td class='xl67' >" + " Designation" + "</td>");
                    break;
                }

            case "CLAvailed":
                {
                    Response.Write("<td class='xl67' >" + " CLAvailed" + "</td>");
                    break;
                }
            default:
                {
                    // The counter stops at 31, the number of Day columns read from dt1.
                    if ((dt1.Rows.Count > 0) && (increment <= 31))
                    {
                        _date = Convert.ToString(dt1.Rows[0]["Day" + increment + ""]).Split('#');
                        Response.Write("<td class='xl69' >" + _date[0] + "</td>");
                        increment++;
                    }
                    else
                    {
                        Response.Write("<td class='xl69' >" + dc.ColumnName + "</td>");
                    }
                    break;
                }
        }
        return increment;
    }
    /// <summary>
    /// validation control for customvalidation control .
    /// </summary>
    /// <param name="s">value s</param>
    /// <param name="e">value e</param>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        // Valid when To is on or after From, after both are converted from the session date
        // format; any conversion or parse error makes the input invalid. From the 10th to the 9th
        // gives -1 day and fails, while the same day gives 0 and passes.
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime newToDate = System.DateTime.Parse(strTodate);
            DateTime newFromdate = System.DateTime.Parse(strFromdate);
            TimeSpan diff = newToDate.Subtract(newFromdate);
            int intCompare = diff.Days;
            // TimeSpan.Days truncates toward zero, so only whole-day differences decide the
            // result.
            if (intCompare >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
                return;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }
    /// <summary>
    ///  validation control for customvalidation control .
    /// </summary>
    /// <param name="s">value s</param>
    /// <param name="e">value e</param>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        // Valid when To is not later than today. The days of To minus today must be 0 or less, so
        // tomorrow gives 1 and fails, and a parse error also fails.
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime SystemDate;
            DateTime desiredTodate;
            TimeSpan diffTo;
            int intvalidateTo;

            // Today's date without a time part is the reference point.
            SystemDate = Convert.ToDateTime(System.DateTime.Today.Date);
            desiredTodate = DateTime.Parse(strTodate);
            diffTo = desiredTodate.Subtract(SystemDate);
            intvalidateTo = diffTo.Days;
            if (intvalidateTo <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_EnterValidToDate", ci));
                e.IsValid = false;
                return;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }
    /// <summary>
    ///  validation control for customvalidation control .
    /// </summary>
    /// <param name="s">value s</param>
    /// <param name="e">value e</param>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        // Valid when From is not later than today, by the same day arithmetic as ValidateToDate; a
        // parse error fails.
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime SystemDate;
            DateTime desiredFromdate;
            TimeSpan diffTo;
            int intvalidateFrom;

            SystemDate = Convert.ToDateTime(System.DateTime.Today.Date);
            desiredFromdate = DateTime.Parse(strFromdate);
            diffTo = desiredFromdate.Subtract(SystemDate);
            intvalidateFrom = diffTo.Days;
            if (intvalidateFrom <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_EnterValidFromDate", ci));
                e.IsValid = false;
                return;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }
    protected void rbReportType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Summary hides the report-by list, resets it to its first item (Both) and clears the
        // stored half-month choice; details show the list. Either way old grid data is cleared so
        // a grid of the other type is not left on screen.
        if (rbReportType.SelectedValue == "0")
        {
            lblreportby.Visible = false;
            ddlReportBy.SelectedIndex = 0;
            ddlReportBy.Visible = false;
            Session["strReportType"] = string.Empty;
           }
        else if (rbReportType.SelectedValue == "1")
        {
            lblreportby.Visible = true;
            ddlReportBy.Visible = true;
        }
       
        clearControls();
    }

    private void BindReportBy()
    {
        try
        {
            // Item values match the switch in btn_View_Click and btnSave_Click: '0' both halves,
            // '1' first 15 days, '2' next 15 days.
            ddlReportBy.Items.Clear();
            ddlReportBy.Items.Add(new ListItem(rm.GetString("Caption_Both", ci), "0"));
            ddlReportBy.Items.Add(new ListItem(rm.GetString("First15Days", ci), "1"));
            ddlReportBy.Items.Add(new ListItem(rm.GetString("Next15Days", ci), "2"));
        }
        catch (Exception)
        {
            throw;
        }
    }
    private void clearControls()
    {
        // Nulling the ViewState keys stops Page_Load from rebinding old data. The grids and their
        // export, PDF, custom window and clear links stay hidden until lnkbtnGrid_Click shows them
        // again.
        ViewState["musterSummary"] = null;
        ViewState["musterDetailed"] = null;
        gvData.DataSource = null;
        gvData.DataBind();
        gvData.Visible = false;
        gvDataDetailed.DataSource = null;
        gvDataDetailed.DataBind();
        gvDataDetailed.Visible = false;
        lnbtnClear.Visible = false;
        lnkbtnpdf.Visible = false;
        lnktbnexcel.Visible = false;
        btnCustWindow.Visible = false;

    }


    
    protected void lnkbtnGrid_Click(object sender, EventArgs e)
    {
        // Shows the report in the on-page grid. It clears old data, loads through
        // GetAndSetFieldValues and GetDataset, shows the export and clear links, binds the grid
        // for the chosen type and renames its day columns.
        clearControls();
        GetAndSetFieldValues();      
        if (day > 31) return;
        dsEmp = GetDataset();       
        lnktbnexcel.Visible = true;
        btnCustWindow.Visible = true;
        lnkbtnpdf.Visible = true;
        lnbtnClear.Visible = true;
        if (rbReportType.SelectedValue == "0")
        {
            // The grid title carries the From and To texts exactly as typed.
            gvData.SettingsText.Title = "Muster Roll Summary Report - " + txtFromDate.Text + " To " + txtToDate.Text;
            gvData.Visible = true;
            gvData.DataSource = dsEmp;
            gvData.DataBind();
        }
        else
        {
            gvDataDetailed.SettingsText.Title = "Muster Roll Detailed Report - " + txtFromDate.Text + " To " + txtToDate.Text;
            gvDataDetailed.Visible = true;
            gvDataDetailed.DataSource = dsEmp;
            gvDataDetailed.DataBind();
        }
        if (rbReportType.SelectedValue == "0")
        {
            // Grid columns 2–32 take their captions from columns 1–31 of the first row of table 1,
            // so grid column k gets value k-1. The grid needs at least 33 columns and table 1 at
            // least 32; the count check only guarantees table 0, so table 1 must exist.
            if (dsEmp != null && dsEmp.Tables.Count > 0)
            {
                if (dsEmp.Tables[1].Rows.Count > 0)
                {
                    gvData.Columns[2].Caption = dsEmp.Tables[1].Rows[0][1].ToString();
                    gvData.Columns[3].Caption = dsEmp.Tables[1].Rows[0][2].ToString();
                    gvData.Columns[4].Caption = dsEmp.Tables[1].Rows[0][3].ToString();
                    gvData.Columns[5].Caption = dsEmp.Tables[1].Rows[0][4].ToString();
                    gvData.Columns[6].Caption = dsEmp.Tables[1].Rows[0][5].ToString();
                    gvData.Columns[7].Caption = dsEmp.Tables[1].Rows[0][6].ToString();
                    gvData.Columns[8].Caption = dsEmp.Tables[1].Rows[0][7].ToString();
                    gvData.Columns[9].Caption = dsEmp.Tables[1].Rows[0][8].ToString();
                    gvData.Columns[10].Caption = dsEmp.Tables[1].Rows[0][9].ToString();
                    gvData.Columns[11].Caption = dsEmp.Tables[1].Rows[0][10].ToString();
                    gvData.Columns[12].Caption = dsEmp.Tables[1].Rows[0][11].ToString();
                    gvData.Columns[13].Caption = dsEmp.Tables[1].Rows[0][12].ToString();
                    gvData.Columns[14].Caption = dsEmp.Tables[1].Rows[0][13].ToString();
                    gvData.Columns[15].Caption = dsEmp.Tables[1].Rows[0][14].ToString();
                    gvData.Columns[16].Caption = dsEmp.Tables[1].Rows[0][15].ToString();
                    gvData.Columns[17].Caption = dsEmp.Tables[1].Rows[0][16].ToString();
                    gvData.Columns[18].Caption = dsEmp.Tables[1].Rows[0][17].ToString();
                    gvData.Columns[19].Caption = dsEmp.Tables[1].Rows[0][18].ToString();
                    gvData.Columns[20].Caption = dsEmp.Tables[1].Rows[0][19].ToString();
                    gvData.Columns[21].Caption = dsEmp.Tables[1].Rows[0][20].ToString();
                    gvData.Columns[22].Caption = dsEmp.Tables[1].Rows[0][21].ToString();
                    gvData.Columns[23].Caption = dsEmp.Tables[1].Rows[0][22].ToString();
                    gvData.Columns[24].Caption = dsEmp.Tables[1].Rows[0][23].ToString();
                    gvData.Columns[25].Caption = dsEmp.Tables[1].Rows[0][24].ToString();
                    gvData.Columns[26].Caption = dsEmp.Tables[1].Rows[0][25].ToString();
                    gvData.Columns[27].Caption = dsEmp.Tables[1].Rows[0][26].ToString();
                    gvData.Columns[28].Caption = dsEmp.Tables[1].Rows[0][27].ToString();
                    gvData.Columns[29].Caption = dsEmp.Tables[1].Rows[0][28].ToString();
                    gvData.Columns[30].Caption = dsEmp.Tables[1].Rows[0][29].ToString();
                    gvData.Columns[31].Caption = dsEmp.Tables[1].Rows[0][30].ToString();
                    gvData.Columns[32].Caption = dsEmp.Tables[1].Rows[0][31].ToString();
                    
                }
            }
        }
        else
        {
            if (dsEmp != null && dsEmp.Tables.Count > 0)
            {
                if (dsEmp.Tables[1].Rows.Count > 0)
                {
                    gvDataDetailed.Columns[2].Caption = dsEmp.Tables[1].Rows[0][1].ToString();
                    gvDataDetailed.Columns[3].Caption = dsEmp.Tables[1].Rows[0][2].ToString();
                    gvDataDetailed.Columns[4].Caption = dsEmp.Tables[1].Rows[0][3].ToString();
                    gvDataDetailed.Columns[5].Caption = dsEmp.Tables[1].Rows[0][4].ToString();
                    gvDataDetailed.Columns[6].Caption = dsEmp.Tables[1].Rows[0][5].ToString();
                    gvDataDetailed.Columns[7].Caption = dsEmp.Tables[1].Rows[0][6].ToString();
                    gvDataDetailed.Columns[8].Caption = dsEmp.Tables[1].Rows[0][7].ToString();
                    gvDataDetailed.Columns[9].Caption = dsEmp.Tables[1].Rows[0][8].ToString();
                    gvDataDetailed.Columns[10].Caption = dsEmp.Tables[1].Rows[0][9].ToString();
                    gvDataDetailed.Columns[11].Caption = dsEmp.Tables[1].Rows[0][10].ToString();
                    gvDataDetailed.Columns[12].Caption = dsEmp.Tables[1].Rows[0][11].ToString();
                    gvDataDetailed.Columns[13].Caption = dsEmp.Tables[1].Rows[0][12].ToString();
                    gvDataDetailed.Columns[14].Caption = dsEmp.Tables[1].Rows[0][13].ToString();
                    gvDataDetailed.Columns[15].Caption = dsEmp.Tables[1].Rows[0][14].ToString();
                    gvDataDetailed.Columns[16].Caption = dsEmp.Tables[1].Rows[0][15].ToString();
                    gvDataDetailed.Columns[17].Caption = dsEmp.Tables[1].Rows[0][16].ToString();
                    gvDataDetailed.Columns[18].Caption = dsEmp.Tables[1].Rows[0][17].ToString();
                    gvDataDetailed.Columns[19].Caption = dsEmp.Tables[1].Rows[0][18].ToString();
                    gvDataDetailed.Columns[20].Caption = dsEmp.Tables[1].Rows[0][19].ToString();
                    gvDataDetailed.Columns[21].Caption = dsEmp.Tables[1].Rows[0][20].ToString();
                    gvDataDetailed.Columns[22].Caption = dsEmp.Tables[1].Rows[0][21].ToString();
                    gvDataDetailed.Columns[23].Caption = dsEmp.Tables[1].Rows[0][22].ToString();
                    gvDataDetailed.Columns[24].Caption = dsEmp.Tables[1].Rows[0][23].ToString();
                    gvDataDetailed.Columns[25].Caption = dsEmp.Tables[1].Rows[0][24].ToString();
                    gvDataDetailed.Columns[26].Caption = dsEmp.Tables[1].Rows[0][25].ToString();
                    gvDataDetailed.Columns[27].Caption = dsEmp.Tables[1].Rows[0][26].ToString();
                    gvDataDetailed.Columns[28].Caption = dsEmp.Tables[1].Rows[0][27].ToString();
                    gvDataDetailed.Columns[29].Caption = dsEmp.Tables[1].Rows[0][28].ToString();
                    gvDataDetailed.Columns[30].Caption = dsEmp.Tables[1].Rows[0][29].ToString();
                    gvDataDetailed.Columns[31].Caption = dsEmp.Tables[1].Rows[0][30].ToString();
                    gvDataDetailed.Columns[32].Caption = dsEmp.Tables[1].Rows[0][31].ToString();
                }
            }
        }
    }
    protected void btnExport_Click(object sender, EventArgs e)
    {
        // The sender must be a LinkButton. Its CommandName 'excel' writes an .xlsx file and 'pdf'
        // a PDF, and any other name writes nothing. Summary uses ASPxGridViewExporter1 with a
        // maximum column width of 400, details use ASPxgve2 with 100, and both print A3 landscape
        // with margins of 10.
        LinkButton lnkbtn = (LinkButton)sender;
        if (rbReportType.SelectedValue == "0")
        {
            ASPxGridViewExporter1.Landscape = true;
            ASPxGridViewExporter1.LeftMargin = 10;
            ASPxGridViewExporter1.RightMargin = 10;
            ASPxGridViewExporter1.ExportedRowType = GridViewExportedRowType.All;
            ASPxGridViewExporter1.MaxColumnWidth = 400;
            // The file name is the title plus the short date, with '/' turned into '-' and all
            // spaces removed. For example, 'Muster Roll Summary Report -' with a date 'd/m/y'
            // becomes 'MusterRollSummaryReport-d-m-y'.
            string timemark = string.Format("Muster Roll Summary Report -{0:d}", DateTime.Now).Replace("/", "-").Replace(" ", "");
            ASPxGridViewExporter1.FileName = timemark;
            ASPxGridViewExporter1.PaperKind = System.Drawing.Printing.PaperKind.A3;
            // The page header repeats the From and To texts as typed.
            ASPxGridViewExporter1.PageHeader.Center = "Muster Roll Summary report From - " + Convert.ToString(txtFromDate.Text) + " To - " + Convert.ToString(txtToDate.Text);
            switch (lnkbtn.CommandName)
            {
                case "excel":
                    ASPxGridViewExporter1.WriteXlsxToResponse();
                    break;
                case "pdf":
                    ASPxGridViewExporter1.WritePdfToResponse();
                    break;
            }
        }
        else
        {
            ASPxgve2.Landscape = true;
            ASPxgve2.LeftMargin = 10;
            ASPxgve2.RightMargin = 10;
            ASPxgve2.ExportedRowType = GridViewExportedRowType.All;
            ASPxgve2.MaxColumnWidth = 100;
            // Same file name rule as the summary, using the detailed title.
            string timemark = string.Format("Muster Roll Detailed Report -{0:d}", DateTime.Now).Replace("/", "-").Replace(" ", "");
            ASPxgve2.FileName = timemark;
            ASPxgve2.PaperKind = System.Drawing.Printing.PaperKind.A3;
            ASPxgve2.PageHeader.Center = "Muster Roll Detailed report From - " + Convert.ToString(txtFromDate.Text) + " To - " + Convert.ToString(txtToDate.Text);
            switch (lnkbtn.CommandName)
            {
                case "excel":
                    ASPxgve2.WriteXlsxToResponse();
                    break;
                case "pdf":
                    ASPxgve2.WritePdfToResponse();
                    break;
            }
        }
    }

    protected void lnbtnClear_Click(object sender, EventArgs e)
    {
        clearControls();
    }
    protected void gvDataDetailed_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
    }
}
