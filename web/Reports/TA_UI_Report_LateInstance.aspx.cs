/*
 * Runs the server side of an attendance exception report form that covers late entry, early exit,
 * early entry, late exit and a combined report. On the first request it fills the filter lists
 * from data services and caches them in ViewState. It labels controls through a ResourceManager
 * picked by the session language. When opened with a Source query value, it prefills saved filters
 * and offers Save instead of View. View copies the form into page fields through
 * GetAndSetFieldValues, runs GetData to check that rows exist, then redirects to a grid page or
 * writes a window.open script. Save stores the filters as a name=value string in session and in
 * the parent window, and Export passes the queried DataSet to an export page through session.
 */
namespace ASP
{
  using System;
  using System.Web.Profile;
  using System.Web;
  using System.Web.SessionState;
  using System.Security.Principal;
  using System.Web.Security;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.UI;
  using System.Text;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;
  using System.Data;
  using System.Resources;
  using System.Threading;
  using System.Reflection;
  using System.Globalization;
  using System.IO;

  /// <summary>
  /// Implementing IRequiresSessionState matters here, because nearly every filter the reports need
  /// comes from session keys. These keys include the user group, level rights, grade level, the
  /// parent organization level and the date formats, and no method works without them.
  /// </summary>
  public class Reports_TA_UI_Report_LateInstance : Base.BasePage, System.Web.SessionState.IRequiresSessionState
  {
    #region Variables Decleration
    /// <summary>
    /// Used twice: UserRights asks it for view rights and Page_Load asks it whether the user group
    /// is an individual user. Both results are then cached in ViewState.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Holds the rights DataSet that UserRights reads or caches under the ViewState key
    /// vs_Checkuser; only row 0 and its viewPrv column are used.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    protected System.Web.UI.WebControls.Label lblLateEntryReport;
    /// <summary>
    /// Report data service used for everything that reads report data here: saved scheduler
    /// filters, the five report queries in GetData and the level header text for the graphical view
    /// and the Excel sheet.
    /// </summary>
    GetReports rptEmp = new GetReports();
    /// <summary>
    /// Both rm and ci are reassigned in Page_Load on every request. Control event handlers such as
    /// the validators and buttons run after Page_Load, so they can rely on both being set.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    Rpt_Common rptcommon = new Rpt_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    string saveAsFileName = string.Empty;
    protected System.Web.UI.WebControls.SiteMapPath site;
    protected System.Web.UI.HtmlControls.HtmlGenericControl conHeader;
    protected System.Web.UI.WebControls.Label lblFilter;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label lbl_GraphReportName;
    protected System.Web.UI.HtmlControls.HtmlGenericControl iframePopup;
    protected System.Web.UI.WebControls.HiddenField Hidden1;
    protected System.Web.UI.WebControls.HiddenField Hidden2;
    protected System.Web.UI.WebControls.HiddenField hdnReportFilters;
    protected System.Web.UI.WebControls.HiddenField hdnReportType1;
    protected System.Web.UI.WebControls.HiddenField hdnCompanyId1;
    protected System.Web.UI.WebControls.Label lblEmployeeName;
    protected System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected System.Web.UI.WebControls.Label lblEmployeeId;
    protected System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected System.Web.UI.WebControls.Label lblEmpCategory;
    protected System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected System.Web.UI.WebControls.Label lblEmpType;
    protected System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected System.Web.UI.WebControls.Label lblDesignation;
    protected System.Web.UI.WebControls.DropDownList ddlDesignation;
    protected System.Web.UI.WebControls.Label lblGender;
    protected System.Web.UI.WebControls.DropDownList ddlGender;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;
    protected System.Web.UI.WebControls.Label lblShift;
    protected System.Web.UI.WebControls.DropDownList ddlShift;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.Label lblEmpSwipe;
    protected System.Web.UI.WebControls.TextBox txtSwipeCard;
    protected AjaxControlToolkit.AutoCompleteExtender acSwipeCardNo;
    protected System.Web.UI.WebControls.Label lblExceptionHrs;
    protected System.Web.UI.HtmlControls.HtmlGenericControl lblException;
    protected System.Web.UI.WebControls.TextBox txtMinExceptionHours;
    protected System.Web.UI.HtmlControls.HtmlGenericControl txtexception;
    protected System.Web.UI.WebControls.Label lblReportType;
    protected System.Web.UI.HtmlControls.HtmlGenericControl ReportType;
    protected System.Web.UI.WebControls.RadioButton rbtAll;
    protected System.Web.UI.WebControls.RadioButton rbtlatein;
    protected System.Web.UI.WebControls.RadioButton rbtEarlyExit;
    protected System.Web.UI.WebControls.RadioButton rbtEarlyEntry;
    protected System.Web.UI.WebControls.RadioButton rbtLateExit;
    protected System.Web.UI.HtmlControls.HtmlGenericControl ReportType1;
    protected System.Web.UI.WebControls.Label lblDateFilter;
    protected System.Web.UI.WebControls.RadioButton rbCustom;
    protected System.Web.UI.WebControls.RadioButton rbpreviousweek;
    protected System.Web.UI.WebControls.RadioButton rbThisweek;
    protected System.Web.UI.WebControls.RadioButton rbpreviousMonth;
    protected System.Web.UI.WebControls.RadioButton rbThisMonth;
    protected System.Web.UI.WebControls.Label lblTimePeriod;
    protected System.Web.UI.WebControls.Label lblFrom;
    protected System.Web.UI.WebControls.TextBox txtFromDate;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqFromDate;
    protected System.Web.UI.WebControls.CustomValidator cus_FromDate;
    protected System.Web.UI.WebControls.Label lblTo;
    protected System.Web.UI.WebControls.TextBox txtToDate;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqToDate;
    protected System.Web.UI.WebControls.CustomValidator cus_ToDate;
    protected System.Web.UI.WebControls.CustomValidator cus_ComToDate;
    /// <summary>
    /// dtFrom and dtTo are filled only by GetAndSetFieldValues, from the converted dates worked out
    /// in Page_Load; they stay empty when the matching text box is empty.
    /// </summary>
    string dtFrom = "";
    string dtTo = "";
    string empName = "";
    string EmployeeId = "";
    cls_Common objCommon = new cls_Common();
    string gStrLevel = string.Empty;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divdateTime;
    protected UserControls_TA_uc_OrganizationLevels ucOrganizationLevel;
    protected System.Web.UI.WebControls.PlaceHolder PlaceHolderLateEntry;
    protected System.Web.UI.UpdatePanel upOrgLevel;
    protected System.Web.UI.WebControls.RadioButton rbtNormalReport;
    protected System.Web.UI.WebControls.RadioButton rbtGraphReport;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divGraphical;
    protected System.Web.UI.WebControls.LinkButton btn_View;
    protected System.Web.UI.WebControls.LinkButton btn_Export;
    protected System.Web.UI.HtmlControls.HtmlGenericControl trView;
    protected System.Web.UI.WebControls.Button IDTest1;
    protected System.Web.UI.WebControls.LinkButton btnSave;
    protected System.Web.UI.WebControls.LinkButton btnBack;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl trSave;
    string ParenetLevelid = string.Empty;
    string SheetName = "";
    /// <summary>
    /// Sent as the ReportName query value when the late entry grid page is opened; ExportExcel
    /// overwrites it with the base name of the downloaded file.
    /// </summary>
    string ReportName = "LateEntry";
    NPOI.SS.UserModel.ISheet sheet;
    /// <summary>
    /// Reused for every subtotal in ExportExcel to turn summed minutes into hours and minutes.
    /// </summary>
    TimeSpan result;
    string fromTimeString;
    string empId = "";
    string employeeName = string.Empty;
    string Level = string.Empty;
    /// <summary>
    /// Defaults to "0"; GetAndSetFieldValues replaces it with the session EmpAutoID unless the
    /// session ReportsBasedOn value is the string "False".
    /// </summary>
    string strEmpAutoId = "0";
    string MinExceptkHours = "";
    string strReportType = "Normal";
    private bool ok;
    private string strFromdate;
    private string gstrDateFormat;
    private string strTodate;
    /// <summary>
    /// Cached in ViewState after the first lookup. A value of 1 or more means filters are replaced
    /// by the signed-in employee's session EmployeeCodeId in GetAndSetFieldValues and
    /// btnSave_Click.
    /// </summary>
    int intIndividualUser;
    int payrollConfig;
    /// <summary>
    /// Last zero-based column index of the Excel layout, used for the title merges and for the
    /// header and data style loops; 11 means 12 columns (0 to 11).
    /// </summary>
    int Cellvalcount = 0;
    /// <summary>
    /// Typed access to the request's profile object through a direct cast.
    /// </summary>
    protected DefaultProfile Profile
    {
      get
      {
        return ((DefaultProfile)(this.Context.Profile));
      }
    }
    /// <summary>
    /// Typed access to the running application object through a direct cast.
    /// </summary>
    protected global_asax ApplicationInstance
    {
      get
      {
        return ((global_asax)(this.Context.ApplicationInstance));
      }
    }
    /// <summary>
    /// Shift id from ddlShift as a 16-bit number. GetAndSetFieldValues sets it and GetData passes
    /// it for early entry, late exit and the combined report. The "All" item gives 0.
    /// </summary>
    int shft;
    /// <summary>
    /// These four values are copied from session on every load. When all four are non-empty,
    /// Page_Load calls btn_View_Click directly, and its first region routes on them.
    /// </summary>
    string hdnEmpID = "";
    string HdnReportName = "";
    string HdnFrom = "";
    string HdnTo = "";
    #endregion

    #region Page Load
    /// <summary>
    /// Runs setup in a fixed order. The base load comes first, then first-request menu work, then
    /// culture and the client alert script on every request. After that come the first-request
    /// filter prefill, the cached user checks, and the date conversion that later handlers rely on.
    /// The session-driven auto view is last.
    /// </summary>
    protected override void Page_Load(Object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // Page check and menu setup run only on the first request; the menu id 37 is the same
            // page id UserRights checks.
            CheckPages(0);
            ddlShift.Focus();
            objCommon.menu("Exception Reports", "37");
        }
        //culture related
        string culture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The ResourceManager base name is the session language string, so every label, alert and
        // caption on this page depends on Session_ActiveLanguage being set before the page is
        // used.
        rm = new ResourceManager(culture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        int Colour = 0;
        string strscript = "";
        strscript += "<script language='javascript'>";
        strscript = strscript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strscript = strscript + "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";
        strscript = strscript + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        // Picks the client option code from the report type radios. Late entry or early exit gives
        // 0, All gives 1, and early entry, late exit or no selection gives 3. For example, with
        // rbtLateExit checked, Click_Option('3') runs on the client.
        Colour = rbtlatein.Checked ? 0 : rbtEarlyExit.Checked ? 0 : rbtAll.Checked ? 1 : 3;
        strscript = strscript + "Click_Option('" + Colour + "')";
        strscript += "</script>";
        // Registered on every request, postbacks included, so the localized alert texts and the
        // option code reach the client after each round trip.
        Page.RegisterStartupScript("SetAlertMessages", strscript);
        if (!IsPostBack)
        {
            // LoadStrings runs first and fillShift uses rm; UserRights can end the request with a
            // redirect before any list is bound.
            LoadStrings(ci);
            UserRights();
            fillShift();
            BindingEmployeeCategoryandType();
            FillDesignation();

            //Check for Swipe card or Email...
            if (Request.QueryString["Source"] != null)
            {
                // For the two scheduler sources, the date row, view row and view-type radios are
                // hidden and the Save row is shown. Saved filters carry Duration_From and
                // Duration_To placeholders instead of real dates.
                if (Request.QueryString["Source"].ToString() == "Email" || Request.QueryString["Source"].ToString() == "WhatsApp")
                {
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                    IDTest1.Visible = false;
                    rbtNormalReport.Visible = false;
                    rbtGraphReport.Visible = false;
                    //EMAILSCHEDULERFILTERS
                    if (Request.QueryString["ScheduleId"] != null || Request.QueryString["WhatsAppScheduleID"] != null)
                    {
                        DataSet dsFilters = new DataSet();
                        if (Request.QueryString["ScheduleId"] != null)
                        {
                            dsFilters = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                        }
                        else
                        {
                            dsFilters = rptEmp.GetWhatsAppSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["WhatsAppScheduleID"]));
                        }
                        // Expects two tables: table 0 row 0 holds the filter columns and table 1
                        // row 0, column 0 holds the report type name.
                        if (dsFilters.Tables.Count > 0 && dsFilters.Tables[0].Rows.Count > 0 && dsFilters.Tables[1].Rows.Count > 0)
                        {
                            string sRptType = Convert.ToString(dsFilters.Tables[1].Rows[0][0]);

                            txtEmployeeName.Text = Convert.ToString(dsFilters.Tables[0].Rows[0]["EmployeeName"]);
                            // Both session keys receive the same ParentID value from the saved
                            // filter row.
                            Session["EMailParentId"] = Convert.ToString(dsFilters.Tables[0].Rows[0]["ParentID"]);
                            Session["parentLevelId_modify"] = Convert.ToString(dsFilters.Tables[0].Rows[0]["ParentId"]);
                            ddlEmpCatagory.SelectedValue = Convert.ToString(dsFilters.Tables[0].Rows[0]["EmployeeCategory"]);
                            ddlEmpType.SelectedValue = Convert.ToString(dsFilters.Tables[0].Rows[0]["EmployeeType"]);
                            ddlShift.SelectedValue = Convert.ToString(dsFilters.Tables[0].Rows[0]["shift"]);
                            txtMinExceptionHours.Text = Convert.ToString(dsFilters.Tables[0].Rows[0]["MINExceptionHOURS"]);
                            // Late entry, late exit, early exit and All also restore designation
                            // and gender. Early exit reads the employee id from the empId column
                            // and the others from EmployeeID. Early entry restores only the
                            // employee id, which matches btnSave_Click always saving designation 0
                            // and gender Both for that type.
                            switch (sRptType)
                            {
                                case "LateEntry":
                                case "LateExit":
                                case "EarlyExit":
                                case "All":
                                    if (sRptType != "EarlyExit")
                                    {
                                        txtEmployeeId.Text = Convert.ToString(dsFilters.Tables[0].Rows[0]["EmployeeID"]);
                                    }
                                    else
                                    {
                                        txtEmployeeId.Text = Convert.ToString(dsFilters.Tables[0].Rows[0]["empId"]);
                                    }
                                    ddlDesignation.SelectedValue = Convert.ToString(dsFilters.Tables[0].Rows[0]["DesignationID"]);
                                    ddlGender.SelectedValue = Convert.ToString(dsFilters.Tables[0].Rows[0]["Gender"]);
                                    if (sRptType == "LateEntry")
                                    {
                                        rbtlatein.Checked = true;
                                    }
                                    else if (sRptType == "LateExit")
                                    {
                                        rbtLateExit.Checked = true;
                                    }
                                    else if (sRptType == "EarlyExit")
                                    {
                                        rbtEarlyExit.Checked = true;
                                    }
                                    else
                                    {
                                        rbtAll.Checked = true;
                                    }
                                    break;
                                case "EarlyEntry":
                                    txtEmployeeId.Text = Convert.ToString(dsFilters.Tables[0].Rows[0]["EmployeeID"]);
                                    rbtEarlyEntry.Checked = true;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Falls back to the filter string that btnSave_Click stored under
                        // hdnReportFilters; an empty session value leaves the form at its
                        // defaults.
                        if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                        {
                            //EMAILSCHEDULERFILTERS
                            string sFilters = Convert.ToString(Session["hdnReportFilters"]);
                            string[] argFilters = new string[50];
                            string[] argSplitValue = new string[50];
                            argFilters = sFilters.Split(',');
                            // Keeps the piece after the first '=' of each pair. For example,
                            // "@EmployeeID=E1~E2" becomes "E1~E2", and the Replace below turns it
                            // into "E1,E2". A pair without '=' would throw on the index.
                            for (int n = 0; n < argFilters.Length; n++)
                            {
                                string[] argnameValue = new string[5];
                                argnameValue = argFilters[n].Split('=');
                                argSplitValue[n] = argnameValue[1];
                            }

                            txtEmployeeId.Text = argSplitValue[2].ToString().Replace("~", ",");
                            ddlShift.SelectedValue = argSplitValue[3].ToString();
                            txtEmployeeName.Text = argSplitValue[4].ToString().Replace("~", ",");
                            ddlEmpCatagory.SelectedValue = argSplitValue[6].ToString();
                            ddlEmpType.SelectedValue = argSplitValue[7].ToString();
                            ddlDesignation.SelectedValue = Convert.ToString(argSplitValue[12]);
                            ddlGender.SelectedValue = Convert.ToString(argSplitValue[15]);
                            txtMinExceptionHours.Text = Convert.ToString(argSplitValue[14]);
                            // The report type comes from the LateReportName session value set by
                            // btnSave_Click, not from the filter string; an unmatched value leaves
                            // the radios as they are.
                            switch (Convert.ToString(Session["LateReportName"]))
                            {
                                case "LateEntry":
                                    rbtlatein.Checked = true;
                                    break;
                                case "EarlyExit":
                                    rbtEarlyExit.Checked = true;
                                    break;
                                case "EarlyEntry":
                                    rbtEarlyEntry.Checked = true;
                                    break;
                                case "LateExit":
                                    rbtLateExit.Checked = true;
                                    break;
                                case "All":
                                    rbtAll.Checked = true;
                                    break;
                            }
                            // Parent level id is taken from position 11 (@ParentId) and must fit
                            // in a 16-bit integer.
                            Session["EMailParentId"] = Convert.ToInt16(argSplitValue[11]);
                        }
                    }
                }
            }
            else
            {
                // Without a Source value the page is the normal interactive form: dates and View
                // are shown and Save is hidden.
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
                IDTest1.Visible = false;
            }

            // For a schedule id, a startup script calls the client function GethiddenValue once
            // the page loads.
            if (Request.QueryString["ScheduleId"] != null)
            {
                string sScheduleId = hdnReportFilters.Value;
                string sscript = "<script language='javascript' type='text/javascript'>";
                sscript += "GethiddenValue();";
                sscript += " </script>";
                this.RegisterStartupScript("setScript", sscript);
                IDTest1.Visible = false;
            }
            // The session input date format is copied to Hidden1 for client-side use.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // Defaults the range to the current month start through today, both written in the
            // session MDateFormat. These texts are what Page_Load converts into strFromdate and
            // strTodate further down in this same request. The session MDateFormat must not be
            // null here.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            // Attaches LB_PreRender so designation tooltips are written just before rendering.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);

            // Clears the session parentLevelId whenever it holds a value on first load. Later
            // Convert.ToInt16 reads of that key then give 0 until a level is chosen.
            if (this.Session["parentLevelId"] != null || Convert.ToInt16(this.Session["parentLevelId"]) != 0)
                this.Session["parentLevelId"] = null;

        }

        // The individual-user check is done once and cached in ViewState, so postbacks skip the
        // lookup.
        if (this.ViewState["vs_intIndividualUser"] != null)
        {
            intIndividualUser = Convert.ToInt16(this.ViewState["vs_intIndividualUser"]);
        }
        else
        {
            //variable intIndividualUser is for user is individual by checking the payroll license because in 
            //payroll OEM there is only common person
            intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
            this.ViewState["vs_intIndividualUser"] = intIndividualUser;
        }

        // For individual users, the organization level placeholder is emptied and the employee
        // filter block hidden, since their own employee code is used instead.
        if (intIndividualUser >= 1)
        {
            PlaceHolderLateEntry.Controls.Clear();
            divEmployeeDetails.Visible = false;
        }
        if (Session["MDateFormat"] != null)
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        }
        // Converts the typed dates from the display format into the form the queries and
        // DateTime.Parse use. This runs every request, before button handlers, and
        // GetAndSetFieldValues copies the results without converting again.
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

        // Inside the popup master the page header is hidden.
        if (this.Page.MasterPageFile.ToString() == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }
        //License for Payroll OEM
        if (this.ViewState["vs_payrollConfig"] != null)
        {
            payrollConfig = (int)(this.ViewState["vs_payrollConfig"]);
        }
        else
        {
            payrollConfig = objCommon.CheckPageExistsInLicense(185);
            this.ViewState["vs_payrollConfig"] = payrollConfig;
        }
        // For any user group other than SuperAdmin under that license, the report type choice is
        // hidden and late entry is forced. This runs on every request, so it overrides whatever
        // radio was posted back.
        if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && payrollConfig == 1)
        {
            ReportType.Style.Add("display", "none");
            rbtAll.Checked = false;
            rbtlatein.Checked = true;
            ReportType1.Style.Add("display", "none");
        }
        hdnEmpID = Convert.ToString(Session["hdnEmpID"]);
        HdnReportName = Convert.ToString(Session["HdnReportName"]);
        HdnFrom = Convert.ToString(Session["HdnFrom"]);
        HdnTo = Convert.ToString(Session["HdnTo"]);

        // Uses the non-short-circuit '&' on booleans, which gives the same result as '&&' here.
        // The view runs on any load, first request included, when all four session values are
        // present.
        if (hdnEmpID != "" & HdnReportName != "" & HdnFrom != "" & HdnTo != "")
        {
            btn_View_Click(sender, e);

        }


    }
    #endregion

    #region  protected void Page_PreInit(object sender, EventArgs e)
    /// <summary>
    /// The master page can only be switched at PreInit, so any Source value moves the page into the
    /// popup report master before the load events.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
        {
            this.Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
        }

    }
    #endregion

    #region FillDesignation
    /// <summary>
    /// Loads designations from ViewState or the service, binds them when table 0 has rows, then
    /// always adds item tooltips.
    /// </summary>
    private void FillDesignation()
    {
        DataSet dsDesignation = new DataSet();

        if (this.ViewState["vs_ds_designation"] != null)
        {
            dsDesignation = (DataSet)this.ViewState["vs_ds_designation"];
        }
        else
        {
            dsDesignation = objEmployee.select_CommonDesignation();
            this.ViewState["vs_ds_designation"] = dsDesignation;
        }
        if (dsDesignation != null)
        {
            if (dsDesignation.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = dsDesignation;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            dsDesignation.Dispose();
            BindDropDownTitle(ddlDesignation);
        }

    }
    #endregion

    #region significance
    /// <summary>
    /// group multiple ListItem dropdowns under single dropdown and use single function to create title for ListItem elements inside them.
    /// </summary>
    /// <param name="ddl">DropDownList Object</param>
    private void BindDropDownTitle(System.Web.UI.WebControls.DropDownList ddl)
    {
        // Sets each item's title attribute to its text, so the browser shows the full item text on
        // hover.
        foreach (System.Web.UI.WebControls.ListItem li in ddl.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    #endregion
    #region BindingEmployeeCategoryandType

    /// <summary>
    /// Repeats the designation pattern for both the category and type lists, each cached under its
    /// own ViewState key and bound only when table 0 has rows.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet dscategory = new DataSet(); if (this.ViewState["vs_dsCategory"] != null)
        {
            dscategory = (DataSet)this.ViewState["vs_dsCategory"];
        }
        else
        {
            dscategory = objEmployee.SelectCategoryDetailsEmployee("");
            this.ViewState["vs_dsCategory"] = dscategory;
        }

        if (dscategory != null)
        {
            if (dscategory.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dscategory;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }

            dscategory.Dispose();
            BindDropDownTitle(ddlEmpCatagory);
        }

        DataSet dsEmptype = new DataSet();
        if (this.ViewState["vs_dsType"] != null)
        {
            dsEmptype = (DataSet)this.ViewState["vs_dsType"];
        }
        else
        {
            dsEmptype = objEmployee.SelectTypeDetailsEmployee("");
            this.ViewState["vs_dsType"] = dsEmptype;
        }
        if (dsEmptype != null)
        {
            if (dsEmptype.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dsEmptype;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dsEmptype.Dispose();
            BindDropDownTitle(ddlEmpType);
        }
    }
    #endregion

    #region Fill Shifts
    /// <summary>
    /// populating the ddl with data about shifts
    /// </summary>
    public void fillShift()
    {
        // Gets the shifts allowed for the session user group and level rights, or the cached copy.
        // Rows named "No Shift" get the localized caption, and an "All" item with value 0 goes at
        // index 0 after binding. Shift value 0 therefore means every shift when it later reaches
        // the queries as a 16-bit number.
        ShiftEvenData shftList = new ShiftEvenData(); DataSet dsSft = new DataSet();
        string ShiftFor = string.Empty;
        if (this.ViewState["vs_Shifts"] != null)
        {
            dsSft = (DataSet)this.ViewState["vs_Shifts"];
        }
        else
        {
            dsSft = shftList.SelectShift(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0);
            this.ViewState["vs_Shifts"] = dsSft;
        }
        foreach (DataRow dr in dsSft.Tables[0].Rows)
        {
            switch (dr["Shift_Name"].ToString())
            {
                case "No Shift":
                    dr["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }
        if (dsSft.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = dsSft;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }
        ListItem liShift = new ListItem();
        liShift.Value = "0"; liShift.Text = rm.GetString("ExportData_All", ci);
        ddlShift.Items.Insert(0, liShift);
        BindDropDownTitle(ddlShift);
    }
    #endregion


    #region DateValidation
    /// <summary>
    /// Passes only when the converted from date is not after today. The difference is taken in
    /// whole days: a from date two days ahead gives 2, so it fails. Today or any past date gives 0
    /// or less and passes. Any conversion or parse error shows the exception text and fails.
    /// </summary>
    public void ValidateFromDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            if (Session["MDateFormat"] != null)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            }
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime Systemdate = Convert.ToDateTime(DateTime.Today.Date);
            DateTime CompDate = DateTime.Parse(strFromdate);
            TimeSpan ts = CompDate.Subtract(Systemdate);
            int result = ts.Days;
            if (result <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_EnterValidFromDate", ci));
                e.IsValid = false;
            }

        }
        catch (Exception ex)
        {
            Message(ex.ToString());
            e.IsValid = false;
        }
    }
    /// <summary>
    /// Same rule as the from date check, applied to the to date: a future to date fails, and a
    /// parse failure shows the exception and fails.
    /// </summary>
    public void ValidateToDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            if (Session["MDateFormat"] != null)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            }
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime Systemdate = Convert.ToDateTime(DateTime.Today.Date);
            DateTime CompDate = DateTime.Parse(strTodate);
            TimeSpan ts = CompDate.Subtract(Systemdate);
            int result = ts.Days;
            if (result <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_EnterValidToDate", ci));
                e.IsValid = false;
            }

        }
        catch (Exception ex)
        {
            Message(ex.ToString());
            e.IsValid = false;
        }
    }
    /// <summary>
    /// Passes when the to date minus the from date is zero or more days, so equal dates pass. A
    /// from date on the 5th and a to date on the 3rd gives -2 and fails.
    /// </summary>
    public void CompareDate(Object s, ServerValidateEventArgs e)
    {

        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            if (Session["MDateFormat"] != null)
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            }
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime FirstDate = DateTime.Parse(strTodate);
            DateTime SecondDate = DateTime.Parse(strFromdate);
            TimeSpan ts = FirstDate.Subtract(SecondDate);
            int result = ts.Days;
            if (result >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
            }
        }
        catch (Exception ex)
        {
            Message(ex.ToString());
            e.IsValid = false;
        }
    }
    #endregion

    #region LoadStrings

    /// <summary>
    /// Writes localized text into controls. It also writes into the first items of the category,
    /// type and designation lists and the first three gender items, so those items must already
    /// exist from the page markup when this runs, which is before the lists are data bound.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        // Button captions are prefixed with two non-breaking spaces before the localized text.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblLateEntryReport.Text = rm.GetString("Menu_Reports_Entries", ci);
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectShift", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
        //Parameters for Email
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
        lblReportType.Text = rm.GetString("EmployeeInOutReportType", ci);
        rbtAll.Text = rm.GetString("ExportData_All", ci);
        rbtlatein.Text = rm.GetString("Dashboard_Late", ci);
        rbtEarlyExit.Text = rm.GetString("Report_Early_Exit", ci);
        rbtEarlyEntry.Text = rm.GetString("Report_EarlyEntry", ci);
        rbtLateExit.Text = rm.GetString("Report_Late_Exit", ci);
        rbtNormalReport.Text = rm.GetString("lbl_NormalReport", ci);
        rbtGraphReport.Text = rm.GetString("lbl_GraphReport", ci);
        lblExceptionHrs.Text = rm.GetString("lblExceptionHrs", ci);


    }
    #endregion

    #region Userights
    /// <summary>
    /// Reads view rights for page id 37 and the session user group, caching the DataSet in
    /// ViewState. A null or 1 viewPrv shows View and any other value hides it. No rights row at all
    /// sends the user to the reports landing page.
    /// </summary>
    private void UserRights()
    {
        if (this.ViewState["vs_Checkuser"] != null)
        {
            ds_Checkuser = (DataSet)this.ViewState["vs_Checkuser"];
        }
        else
        {
            ds_Checkuser = objCheckUser.checkRights(37, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
            this.ViewState["vs_Checkuser"] = ds_Checkuser;
        }
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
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
    #endregion

    #region LB_PreRender
    /// <summary>
    /// Event corresponds to for setting the tooltip for each item in the listbox
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">event Argument</param>
    void LB_PreRender(object sender, EventArgs e)
    {
        // Does the same tooltip work as BindDropDownTitle, for the designation list only, at
        // render time.
        foreach (ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }
    #endregion

    #region btnView
    /// <summary>
    /// Handles the View button and the session-driven auto view from Page_Load. It first routes
    /// analytics requests by the session report name, then validates, copies the form into fields
    /// and runs the query to confirm rows exist. Finally it opens the matching grid page, viewer or
    /// graphical page.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        #region Checking the click event from Analytics
        // Late entry from the analytics session values redirects to the late entry grid with the
        // employee id, from value and report name in the query. Absent and early exit redirect to
        // the same grid with no query.
        if (hdnEmpID != "" & HdnReportName == "LateEntry" & HdnFrom != "" & HdnTo != "")
        {

            hdnEmpID = Convert.ToString(Session["hdnEmpID"]);
            HdnReportName = Convert.ToString(Session["HdnReportName"]);
            HdnFrom = Convert.ToString(Session["HdnFrom"]);
            HdnTo = Convert.ToString(Session["HdnTo"]);
            string erstrscript = "";
            erstrscript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
            erstrscript += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
            erstrscript += "<script language='javascript'>";
            Response.Redirect("TA_UI_Report_LateInGrid.aspx?EmpID=" + hdnEmpID + "&HdnFrom=" + HdnFrom + "&ReportName=" + HdnReportName + "");
            erstrscript += "</script>";
            Response.Write(erstrscript);
        }
        else if (hdnEmpID != "" & HdnReportName == "Absent" & HdnFrom != "" & HdnTo != "")
        {
            string erstrscript = "";
            erstrscript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
            erstrscript += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
            erstrscript += "<script language='javascript'>";
            Response.Redirect("TA_UI_Report_LateInGrid.aspx");
            Response.Write(erstrscript);
        }
        else if (hdnEmpID != "" & HdnReportName == "EarlyExit" & HdnFrom != "" & HdnTo != "")
        {

            string erstrscript = "";
            erstrscript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
            erstrscript += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
            erstrscript += "<script language='javascript'>";

            Response.Redirect("TA_UI_Report_LateInGrid.aspx");
            Response.Write(erstrscript);
        }

        #endregion

        try
        {
            if (Page.IsValid)
            {
                // Must come before GetData, which reads the empId, Level, date and shift fields
                // that this call fills.
                GetAndSetFieldValues();
                DataSet dsEmp = new DataSet();
                // The query runs here only to confirm there is at least one row. An empty or
                // missing "Table" shows the no-record alert and stops before any redirect or
                // script is written.
                dsEmp = GetData("");
                if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
                {
                    Message(rm.GetString("Alert_Thereisnorecord", ci));
                    return;
                }
                // Empty or missing parent level in session becomes "0".
                ParenetLevelid = Convert.ToInt16(this.Session["parentLevelId"]).ToString();
                strReportType = "Normal";
                // Stores the mapped report file path in session, using the resource key
                // rptLateEntry.
                this.Session["Path"] = Server.MapPath(rm.GetString("rptLateEntry", ci));

                // Normal report: late entry and early exit go to their grid pages through a
                // redirect that does not end the response (second argument false), with every
                // filter in the query string. All, early entry and late exit write a script that
                // opens the report viewer in a new window instead.
                if (rbtNormalReport.Checked)
                {
                    string ReportViewerScript = "";
                    ReportViewerScript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    ReportViewerScript += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                    ReportViewerScript += "<script language='javascript'>";
                    if (rbtlatein.Checked)
                    {
                        Response.Redirect("TA_UI_Report_LateInGrid.aspx?EmpID=" + empId + "&MinExceptHours=" + MinExceptkHours + "&ReportName=" + ReportName + "&From=" + dtFrom + "&To=" + dtTo + "&EmpName=" + employeeName + "&Shift=" + Convert.ToInt16(ddlShift.SelectedValue) + "&ReportType=" + strReportType + "&employeeCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&employeeType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelid=" + ParenetLevelid + "&userGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + "&gradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + empId + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "&EmpAutoID=" + Convert.ToInt64(strEmpAutoId), false);
                    }
                    else if (rbtEarlyExit.Checked)
                    {
                        Response.Redirect("TA_UI_Report_EarlyExitGrid.aspx?" + "EmpID=" + empId + "&MinExceptHours=" + MinExceptkHours + "&From=" + dtFrom + "&To=" + dtTo + "&EmpName=" + employeeName + "&Shift=" + Convert.ToInt16(ddlShift.SelectedValue) + "&employeeCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&employeeType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + ParenetLevelid + "&userGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + "&gradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&ReportType=" + strReportType + "&SwipeCard=" + empId + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue, false);
                    }
                    else if (rbtAll.Checked)
                    {
                        // Free-text values are passed through JavaScriptStringEncode because they
                        // sit inside a single-quoted JavaScript string. Numeric values come from
                        // Convert calls and the dates from the Page_Load conversion.
                        ReportViewerScript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=Exception&dtFrom=" + dtFrom + "&MinExceptHours=" + HttpUtility.JavaScriptStringEncode(MinExceptkHours) + "&dtTo=" + dtTo + "&empid=" + HttpUtility.JavaScriptStringEncode(empId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(employeeName) + "&Level=" + Level + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]).ToString() + "&UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + HttpUtility.JavaScriptStringEncode(empId) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    }
                    else if (rbtEarlyEntry.Checked)
                    {
                        // Unlike the other viewer calls, early entry sends the raw empName, the
                        // parent level id as Level, and an extra Normal parameter carrying
                        // strReportType.
                        ReportViewerScript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EarlyEntry&dtFrom=" + dtFrom + "&MinExceptHours=" + HttpUtility.JavaScriptStringEncode(MinExceptkHours) + "&dtTo=" + dtTo + "&empid=" + HttpUtility.JavaScriptStringEncode(empId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(empName) + "&Level=" + ParenetLevelid + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&Normal=" + strReportType + "&SwipeCard=" + HttpUtility.JavaScriptStringEncode(empId) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    }
                    else if (rbtLateExit.Checked)
                    {
                        ReportViewerScript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=LateExit&dtFrom=" + dtFrom + "&MinExceptHours=" + HttpUtility.JavaScriptStringEncode(MinExceptkHours) + "&dtTo=" + dtTo + "&empid=" + HttpUtility.JavaScriptStringEncode(empId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(employeeName) + "&Level=" + Level + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(this.Session["parentLevelId"]).ToString() + "&UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + HttpUtility.JavaScriptStringEncode(empId) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    }
                    ReportViewerScript += "</script>";
                    Response.Write(ReportViewerScript);

                }
                else
                {

                    // Graphical view: the level header text is fetched only when a parent level is
                    // set. Otherwise the empty DataTable has zero rows and the header stays empty.
                    DataTable dsHeader = new DataTable();
                    if (Convert.ToInt16(this.Session["parentLevelId"]) != 0)
                    {
                        dsHeader = rptEmp.getHeader(Convert.ToInt16(this.Session["parentLevelId"]));
                    }
                    string sReportHeader = "";
                    if (dsHeader.Rows.Count > 0)
                    {
                        sReportHeader = Convert.ToString(dsHeader.Rows[0][0]);
                    }
                    else
                    {
                        sReportHeader = "";
                    }
                    string ReportViewerScript = "";
                    ReportViewerScript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                    ReportViewerScript += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                    ReportViewerScript += "<script language='javascript'>";

                    // Only late entry, early exit and early entry have graphical branches. With
                    // All or late exit checked, the script written contains no window.open.
                    if (rbtlatein.Checked)
                    {
                        // The graphical page gets the dates as typed in the text boxes, not the
                        // converted values. The swipe card text is trimmed, has single quotes
                        // doubled and is then JavaScript-encoded.
                        ReportViewerScript += "window.open('TA_UI_Report_Graphical_View.aspx?ReportName=LateEntry&dtFrom=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(txtFromDate.Text)) + "&MinExceptHours=" + HttpUtility.JavaScriptStringEncode(MinExceptkHours) + "&dtTo=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(txtToDate.Text)) + "&empid=" + HttpUtility.JavaScriptStringEncode(empId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(employeeName) + "&Level=" + Level + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(this.Session["parentLevelId"]) + "&UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''")) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "&ReportHeaderName=" + HttpUtility.JavaScriptStringEncode(sReportHeader) + "','','left=10px, top=60px, width=1200px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    }
                    else if (rbtEarlyExit.Checked)
                    {
                        ReportViewerScript += "window.open('TA_UI_Report_Graphical_View.aspx?ReportName=EarlyExit&dtFrom=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(txtFromDate.Text)) + "&MinExceptHours=" + HttpUtility.JavaScriptStringEncode(MinExceptkHours) + "&dtTo=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(txtToDate.Text)) + "&empid=" + HttpUtility.JavaScriptStringEncode(empId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(employeeName) + "&Level=" + Level + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(this.Session["parentLevelId"]) + "&UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''")) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "&ReportHeaderName=" + HttpUtility.JavaScriptStringEncode(sReportHeader) + "','','left=10px, top=60px, width=1200px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    }
                    else if (rbtEarlyEntry.Checked)
                    {
                        ReportViewerScript += "window.open('TA_UI_Report_Graphical_View.aspx?ReportName=EarlyEntry&dtFrom=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(txtFromDate.Text)) + "&MinExceptHours=" + HttpUtility.JavaScriptStringEncode(MinExceptkHours) + "&dtTo=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(txtToDate.Text)) + "&empid=" + HttpUtility.JavaScriptStringEncode(empId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(employeeName) + "&Level=" + Level + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) + "&ParentLevelId=" + Convert.ToInt16(this.Session["parentLevelId"]) + "&UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + "&GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + "&SwipeCard=" + HttpUtility.JavaScriptStringEncode(Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''")) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "&ReportHeaderName=" + HttpUtility.JavaScriptStringEncode(sReportHeader) + "','','left=10px, top=60px, width=1200px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                    }
                    ReportViewerScript += "</script>";
                    Response.Write(ReportViewerScript);
                }
            }

        }
        catch (Exception ex)
        {
            Message(ex.ToString());
        }
    }
    #endregion

    #region Button Save Click
    /// <summary>
    /// Builds the filter string a scheduler stores, in place of running the report. Local variables
    /// shadow the page fields of the same names. Commas in the level list, employee name and
    /// employee id are turned into '~', so the comma-separated string keeps the fixed positions
    /// Page_Load reads back.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                string empName = string.Empty; string Level = string.Empty; string empId = "";
                string employeeName = string.Empty;
                if (intIndividualUser >= 1)
                {
                    empName = string.Empty;
                    Level = string.Empty;
                    empId = Convert.ToString(Session["EmployeeCodeId"]);

                }
                else
                {
                    empName = (txtEmployeeName.Text.ToString());
                    empId = txtEmployeeId.Text.Trim().ToString();
                    // Single quotes are doubled before the name goes into the filter string; a
                    // name with a comma, such as "Doe, J", is saved as "Doe~ J".
                    employeeName = empName.Replace("'", "''");
                    Level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(this.Session["LevelRights"]));
                    if (Level.Contains(","))
                        Level = Level.Replace(",", "~");
                    if (employeeName.Contains(","))
                        employeeName = employeeName.Replace(",", "~");
                    if (empId.Contains(","))
                        empId = empId.Replace(",", "~");
                }
                // Every branch appends the same 17 pairs in the same order, though the parameter
                // names differ (early exit and late exit use @fromDat and @ToDat, early exit uses
                // @empId). Page_Load reads the values back by position, so the order must not
                // change. Late entry and early exit save LevelID 0; the other types save the level
                // list.
                StringBuilder strBuilder = new StringBuilder();
                string sRptType = "";
                if (rbtlatein.Checked)
                {
                    sRptType = "LateEntry";
                    Session["LateReportName"] = "LateEntry";
                    strBuilder.Append("@FromDate= Duration_From ,");
                    strBuilder.Append("@ToDate= Duration_To ,");
                    strBuilder.Append("@EmployeeID=" + empId + ",");
                    strBuilder.Append("@shift=" + ddlShift.SelectedValue + ",");
                    strBuilder.Append("@EmployeeName=" + employeeName + ",");
                    strBuilder.Append("@LevelID=0,");
                    strBuilder.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                    strBuilder.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                    strBuilder.Append("@UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + ",");
                    strBuilder.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strBuilder.Append("@EmpSwipeCard=" + EmployeeId + ",");
                    strBuilder.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                    strBuilder.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                    strBuilder.Append("@ExportType=1,");
                    strBuilder.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                    strBuilder.Append("@Gender=" + ddlGender.SelectedValue + ",");
                    strBuilder.Append("@EmpAutoId=" + 0);
                }
                else if (rbtEarlyExit.Checked)
                {
                    sRptType = "EarlyExit";
                    Session["LateReportName"] = "EarlyExit";
                    strBuilder.Append("@fromDat= Duration_From ,");
                    strBuilder.Append("@ToDat= Duration_To ,");
                    strBuilder.Append("@empId=" + empId + ",");
                    strBuilder.Append("@shift=" + ddlShift.SelectedValue + ",");
                    strBuilder.Append("@EmployeeName=" + employeeName + ",");
                    strBuilder.Append("@LevelID=0,");
                    strBuilder.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                    strBuilder.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                    strBuilder.Append("@UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + ",");
                    strBuilder.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strBuilder.Append("@EmpSwipeCard=" + EmployeeId + ",");
                    strBuilder.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                    strBuilder.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                    strBuilder.Append("@ExportType=1,");
                    strBuilder.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                    strBuilder.Append("@Gender=" + ddlGender.SelectedValue + ",");
                    strBuilder.Append("@EmpAutoId=" + 0);
                }
                else if (rbtEarlyEntry.Checked)
                {
                    sRptType = "EarlyEntry";
                    Session["LateReportName"] = "EarlyEntry";
                    strBuilder.Append("@FromDate= Duration_From ,");
                    strBuilder.Append("@ToDate= Duration_To ,");
                    strBuilder.Append("@EmployeeID=" + empId + ",");
                    strBuilder.Append("@shift=" + ddlShift.SelectedValue + ",");
                    strBuilder.Append("@EmployeeName=" + employeeName + ",");
                    strBuilder.Append("@LevelID=" + Level + ",");
                    strBuilder.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                    strBuilder.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                    strBuilder.Append("@UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + ",");
                    strBuilder.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strBuilder.Append("@EmpSwipeCard=" + EmployeeId + ",");
                    strBuilder.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                    strBuilder.Append("@DesignationID=" + 0 + ",");
                    strBuilder.Append("@ExportType=1,");
                    strBuilder.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                    strBuilder.Append("@Gender=Both,");
                    strBuilder.Append("@EmpAutoId=" + 0);
                }
                else if (rbtLateExit.Checked)
                {
                    sRptType = "LateExit";
                    Session["LateReportName"] = "LateExit";
                    strBuilder.Append("@fromDat= Duration_From ,");
                    strBuilder.Append("@ToDat= Duration_To ,");
                    strBuilder.Append("@EmployeeId=" + empId + ",");
                    strBuilder.Append("@shift=" + ddlShift.SelectedValue + ",");
                    strBuilder.Append("@EmployeeName=" + employeeName + ",");
                    strBuilder.Append("@LevelID= " + Level + ",");
                    strBuilder.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                    strBuilder.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                    strBuilder.Append("@UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + ",");
                    strBuilder.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strBuilder.Append("@EmpSwipeCard=" + EmployeeId + ",");
                    strBuilder.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                    strBuilder.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                    strBuilder.Append("@ExportType=1,");
                    strBuilder.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                    strBuilder.Append("@Gender=" + ddlGender.SelectedValue + ",");
                    strBuilder.Append("@EmpAutoId=" + 0);
                }
                else
                {
                    sRptType = "All";
                    Session["LateReportName"] = "All";
                    strBuilder.Append("@FromDate= Duration_From ,");
                    strBuilder.Append("@ToDate= Duration_To ,");
                    strBuilder.Append("@EmployeeID=" + empId + ",");
                    strBuilder.Append("@shift=" + ddlShift.SelectedValue + ",");
                    strBuilder.Append("@EmployeeName=" + employeeName + ",");
                    strBuilder.Append("@LevelID= " + Level + ",");
                    strBuilder.Append("@EmployeeCategory=" + ddlEmpCatagory.SelectedValue + ",");
                    strBuilder.Append("@EmployeeType=" + ddlEmpType.SelectedValue + ",");
                    strBuilder.Append("@UserGroupName=" + Convert.ToString(this.Session["UserGroupName"]) + ",");
                    strBuilder.Append("@GradeLevel=" + Convert.ToString(Session["GradeLevel"]) + ",");
                    strBuilder.Append("@EmpSwipeCard=" + EmployeeId + ",");
                    strBuilder.Append("@ParentId=" + Convert.ToInt32(Session["parentLevelId"]).ToString() + ",");
                    strBuilder.Append("@DesignationID=" + ddlDesignation.SelectedValue + ",");
                    strBuilder.Append("@ExportType=1,");
                    strBuilder.Append("@MINExceptionHOURS=" + Convert.ToString(txtMinExceptionHours.Text) + ",");
                    strBuilder.Append("@Gender=" + ddlGender.SelectedValue + ",");
                    strBuilder.Append("@EmpAutoId=" + 0);
                }
                // The StringBuilder itself is stored. Convert.ToString in Page_Load calls its
                // ToString, which yields the filter text.
                Session["hdnReportFilters"] = string.Empty;
                // LateReportName, set in the branch above, is stored alongside this so Page_Load
                // can restore the report type radio.
                Session["hdnReportFilters"] = strBuilder;
                string Script = "<script language=\"javascript\">";
                // Writes the filter string, parent level id and report type into three hidden
                // fields of the top parent document, then hides the parent modal. The filter text
                // is JavaScript-encoded because it is placed inside a quoted string.
                Script += "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(strBuilder.ToString()) + "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + Convert.ToInt32(Session["parentLevelId"]).ToString() + "';window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnReportType').value='" + sRptType + "'}";
                Script += "parent.$('#myModalReport').modal('hide');";
                Script += "</script>";
                Response.Write(Script);

            }

        }

        catch
        {
        }



    }
    #endregion
    #region btnBack_Click
    /// <summary>
    /// Closes the parent modal through a startup script without saving anything.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        string sScript = "<script language='javascript'>";
        sScript += "parent.$('#myModalReport').modal('hide');";
        sScript += "</script>";
        Page.RegisterStartupScript("close report window", sScript);
    }
    #endregion
    #region GetAndSetFieldValues
    /// <summary>
    /// Copies the form into the page fields that GetData, btn_View_Click and the export read. It
    /// relies on Page_Load having already converted the dates this request. A missing
    /// ReportsBasedOn session value leaves strEmpAutoId at its default "0".
    /// </summary>
    private void GetAndSetFieldValues()
    {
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
        // The "All" shift item gives 0.
        shft = Convert.ToInt16(ddlShift.SelectedValue);
        if (txtFromDate.Text != "")
        {

            dtFrom = (strFromdate);
        }
        if (txtToDate.Text != "")
        {
            dtTo = strTodate;
        }
        // Individual users are limited to their own session employee code; name and level stay
        // empty.
        if (intIndividualUser >= 1)
        {
            empName = string.Empty;
            Level = string.Empty;
            empId = Convert.ToString(Session["EmployeeCodeId"]);

        }
        else
        {
            empName = System.Convert.ToString(txtEmployeeName.Text);
            empId = Convert.ToString(txtEmployeeId.Text).Trim();
            // employeeName gets single quotes doubled for the query strings and filter text, while
            // GetData passes the raw empName to the queries.
            employeeName = empName.Replace("'", "''");
            // The level list is built from the session parent level and level rights; gStrLevel
            // keeps a copy.
            Level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(this.Session["LevelRights"]));
            gStrLevel = Level;
        }
        MinExceptkHours = Convert.ToString(txtMinExceptionHours.Text);
    }

    #endregion
    #region Redirect To Export Page
    /// <summary>
    /// Hands the DataSet to the export page through session key Export_ExcelData, with the report
    /// title and the dates as typed sent in the query string.
    /// </summary>
    public void redirectToExportPage(DataSet ds, string reportName)
    {
        this.Session["Export_ExcelData"] = ds;
        Response.Redirect("Excel_Export.aspx" + "?ReportName=" + reportName + "&FrmDate=" + Convert.ToString(txtFromDate.Text) + "&toDate=" + Convert.ToString(txtToDate.Text) + "");
    }
    #endregion
    #region Button Export Click
    /// <summary>
    /// Runs the same filtered query as View, stops with the no-record alert when there are no rows,
    /// then redirects by report type. Only the four single-type radios have a branch, so with All
    /// checked the query runs and no redirect follows.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                GetAndSetFieldValues();
                DataSet dsEmp = new DataSet();
                dsEmp = GetData("Export");
                if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
                {
                    Message(rm.GetString("Alert_Thereisnorecord", ci));
                    return;
                }
                if (rbtlatein.Checked == true)
                {
                    redirectToExportPage(dsEmp, "Late Entry");
                }
                if (rbtEarlyExit.Checked == true)
                {
                    redirectToExportPage(dsEmp, "Early Exit");
                }
                if (rbtEarlyEntry.Checked == true)
                {
                    redirectToExportPage(dsEmp, "Early Entry");
                }
                if (rbtLateExit.Checked == true)
                {
                    redirectToExportPage(dsEmp, "Late Exit");
                }
            }
        }
        catch (Exception ex)
        {
            Message(ex.ToString());
        }
    }

    #endregion
    #region GetData

    /// <summary>
    /// Picks the report query from the checked radio; with none of the four single types checked,
    /// the combined exception report runs. Each query has its own parameter order, and empId is
    /// passed twice, as the id and as the swipe card value, except in the combined report, which
    /// gets "" for the swipe card.
    /// </summary>
    private DataSet GetData(string whichbtn)
    {
        DataSet ds = new DataSet();
        if (rbtlatein.Checked == true)
        {
            // Late entry takes the auto id from strEmpAutoId as a 64-bit number, while early exit,
            // early entry and late exit read the session EmpAutoID directly as 32-bit.
            ds = rptEmp.SelectLateInstanceReport(empId, Level, dtFrom, dtTo, empName, Convert.ToInt16(ddlShift.SelectedValue), Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), empId, Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, Convert.ToInt64(strEmpAutoId), 1, MinExceptkHours);
        }
        else if (rbtEarlyExit.Checked == true)
        {
            ds = rptEmp.SelectEarlyOutReportNew(dtFrom, dtTo, empId, Convert.ToInt16(ddlShift.SelectedValue), empName, Level, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), empId, Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, 1, MinExceptkHours, Convert.ToInt32(Session["EmpAutoID"]));
        }
        else if (rbtEarlyEntry.Checked == true)
        {
            ds = rptEmp.SelectEarlyEntryReport(empId, Level, dtFrom, dtTo, empName, shft, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), empId, Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, 1, MinExceptkHours, Convert.ToInt32(Session["EmpAutoID"]));
        }
        else if (rbtLateExit.Checked == true)
        {
            ds = rptEmp.SelectLateExit(dtFrom, dtTo, empId, shft, empName, Level, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), empId, Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, MinExceptkHours, Convert.ToInt32(Session["EmpAutoID"]));
        }
        else
        {
            ds = rptEmp.SelectExceptionReport(empId, Level, dtFrom, dtTo, empName, shft, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), "", Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, MinExceptkHours, Convert.ToInt32(strEmpAutoId));

        }
        return ds;
    }
    #endregion
    #region ExportExcel

    /// <summary>
    /// Builds an .xls workbook with NPOI and streams it as a download. The layout is an optional
    /// level header row, a title row with the date range, a blank row, column headings, then data
    /// rows grouped by employee with a subtotal row after each group. Rows must arrive ordered by
    /// employee, since a group ends whenever the id changes.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp)
    {
        NPOI.HSSF.UserModel.HSSFWorkbook hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
        #region Report Heder
        // The header table stays empty, with zero rows, when no parent level is set, so no level
        // header row is written.
        DataTable dtHeader = new DataTable();
        if (Convert.ToInt16(this.Session["parentLevelId"]) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(this.Session["parentLevelId"]));
        }
        #endregion
        // Late entry and early exit use 12 columns (0 to 11) because they carry a Reason column;
        // early entry and late exit use 11. With none of these checked, SheetName stays empty and
        // no data section is built.
        if (rbtlatein.Checked == true)
        {
            SheetName = "Late Entry Report";
            ReportName = "LateEntryReport";
            Cellvalcount = 11;
        }
        else if (rbtEarlyExit.Checked == true)
        {
            SheetName = "Early Exit Report";
            ReportName = "EarlyExitReport";
            Cellvalcount = 11;

        }
        else if (rbtEarlyEntry.Checked == true)
        {
            SheetName = "Early Entry Report";
            ReportName = "EarlyEntryReport";
            Cellvalcount = 10;

        }
        else if (rbtLateExit.Checked == true)
        {
            SheetName = "Late Exit Report";
            ReportName = "LateExitReport";
            Cellvalcount = 10;

        }
        string time = string.Empty;
        string Itimeformat = Convert.ToString(Session["ITimeFormat"]);

        // A session time format of exactly "HH:mm" gives 24-hour times; anything else, including a
        // missing value, gives 12-hour times with AM/PM.
        if (Itimeformat == "HH:mm")
        {
            time = "HH:mm";
        }
        else
        {
            time = "hh:mm tt";
        }
        sheet = hssfworkbook.CreateSheet(SheetName);
        int rowindex = 0;
        #region MergeInExcel
        NPOI.SS.UserModel.IRow row = sheet.CreateRow(rowindex);

        NPOI.HSSF.UserModel.HSSFFont fonttotal = (NPOI.HSSF.UserModel.HSSFFont)hssfworkbook.CreateFont();
        fonttotal.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
        fonttotal.Color = NPOI.HSSF.Util.HSSFColor.Maroon.Index;
        fonttotal.FontHeightInPoints = 10;

        NPOI.HSSF.UserModel.HSSFCellStyle cb2 = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfworkbook.CreateCellStyle();
        cb2.SetFont(fonttotal);
        cb2.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.White.Index;
        cb2.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
        cb2.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        cb2.BorderBottom =NPOI.SS.UserModel.BorderStyle.Thin;
       cb2.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        cb2.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        NPOI.HSSF.UserModel.HSSFCellStyle contentStyle = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfworkbook.CreateCellStyle();
        contentStyle.SetFont(fonttotal);
        contentStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center; //to put the value in mid

        NPOI.HSSF.UserModel.HSSFCellStyle normalStyle = (NPOI.HSSF.UserModel.HSSFCellStyle)hssfworkbook.CreateCellStyle();
        normalStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        normalStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        normalStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        normalStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
        #region Header
        // The level header goes in row 0, merged across columns 0 to Cellvalcount, and the title
        // then moves to row 1.
        if (dtHeader.Rows.Count > 0)
        {
            row.CreateCell(0).SetCellValue(Convert.ToString(dtHeader.Rows[0][0]));
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(rowindex, rowindex, 0, Cellvalcount));
            row.GetCell(0).CellStyle = contentStyle;
            rowindex++;
            row = sheet.CreateRow(rowindex);
        }
        #endregion


        NPOI.SS.UserModel.ICell cellSortEName = row.CreateCell(0);
        cellSortEName.SetCellValue(SheetName + " From - " + Convert.ToString(txtFromDate.Text) + " -  To - " + Convert.ToString(txtToDate.Text));
        row.GetCell(0).CellStyle = contentStyle;
        // The title is merged across the full column width.
        sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(rowindex, rowindex, 0, Cellvalcount));
        #endregion

        rowindex++;
        row = sheet.CreateRow(rowindex);
        #region AddingHeader For Signal Column SQUARE

        // Leaves one empty row and puts the column headings on the next. With a level header, rows
        // are 0 header, 1 title, 2 blank, 3 headings and 4 first data row; without it, each of
        // these is one row higher.
        rowindex++;
        row = sheet.CreateRow(rowindex);

        if (rbtlatein.Checked == true || rbtEarlyEntry.Checked == true)
        {
            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Employee ID");
            row.CreateCell(2).SetCellValue("Employee Name");
            row.CreateCell(3).SetCellValue("Level");
            row.CreateCell(4).SetCellValue("Designation");
            row.CreateCell(5).SetCellValue("Gender");
            row.CreateCell(6).SetCellValue("Date");
            row.CreateCell(7).SetCellValue("Shift Short Name");
            if (rbtEarlyEntry.Checked == true)
            {
                row.CreateCell(8).SetCellValue("Shift In Time");
                row.CreateCell(9).SetCellValue("Actual In Time");
                row.CreateCell(10).SetCellValue("Early by Hrs");
            }
            else
            {
                row.CreateCell(8).SetCellValue("Shift Start Time");
                row.CreateCell(9).SetCellValue("Actual In Time");
                row.CreateCell(10).SetCellValue("Late by Hrs");
            }

            if (rbtlatein.Checked == true)
            {
                row.CreateCell(11).SetCellValue("Reason");
            }


            // Styles every heading cell from 0 to Cellvalcount, so each of those cells must have
            // been created above: 0 to 11 for late entry and 0 to 10 for early entry.
            for (int row3 = 0; row3 <= Cellvalcount; row3++)
            {
                row.GetCell(row3).CellStyle = cb2;
            }
            rowindex++;
            string val = string.Empty;
            double TotalMinits = 0;
            int TotalCount = 0;
            int Sno = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {

                // A subtotal row is written just before the first row of a new employee; val
                // starts empty, so nothing is written before the very first data row.
                if (val != string.Empty)
                {
                    if (val != Convert.ToString(dr["CardNo"]))
                    {
                        row = sheet.CreateRow(rowindex);
                        row.CreateCell(9).SetCellValue("Sub Total");
                        row.GetCell(9).CellStyle = cb2;
                        // Summed minutes become whole hours from TotalHours plus the minute part.
                        // For example, 135 minutes over 3 rows gives "02:15 ( 3 Days )", and 1530
                        // minutes gives "25:30" because hours do not wrap at 24.
                        result = TimeSpan.FromMinutes(TotalMinits);
                        fromTimeString = result.ToString();
                        row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + TotalCount + " Days )");
                        row.GetCell(10).CellStyle = cb2;

                        if (rbtlatein.Checked == true)
                        {
                            row.CreateCell(11).SetCellValue("");
                            row.GetCell(11).CellStyle = cb2;
                        }

                        // Totals restart for the next employee and the row index moves past the
                        // subtotal row.
                        TotalMinits = 0; TotalCount = 0; rowindex = rowindex + 1;
                    }
                }

                row = sheet.CreateRow(rowindex);
                // The serial number is shown only on each employee's first row; continuation rows
                // leave column 0 blank.
                if (val == string.Empty || val != Convert.ToString(dr["CardNo"]))
                {
                    Sno++;
                    row.CreateCell(0).SetCellValue(Sno);
                }
                else
                {
                    row.CreateCell(0).SetCellValue("");
                }

                row.CreateCell(1).SetCellValue(Convert.ToString(dr["CardNo"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["Level Name"]));
                row.CreateCell(4).SetCellValue(Convert.ToString(dr["Designation"]));
                row.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                row.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                row.CreateCell(7).SetCellValue(Convert.ToString(dr["shift_shortName"]));

                // An empty time stays blank; any other value is parsed with Convert.ToDateTime and
                // printed in the chosen pattern, so a non-date string throws.
                if (Convert.ToString(dr["Shift_StartTime"]) == string.Empty)
                {
                    row.CreateCell(8).SetCellValue(Convert.ToString(dr["Shift_StartTime"]));
                }
                else
                {
                    row.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["Shift_StartTime"])).ToString(time));
                }

                if (Convert.ToString(dr["InTime"]) == string.Empty)
                {
                    row.CreateCell(9).SetCellValue(Convert.ToString(dr["InTime"]));
                }
                else
                {
                    row.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["InTime"])).ToString(time));
                }
                if (rbtEarlyEntry.Checked == true)
                {
                    row.CreateCell(10).SetCellValue(Convert.ToString(dr["earlyby"]));
                }
                else
                {
                    row.CreateCell(10).SetCellValue(Convert.ToString(dr["LateBy"]));
                }

                if (rbtlatein.Checked == true)
                {
                    row.CreateCell(11).SetCellValue(Convert.ToString(dr["Reason"]));
                }
                if (rbtEarlyEntry.Checked == true)
                {
                    TotalMinits = TotalMinits + Convert.ToDouble(dr["earlyInMins"]);
                }
                else
                {
                    TotalMinits = TotalMinits + Convert.ToDouble(dr["LateInMins"]);
                }
                TotalCount = TotalCount + 1;
                // Remembering the card number here is what lets the next row detect an employee
                // change.
                val = Convert.ToString(dr["CardNo"]);
                for (int row2 = 0; row2 <= Cellvalcount; row2++)
                {
                    row.GetCell(row2).CellStyle = normalStyle;
                    sheet.AutoSizeColumn(row2);
                }
                rowindex++;
            }


            // The last employee's subtotal is written after the loop. Called with no rows, it
            // would still write a single "00:00 ( 0 Days )" row.
            row = sheet.CreateRow(rowindex);
            row.CreateCell(9).SetCellValue("Sub Total");
            row.GetCell(9).CellStyle = cb2;
            result = TimeSpan.FromMinutes(TotalMinits);
            row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + TotalCount + " Days )");
            row.GetCell(10).CellStyle = cb2;

            if (rbtlatein.Checked == true)
            {
                row.CreateCell(11).SetCellValue("");
                row.GetCell(11).CellStyle = cb2;
            }

            TotalMinits = 0; TotalCount = 0; rowindex = rowindex + 1;
        }
        else if (rbtEarlyExit.Checked == true)
        {
            // Early exit uses its own column names from the early exit query and a fixed 12-column
            // layout (0 to 11) with Reason, grouped on Employee_Code_Id.
            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Employee ID");
            row.CreateCell(2).SetCellValue("Employee Name");
            row.CreateCell(3).SetCellValue("Level");
            row.CreateCell(4).SetCellValue("Designation");
            row.CreateCell(5).SetCellValue("Gender");
            row.CreateCell(6).SetCellValue("Date");
            row.CreateCell(7).SetCellValue("Shift Short Name");
            row.CreateCell(8).SetCellValue("Shift Out Time");
            row.CreateCell(9).SetCellValue("Actual Shift Out Time");
            row.CreateCell(10).SetCellValue("Early by");
            row.CreateCell(11).SetCellValue("Reason");

            for (int row3 = 0; row3 <= 11; row3++)
            {
                row.GetCell(row3).CellStyle = cb2;
            }
            rowindex++;
            string val = string.Empty;
            double TotalMinits = 0;
            int TotalCount = 0;
            int Sno = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {

                if (val != string.Empty)
                {
                    if (val != Convert.ToString(dr["Employee_Code_Id"]))
                    {
                        row = sheet.CreateRow(rowindex);
                        row.CreateCell(9).SetCellValue("Sub Total");
                        row.GetCell(9).CellStyle = cb2;
                        result = TimeSpan.FromMinutes(TotalMinits);

                        row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + TotalCount + " Days )");
                        row.GetCell(10).CellStyle = cb2;
                        row.CreateCell(11).SetCellValue("");
                        row.GetCell(11).CellStyle = cb2;

                        TotalMinits = 0; TotalCount = 0; rowindex = rowindex + 1;
                    }
                }

                row = sheet.CreateRow(rowindex);
                if (val == string.Empty || val != Convert.ToString(dr["Employee_Code_Id"]))
                {
                    Sno++;
                    row.CreateCell(0).SetCellValue(Sno);
                }
                else
                {
                    row.CreateCell(0).SetCellValue("");
                }

                row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_FirstName"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["LevelName"]));
                row.CreateCell(4).SetCellValue(Convert.ToString(dr["TitleName"]));
                row.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                row.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                row.CreateCell(7).SetCellValue(Convert.ToString(dr["shift_shortName"]));

                if (Convert.ToString(dr["shiftOut"]) == string.Empty)
                {
                    row.CreateCell(8).SetCellValue(Convert.ToString(dr["shiftOut"]));
                }
                else
                {
                    row.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["shiftOut"])).ToString(time));
                }

                if (Convert.ToString(dr["OutTime"]) == string.Empty)
                {
                    row.CreateCell(9).SetCellValue(Convert.ToString(dr["OutTime"]));
                }
                else
                {
                    row.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["OutTime"])).ToString(time));
                }
                row.CreateCell(10).SetCellValue(Convert.ToString(dr["EarlyOut"]));
                row.CreateCell(11).SetCellValue(Convert.ToString(dr["Reason"]));
                // Subtotals for early exit sum the EarlyOutMins column.
                TotalMinits = TotalMinits + Convert.ToDouble(dr["EarlyOutMins"]);

                TotalCount = TotalCount + 1;
                val = Convert.ToString(dr["Employee_Code_Id"]);
                for (int row2 = 0; row2 <= 11; row2++)
                {
                    row.GetCell(row2).CellStyle = normalStyle;
                    sheet.AutoSizeColumn(row2);
                }
                rowindex++;
            }


            row = sheet.CreateRow(rowindex);
            row.CreateCell(9).SetCellValue("Sub Total");
            row.GetCell(9).CellStyle = cb2;
            result = TimeSpan.FromMinutes(TotalMinits);
            row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + TotalCount + " Days )");
            row.GetCell(10).CellStyle = cb2;
            row.CreateCell(11).SetCellValue("");
            row.GetCell(11).CellStyle = cb2;

            TotalMinits = 0; TotalCount = 0; rowindex = rowindex + 1;
        }
        else if (rbtLateExit.Checked == true)
        {
            // Late exit has 11 columns (0 to 10) and no Reason; its subtotals sum ExtraMins and
            // are laid out like the other branches.
            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Employee ID");
            row.CreateCell(2).SetCellValue("Employee Name");
            row.CreateCell(3).SetCellValue("Level");
            row.CreateCell(4).SetCellValue("Designation");
            row.CreateCell(5).SetCellValue("Gender");
            row.CreateCell(6).SetCellValue("Date");
            row.CreateCell(7).SetCellValue("Shift Short Name");
            row.CreateCell(8).SetCellValue("Shift Out Time");
            row.CreateCell(9).SetCellValue("Actual Out Time");
            row.CreateCell(10).SetCellValue("Extra Hours");
            for (int row3 = 0; row3 <= 10; row3++)
            {
                row.GetCell(row3).CellStyle = cb2;
            }
            rowindex++;
            string val = string.Empty;
            Double TotalMinits = 0;
            int TotalCount = 0;
            int Sno = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {

                if (val != string.Empty)
                {
                    if (val != Convert.ToString(dr["Employee_Code_Id"]))
                    {
                        row = sheet.CreateRow(rowindex);
                        row.CreateCell(9).SetCellValue("Sub Total");
                        row.GetCell(9).CellStyle = cb2;
                        result = TimeSpan.FromMinutes(TotalMinits);


                        row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + TotalCount + " Days )");
                        row.GetCell(10).CellStyle = cb2;

                        TotalMinits = 0; TotalCount = 0; rowindex = rowindex + 1;
                    }
                }

                row = sheet.CreateRow(rowindex);
                if (val == string.Empty || val != Convert.ToString(dr["Employee_Code_Id"]))
                {
                    Sno++;
                    row.CreateCell(0).SetCellValue(Sno);
                }
                else
                {
                    row.CreateCell(0).SetCellValue("");
                }

                row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["empName"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["Level Name"]));
                row.CreateCell(4).SetCellValue(Convert.ToString(dr["TitleName"]));
                row.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                row.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                row.CreateCell(7).SetCellValue(Convert.ToString(dr["shift_shortName"]));
                if (Convert.ToString(dr["shiftOut"]) == string.Empty)
                {
                    row.CreateCell(8).SetCellValue(Convert.ToString(dr["shiftOut"]));
                }
                else
                {
                    row.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["shiftOut"])).ToString(time));
                }

                if (Convert.ToString(dr["OutTime"]) == string.Empty)
                {
                    row.CreateCell(9).SetCellValue(Convert.ToString(dr["OutTime"]));
                }
                else
                {
                    row.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["OutTime"])).ToString(time));
                }
                row.CreateCell(10).SetCellValue(Convert.ToString(dr["hrsExtra"]));
                TotalMinits = TotalMinits + Convert.ToDouble(dr["ExtraMins"]);

                TotalCount = TotalCount + 1;
                val = Convert.ToString(dr["Employee_Code_Id"]);
                for (int row2 = 0; row2 <= 10; row2++)
                {
                    row.GetCell(row2).CellStyle = normalStyle;
                    sheet.AutoSizeColumn(row2);

                }
                rowindex++;
            }


            row = sheet.CreateRow(rowindex);
            row.CreateCell(9).SetCellValue("Sub Total");
            row.GetCell(9).CellStyle = cb2;
            result = TimeSpan.FromMinutes(TotalMinits);
            row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes) + " ( " + TotalCount + " Days )");
            row.GetCell(10).CellStyle = cb2;
            TotalMinits = 0; TotalCount = 0; rowindex = rowindex + 1;

        }


        // The workbook is written to memory first so the whole file can be sent in one binary
        // write before the response ends.
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        using (ms)
        {
            hssfworkbook.Write(ms);
            // The file name is the report name plus the current short date, with '/' replaced by
            // '-' so the date is valid in a file name, and an .xls extension.
            string saveAsFileName = string.Format(ReportName + "-{0:d}.xls", DateTime.Now).Replace("/", "-");
            // The Excel content type and the attachment disposition make the browser download the
            // stream as a file, not show it.
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
            Response.Clear();
            Response.BinaryWrite(ms.GetBuffer());
            Response.End();
        }
        #endregion

    }
    #endregion

  }
}
