/*
 * Serves a late-entry report page that runs in one of two modes, chosen in Page_Load. In normal
 * mode the View button opens a report viewer popup carrying the query-string filters, and the
 * export buttons write the grid to Excel or PDF. Reason-entry mode starts when the four session
 * keys hdnEmpID, HdnReportName, HdnFrom and HdnTo are all non-empty; it loads the late, absent or
 * early-exit rows for that employee into one of three grids and shows the matching reason box and
 * save button. Each save handler copies grid label values into session keys and then calls
 * EmailSend, which reads those keys back, sends a templated mail, records the reason with a
 * Forwarded or Pending status and removes the four mode keys.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DevExpress.Web;
using System.Globalization;
using System.Threading;
using System.Resources;
using DevExpress.Web.Data;
using System.Net.Mail;

public partial class Reports_TA_UI_Report_LateInGrid : Base.BasePage
{
    /// <summary>
    /// Built in Page_Load from the session language. LoadStrings and EmailSend both look up text
    /// through it, so it must be set before either of them runs.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// Culture taken from the current thread and passed to every resource lookup in LoadStrings.
    /// </summary>
    CultureInfo ci;
    /// <summary>
    /// Passed as the culture for the "Direction" resource lookup in EmailSend. The other lookups
    /// use ci instead.
    /// </summary>
    CultureInfo objCultureInfo;
    /// <summary>
    /// Page_Load declares a local variable of the same name, so the language read there is stored
    /// in that local, not in this field.
    /// </summary>
    string source_Language;
    /// <summary>
    /// Parsed from the EmpAutoID query parameter. Convert.ToInt64 turns a missing parameter into 0.
    /// </summary>
    long EmpAutoID;
    /// <summary>
    /// rptEmp loads the notification rows in Page_Load, LateUpdate records the entered reason in
    /// EmailSend, and getMail fetches the mail addresses and codes EmailSend needs.
    /// </summary>
    GetReports rptEmp = new GetReports();
    GetReports LateUpdate = new GetReports();
    GetReports getMail = new GetReports();
    GetReports EarlyUpdate = new GetReports();
    GetReports AbsentUpdate = new GetReports();
    /// <summary>
    /// Turns the ParentLevelId parameter and the user's level rights into the level node list
    /// stored in levelID.
    /// </summary>
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Holds the result of the rights check made in UserRights.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    string EmpID = string.Empty;
    /// <summary>
    /// Supplies the mail body template that EmailSend fills in.
    /// </summary>
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    bool blnCheckEmail = true;
    bool blnCheckSMS = true;
    /// <summary>
    /// Sends the finished message at the end of each EmailSend branch.
    /// </summary>
    cls_Common objClassCommon = new cls_Common();

    /// <summary>
    /// Report filters read from the query string on every load. btn_View_Click forwards them to the
    /// viewer URL.
    /// </summary>
    string levelID = string.Empty;
    string from = string.Empty;
    string to = string.Empty;
    string Empname = string.Empty;
    string userGroupName = string.Empty;
    string gradeLevel = string.Empty;
    string strReportType = string.Empty;
    string ParentLevelid = string.Empty;
    string strSwipeCard = string.Empty;
    string Designation = string.Empty;
    string Gender = string.Empty;

    /// <summary>
    /// Copies of the session keys that switch the page into reason-entry mode. Page_Load refreshes
    /// them on every request, including postbacks, because it runs before the click handlers and
    /// EmailSend reads them.
    /// </summary>
    string hdnEmpID = "";
    string HdnReportName = "";
    string HdnFrom = "";
    string HdnTo = "";

    /// <summary>
    /// Numeric filters. Convert.ToInt32 of a missing query parameter yields 0.
    /// </summary>
    int shiftID;
    int employeeCategory;
    int employeeType;

    /// <summary>
    /// Used only to build the menu entry in Page_Load. Mail goes through objClassCommon.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Order matters here. Access and rights checks come first, then resource strings, then the
    /// filters and session keys, and last the mode switch that decides which controls are visible
    /// and which grid is bound.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        CheckPages(0);

        // The page id "37" here is the same one UserRights passes to checkRights.
        objCommon.menu("Others", "37");
        // A user with no rights row is redirected here, before any query string or session value
        // is read.
        UserRights();

        string source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);

            // The resource base name is the session language string itself, resolved against the
            // App_GlobalResources assembly.
            rm = new System.Resources.ResourceManager(source_Language,
                                System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        //------------ADDING SESSION VARIABLES-----------------------------------------

        site.SiteMapProvider = Convert.ToString(HttpContext.Current.Session["SiteMapProvider"]);
        // The base page load runs only after the site map provider has been set from the session.
        base.Page_Load(sender, e);
        hdnLink.Value = Convert.ToString(Request.QueryString["link"]);

        grv_LateIn.Styles.CssFilePath = Convert.ToString(HttpContext.Current.Session["GridCSS"]);

        
        // rm and ci must both be assigned before this call, because LoadStrings reads captions
        // through them.
        LoadStrings(ci);

        EmpID = Convert.ToString(Request.QueryString["EmpID"]);
        // A missing Shift parameter becomes 0 through Convert.ToInt32.
        shiftID = Convert.ToInt32(Request.QueryString["Shift"]);
        from = Convert.ToString(Request.QueryString["From"]);
        to = Convert.ToString(Request.QueryString["To"]);
        Empname = Convert.ToString(Request.QueryString["EmpName"]);

        ParentLevelid = Convert.ToString(Request.QueryString["ParentLevelId"]);
        // ParentLevelId goes through Convert.ToInt16, so a missing value becomes 0 and any value
        // outside -32768 to 32767 throws OverflowException before getNodes runs.
        levelID = rptcommon.getNodes(Convert.ToInt16(ParentLevelid), Convert.ToString(Session["LevelRights"]));
        employeeCategory = Convert.ToInt32(Request.QueryString["employeeCategory"]);
        employeeType = Convert.ToInt32(Request.QueryString["employeeType"]);

        userGroupName = Convert.ToString(Request.QueryString["userGroupName"]);
        gradeLevel = Convert.ToString(Request.QueryString["gradeLevel"]);
        strReportType = Convert.ToString(Request.QueryString["ReportType"]);
        strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
        Designation = Convert.ToString(Request.QueryString["Designation"]);
        Gender = Convert.ToString(Request.QueryString["Gender"]);


        //email notifcation
        EmpAutoID = Convert.ToInt64(Request.QueryString["EmpAutoID"]);
        // Convert.ToString turns a missing session key into an empty string, so an absent key
        // leaves the page in normal mode.
        hdnEmpID = Convert.ToString(Session["hdnEmpID"]);
        HdnReportName = Convert.ToString(Session["HdnReportName"]);
        HdnFrom = Convert.ToString(Session["HdnFrom"]);
        HdnTo = Convert.ToString(Session["HdnTo"]);

        // Session date and time format codes. The date code is mapped below to a .NET pattern,
        // which is case-sensitive.
        string dfrt = Convert.ToString(Session["IDateFormat"]);
        string tFormat = Convert.ToString(Session["ITimeFormat"]);

       

        // For example "MM/DD/YYYY" becomes "MM/dd/yyyy", since in .NET MM is the month and dd the
        // day. Any other value, including none, falls through to "dd/MMM/yyyy" with an abbreviated
        // month name.
        if (dfrt == "MM/DD/YYYY")
        {
            dfrt = "MM/dd/yyyy";
        }
        else if (dfrt == "DD/MM/YYYY")
        {
            dfrt = "dd/MM/yyyy";
        }
        else
        {
            dfrt = "dd/MMM/yyyy";
        }

        // All four values must be non-empty. The non-short-circuit & evaluates every comparison,
        // but because these comparisons have no side effects the result matches &&.
        if (hdnEmpID != "" & HdnReportName != "" & HdnFrom != "" & HdnTo !="")
        {
            // Refreshes UpdatePanel1 so the visibility changes below reach the browser on partial
            // postbacks.
            UpdatePanel1.Update();


            // Reason-entry mode hides every normal report control: the viewer button, both
            // exports, the custom window and back buttons, and the main grid.
            btn_View.Visible = false;
            lnktbnexcel.Visible = false;
            lnkbtnpdf.Visible = false;
            btnCustWindow.Visible = false;
            btnBack.Visible = false;
            this.grv_LateIn.Visible = false;

            //// For late entry Notification
            if (HdnReportName == "LateEntry" )
            {
                DataSet ds = new DataSet();
                // One query serves all three modes, told apart by the report name. Only HdnFrom is
                // passed as the date, and HdnTo is checked above but not sent.
                ds = rptEmp.SelectAbsentForEmailNotification(hdnEmpID, HdnFrom, HdnReportName, "");
                DataTable dtData = new DataTable();
                // ShiftDate is a string column so the grid shows the date already formatted. The
                // other column names must match those the query returns.
                dtData.Columns.Add("EmailtriggetID", typeof(int));
                dtData.Columns.Add("EmployeeID", typeof(int));
                dtData.Columns.Add("Employee_Code_Id", typeof(string));
                dtData.Columns.Add("Employee_Name", typeof(string));
                dtData.Columns.Add("ShiftDate", typeof(string));
                dtData.Columns.Add("LateEntry", typeof(string));
                dtData.Columns.Add("LateHrs", typeof(string));
                dtData.Columns.Add("Reason", typeof(string));

                // Copies each returned row into the display table. Convert.ToDateTime throws on a
                // DBNull ShiftDate, so the query is expected to return a date on every row.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow drData = dtData.NewRow();
                    drData["EmailtriggetID"] = Convert.ToInt32(ds.Tables[0].Rows[i]["EmailtriggetID"]);
                    drData["EmployeeID"] = Convert.ToInt32(ds.Tables[0].Rows[i]["EmployeeID"]);
                    drData["Employee_Code_Id"] = Convert.ToString(ds.Tables[0].Rows[i]["Employee_Code_Id"]);
                    drData["Employee_Name"] = Convert.ToString(ds.Tables[0].Rows[i]["Employee_Name"]);
                    // The late-entry grid formats dates with the session pattern dfrt. The absent
                    // and early-exit branches use a fixed dd/MM/yyyy.
                    drData["ShiftDate"] = Convert.ToDateTime(ds.Tables[0].Rows[i]["ShiftDate"]).ToString(dfrt);
                    drData["LateEntry"] = Convert.ToString(ds.Tables[0].Rows[i]["LateEntry"]);
                    drData["LateHrs"] = Convert.ToString(ds.Tables[0].Rows[i]["LateHrs"]);
                    drData["Reason"] = Convert.ToString(ds.Tables[0].Rows[i]["Reason"]);
                    dtData.Rows.Add(drData);
               }
                // Because this binding runs on every load in this mode, paging and the save
                // handlers always see the grid freshly filled.
                this.Grv_LateIn_Email.DataSource = dtData;
                this.Grv_LateIn_Email.DataBind();


                // The three grids, save buttons, reason boxes and reason labels are switched
                // together, so exactly one set is shown.
                Grv_LateIn_Email.Visible = true;
                GrvEarlyExitEmail.Visible = false;
                GrvAbsents.Visible = false;
                Btn_Absent_save.Visible = false;
                Btn_Late_save.Visible = true;
                Btn_Early_Save.Visible = false;
                TxtAbsent.Visible = false;
                TxtEarlyExit.Visible = false;
                TxtReason.Visible = true;

                lblReason3.Visible = false;
                lblReason2.Visible = false;
                lblReason1.Visible = true;
                lblLateEntry.Text = "";

                // Replaces the localized title that LoadStrings set earlier.
                lblLateEntry.Text = "Late Reason Entry";

                // Ends Page_Load here, so nothing below runs for this mode.
                return;

            }
            //// For Absent  Notification
            else if (HdnReportName == "Absent")
            {
                DataSet ds = new DataSet();
                // Same query as the late branch, with the report name "Absent" choosing which
                // columns come back.
                ds = rptEmp.SelectAbsentForEmailNotification(hdnEmpID, HdnFrom, HdnReportName, "");
                DataTable dtData = new DataTable();
                dtData.Columns.Add("EmailtriggetID", typeof(int));
                dtData.Columns.Add("EmployeeID", typeof(int));
                dtData.Columns.Add("Employee_Code_Id", typeof(string));
                dtData.Columns.Add("Employee_Name", typeof(string));
                dtData.Columns.Add("ShiftDate", typeof(string));
                dtData.Columns.Add("AbsentAN", typeof(string));
                dtData.Columns.Add("AbsentFN", typeof(string));
                dtData.Columns.Add("Reason", typeof(string));

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow drData = dtData.NewRow();
                    drData["EmailtriggetID"] = Convert.ToInt32(ds.Tables[0].Rows[i]["EmailtriggetID"]);
                    drData["EmployeeID"] = Convert.ToInt32(ds.Tables[0].Rows[i]["EmployeeID"]);
                    drData["Employee_Code_Id"] = Convert.ToString(ds.Tables[0].Rows[i]["Employee_Code_Id"]);
                    drData["Employee_Name"] = Convert.ToString(ds.Tables[0].Rows[i]["Employee_Name"]);
                    // Absent dates use the fixed dd/MM/yyyy pattern, not the session format.
                    drData["ShiftDate"] = Convert.ToDateTime(ds.Tables[0].Rows[i]["ShiftDate"]).ToString("dd/MM/yyyy");
                    drData["AbsentAN"] = Convert.ToString(ds.Tables[0].Rows[i]["AbsentAN"]);
                    drData["AbsentFN"] = Convert.ToString(ds.Tables[0].Rows[i]["AbsentFN"]);
                    drData["Reason"] = Convert.ToString(ds.Tables[0].Rows[i]["Reason"]);
                    dtData.Rows.Add(drData);
                }
                // Binding runs before the visibility switch, just as in the late branch.
                this.GrvAbsents.DataSource = dtData;
                this.GrvAbsents.DataBind();


                // Only the absent grid, TxtAbsent and the second reason label remain visible.
                Grv_LateIn_Email.Visible = false;
                GrvEarlyExitEmail.Visible = false;
                GrvAbsents.Visible = true;
                Btn_Absent_save.Visible = true;
                Btn_Late_save.Visible = false;
                Btn_Early_Save.Visible = false;
                TxtAbsent.Visible = true;
                TxtEarlyExit.Visible = false;
                TxtReason.Visible = false;

                lblReason3.Visible = false;
                lblReason2.Visible = true;
                lblReason1.Visible = false;
                lblLateEntry.Text = "";

                lblLateEntry.Text = "Absent Reason Entry";

                // Returns so that the early-exit branch and the normal-mode else block are
                // skipped.
                return;

            }
            ////// For Early  Notification
            else if (HdnReportName == "EarlyExit")
            {
                DataSet ds = new DataSet();
                // Same query once more, this time asking for EarlyExit and EarlyExitHrs columns.
                ds = rptEmp.SelectAbsentForEmailNotification(hdnEmpID, HdnFrom, HdnReportName, "");
                DataTable dtData = new DataTable();
                dtData.Columns.Add("EmailtriggetID", typeof(int));
                dtData.Columns.Add("EmployeeID", typeof(int));
                dtData.Columns.Add("Employee_Code_Id", typeof(string));
                dtData.Columns.Add("Employee_Name", typeof(string));
                dtData.Columns.Add("ShiftDate", typeof(string));
                dtData.Columns.Add("EarlyExit", typeof(string));
                dtData.Columns.Add("EarlyExitHrs", typeof(string));
                dtData.Columns.Add("Reason", typeof(string));

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow drData = dtData.NewRow();
                    drData["EmailtriggetID"] = Convert.ToInt32(ds.Tables[0].Rows[i]["EmailtriggetID"]);
                    drData["EmployeeID"] = Convert.ToInt32(ds.Tables[0].Rows[i]["EmployeeID"]);
                    drData["Employee_Code_Id"] = Convert.ToString(ds.Tables[0].Rows[i]["Employee_Code_Id"]);
                    drData["Employee_Name"] = Convert.ToString(ds.Tables[0].Rows[i]["Employee_Name"]);
                    // Early-exit dates are also formatted with the fixed dd/MM/yyyy pattern.
                    drData["ShiftDate"] = Convert.ToDateTime(ds.Tables[0].Rows[i]["ShiftDate"]).ToString("dd/MM/yyyy");
                    drData["EarlyExit"] = Convert.ToString(ds.Tables[0].Rows[i]["EarlyExit"]);
                    drData["EarlyExitHrs"] = Convert.ToString(ds.Tables[0].Rows[i]["EarlyExitHrs"]);
                    drData["Reason"] = Convert.ToString(ds.Tables[0].Rows[i]["Reason"]);
                    dtData.Rows.Add(drData);
                }
                this.GrvEarlyExitEmail.DataSource = dtData;
                this.GrvEarlyExitEmail.DataBind();


                // Only the early-exit grid, its reason box, its save button and the third reason
                // label are left visible.
                Grv_LateIn_Email.Visible = false;
                GrvEarlyExitEmail.Visible = true;
                GrvAbsents.Visible = false;
                Btn_Absent_save.Visible = false;
                Btn_Late_save.Visible = false;
                Btn_Early_Save.Visible = true;
                TxtAbsent.Visible = false;
                TxtEarlyExit.Visible = true;
                TxtReason.Visible = false;

                lblReason3.Visible = true;
                lblReason2.Visible = false;
                lblReason1.Visible = false;
                lblLateEntry.Text = "";

                lblLateEntry.Text = "Early Exit Reason Entry";

                return;

            }
        }
          
        else 
        
        {
            // Normal mode. Every reason-entry control is hidden and the normal report controls
            // keep their markup defaults.
            Grv_LateIn_Email.Visible = false;
            GrvEarlyExitEmail.Visible = false;
            GrvAbsents.Visible = false;
            Btn_Absent_save.Visible = false;
            Btn_Late_save.Visible = false;
            Btn_Early_Save.Visible = false;
            TxtAbsent.Visible = false;
            TxtEarlyExit.Visible = false;
            TxtReason.Visible = false;

            lblReason3.Visible = false;
            lblReason2.Visible = false;
            lblReason1.Visible = false;
        
        }


    }
       
    /// <summary>
    /// Reads the view privilege for page id 37 and the user's group. If the check returns no rows
    /// at all, the user is sent back to the landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(37, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null privilege counts as allowed. For example, viewPrv 1 or DBNull shows the View
            // button, while viewPrv 0 hides it.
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

            // Response.Redirect with a single argument ends the current response, so Page_Load
            // does not continue.
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }

    /// <summary>
    /// Opens the report viewer in a popup by writing a script block straight into the response.
    /// Free-text filters are URL-encoded; the numeric ones are appended as they are.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        try
        {
            // The popup is written only when every validator on the page passes.
            if (Page.IsValid)
            {
                string sValue = "";
                sValue += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                sValue += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
                sValue += "<script language='javascript'>";
                // ParentLevelid is sent twice, as Level and as ParentLevelId, and ReportType is
                // sent under the name Normal. Designation goes through Convert.ToInt32, so a
                // non-numeric value throws FormatException and a missing one is sent as 0.
                sValue += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=LateEntry&dtFrom=" + HttpUtility.UrlEncode(from) +
                    "&dtTo=" + HttpUtility.UrlEncode(to) + "&empid=" + HttpUtility.UrlEncode(EmpID) + "&shft=" + shiftID + "&EmpName=" + HttpUtility.UrlEncode(Empname) + "&Level=" + ParentLevelid +
                    "&EmpCategory=" + employeeCategory + "&EmpType=" + employeeType + "&ParentLevelId=" + ParentLevelid +
                    "&UserGroupName=" + HttpUtility.UrlEncode(userGroupName) + "&GradeLevel=" + HttpUtility.UrlEncode(gradeLevel) + "&Normal=" + HttpUtility.UrlEncode(strReportType) + "&SwipeCard=" + HttpUtility.UrlEncode(strSwipeCard) +
                    "&Designation=" + Convert.ToInt32(Designation) + "&Gender=" + HttpUtility.UrlEncode(Gender) +   
                    "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                sValue += "</script>";
                // Response.Write puts this markup ahead of the page's normal output, so the script
                // runs as the response loads.
                Response.Write(sValue);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Sets the button texts, the title and the main grid's column captions from resources. The
    /// column indexes 0 to 8 must follow the order of grv_LateIn's columns in the markup.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // The two leading non-breaking spaces pad the button text.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblLateEntry.Text = rm.GetString("Reports_LateEntry_Report", ci);

        grv_LateIn.Columns[0].Caption = rm.GetString("email_EmployeeId", ci);
        grv_LateIn.Columns[1].Caption = rm.GetString("email_EmployeeName", ci);
        grv_LateIn.Columns[2].Caption = rm.GetString("LevelDetails_LevelName", ci);
        grv_LateIn.Columns[3].Caption = rm.GetString("Master_Designation", ci);
        grv_LateIn.Columns[4].Caption = rm.GetString("EmployeeMaster_Gender", ci);
        grv_LateIn.Columns[5].Caption = rm.GetString("Reports_Date", ci);
        grv_LateIn.Columns[6].Caption = rm.GetString("ManualTimeEntry_In_Time", ci);
        grv_LateIn.Columns[7].Caption = rm.GetString("Late_Entry_LateBy", ci);
        grv_LateIn.Columns[8].Caption = rm.GetString("email_Reason", ci);

    }

    protected void grv_LateIn_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
    }

    /// <summary>
    /// Handles both export link buttons, which are told apart by CommandName. "excel" writes XLSX,
    /// "pdf" writes PDF, and any other name writes nothing.
    /// </summary>
    protected void btnExport_Click(object sender, System.EventArgs e)
    {
        LinkButton lb = (LinkButton)sender;

        ASPxGridViewExporter1.Landscape = true;
        ASPxGridViewExporter1.LeftMargin = 10;
        ASPxGridViewExporter1.RightMargin = 10;
        // Exports all rows, not only the current grid page.
        ASPxGridViewExporter1.ExportedRowType = DevExpress.Web.GridViewExportedRowType.All;
        ASPxGridViewExporter1.MaxColumnWidth = 400;

        // Points the exporter at the main report grid, not at any of the reason-entry grids.
        ASPxGridViewExporter1.GridViewID = "grv_LateIn";

        // The short date from {0:d} has its slashes turned into dashes, and then every space is
        // removed. So the file name starts with "LateEntryReport-" followed by the dash-separated
        // date.
        string fileName = string.Format("Late Entry Report -{0:d}", System.DateTime.Now).Replace("/", "-").Replace(" ", "");
        ASPxGridViewExporter1.FileName = fileName;
        ASPxGridViewExporter1.PaperKind = System.Drawing.Printing.PaperKind.A3;
        // The header shows the raw From and To query values exactly as they were received.
        ASPxGridViewExporter1.PageHeader.Center = "Late Entry report From - " + Convert.ToString(from) + " To - " + Convert.ToString(to);
        switch (lb.CommandName)
        {
            case "excel":
                ASPxGridViewExporter1.WriteXlsxToResponse();
                break;
            case "pdf":
                ASPxGridViewExporter1.WritePdfToResponse();
                break;
        }

    }



    protected void TextBox1_TextChanged(object sender, EventArgs e)
    {
    }
    protected void grv_LateIn_RowUpdated(object sender, ASPxDataUpdatedEventArgs e)
    {
        e.ToString();
    }
      
    protected void GrvAbsent_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {

    }

    protected void GrvAbsent_RowUpdated(object sender, ASPxDataUpdatedEventArgs e)
    {

    }
    protected void grv_LateIn_RowUpdated1(object sender, ASPxDataUpdatedEventArgs e)
    {

    }
    protected void Grv_LateIn_Email_RowEditing(object sender, GridViewEditEventArgs e)
    {

    }
    protected void Grv_LateIn_Email_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {

    }
    /// <summary>
    /// Page_Load rebinds this grid on every postback in late-entry mode before this handler runs,
    /// so DataBind here reuses that table at the new page index.
    /// </summary>
    protected void Grv_LateIn_Email_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        Grv_LateIn_Email.PageIndex = e.NewPageIndex;
        Grv_LateIn_Email.DataBind();
    }
    protected void Grv_LateIn_Email_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }
    protected void Grv_LateIn_Email_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }



    protected void Btn_Late_save_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Gathers the absent grid's label values into session keys for EmailSend. Mail goes out only
    /// when TxtAbsent holds a reason.
    /// </summary>
    protected void Btn_Absent_save_Click(object sender, EventArgs e)
    {
        string strEmailTriggerID = "";
        string strEmployeeID = "";
        string strAbsentAN = "";
        string strAbsentFN = "";

        // Every row writes the same four session keys. After the loop they hold the last row's
        // values, and with no rows they keep whatever they held before.
        for (int i = 0; i < GrvAbsents.Rows.Count; i++)
        {
            strAbsentAN = ((Label)GrvAbsents.Rows[i].FindControl("lblAbsentANa")).Text;
            strAbsentFN = ((Label)GrvAbsents.Rows[i].FindControl("lblAbsentFNa")).Text;
            // The employee code label is stored under lbl_Employee_Code_Ida, and EmailSend uses
            // that value as the name in absent mails.
            strEmployeeID = ((Label)GrvAbsents.Rows[i].FindControl("lbl_Employee_Code_Ida")).Text;
            strEmailTriggerID = ((Label)GrvAbsents.Rows[i].FindControl("lblEmailtriggetIDA")).Text;

            Session["EmailtriggetID"] = strEmailTriggerID;
            Session["lbl_Employee_Code_Ida"] = strEmployeeID;
            Session["lblAbsentANa"] = strAbsentAN;
            Session["lblAbsentFNa"] = strAbsentFN;

        }


        // An empty reason only registers an alert script. Nothing is mailed and nothing is saved.
        if (TxtAbsent.Text == "")
        {
            string strscript = "<script language='javascript'>";
            strscript += "alert(' Enter the Reason');";
            strscript += "</script>";
            Page.RegisterStartupScript("Alert", strscript);
        }
        else
        {
            // EmailSend reads the session keys written by the loop above, so it has to come after
            // that loop.
            EmailSend();
            // The saved message is left in the session for the next page to read.
            Session["LateEmailSave"] = "Reason Save successfully";
            string strscript = "<script language='javascript'>";
            strscript += "alert('Reason Save successfully');";
            strscript += "</script>";
            Page.RegisterStartupScript("Alert", strscript);
            string sValue = "";
            sValue += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
            sValue += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
            sValue += "<script language='javascript'>";
            // Response.Redirect ends the current response by default.
            Response.Redirect("../DashBoard.aspx");
            Response.Write(sValue);
        }
        
        

    }

    /// <summary>
    /// Late-entry save. It copies the late grid's name, trigger id, late-in time and late hours
    /// into session keys, then mails the reason in TxtReason.
    /// </summary>
    protected void Btn_Late_save_Click1(object sender, EventArgs e)
    {
        string strEmailTriggerID = "";
        string strEmployeeName = "";
        string strLateHrsl = "";
        string strLateEntryl = "";



        // As in the absent handler, each row overwrites the same keys, so the last row wins.
        for (int i = 0; i < Grv_LateIn_Email.Rows.Count; i++)
        {
            strEmployeeName = ((Label)Grv_LateIn_Email.Rows[i].FindControl("lblEmployee_Namel")).Text;
            strEmailTriggerID = ((Label)Grv_LateIn_Email.Rows[i].FindControl("lblEmailtriggetID")).Text;
            strLateHrsl = ((Label)Grv_LateIn_Email.Rows[i].FindControl("lblLateHrsl")).Text;
            strLateEntryl = ((Label)Grv_LateIn_Email.Rows[i].FindControl("lblLateEntryl")).Text;


            Session["EmailtriggetID"] = strEmailTriggerID;
            Session["lblEmployee_Namel"] = strEmployeeName;
            Session["lblLateEntryl"] = strLateEntryl;
            Session["lblLateHrsl"] = strLateHrsl;
        }
        // With an empty reason the user only sees an alert, and EmailSend is not called.
        if (TxtReason.Text == "")
        {
            string strscript = "<script language='javascript'>";
            strscript += "alert(' Enter the Reason');";
            strscript += "</script>";
            Page.RegisterStartupScript("Alert", strscript);
        }
        else
        {
            // Sends the mail and records the reason before the redirect to the dashboard.
            EmailSend();
            Session["LateEmailSave"] = "Reason Save successfully";
            string strscript = "<script language='javascript'>";
            strscript += "alert('Reason Save successfully');";
            strscript += "</script>";
            Page.RegisterStartupScript("Alert", strscript);

            string sValue = "";
            sValue += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
            sValue += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
            sValue += "<script language='javascript'>";
            Response.Redirect("../DashBoard.aspx");
            Response.Write(sValue);
        }
    }
       
    /// <summary>
    /// Early-exit save. It copies the early-out time, early hours, name and trigger id into session
    /// keys, then mails the reason in TxtEarlyExit.
    /// </summary>
    protected void Btn_Early_Save_Click(object sender, EventArgs e)
    {
        string strEmailTriggerID = "";
        string strEmployeeName = "";
        string strEarlyOut = "";
        string strEarlyHrs = "";

        // The keys here are the ones EmailSend reads in its EarlyExit branch: lblEmployee_NameE,
        // lblEarlyExit and lblEarlyExitHrs.
        for (int i = 0; i < GrvEarlyExitEmail.Rows.Count; i++)
        {
            strEarlyHrs = ((Label)GrvEarlyExitEmail.Rows[i].FindControl("lblEarlyExitHrs")).Text;
            strEarlyOut = ((Label)GrvEarlyExitEmail.Rows[i].FindControl("lblEarlyExit")).Text;
            strEmployeeName = ((Label)GrvEarlyExitEmail.Rows[i].FindControl("lblEmployee_NameE")).Text;
            strEmailTriggerID = ((Label)GrvEarlyExitEmail.Rows[i].FindControl("lblEmailtriggetIDE")).Text;

            Session["EmailtriggetID"] = strEmailTriggerID;
            Session["lblEmployee_NameE"] = strEmployeeName;
            Session["lblEarlyExit"] = strEarlyOut;
            Session["lblEarlyExitHrs"] = strEarlyHrs;


        }
        // With an empty reason the user only sees an alert, and EmailSend is not called.
        if (TxtEarlyExit.Text == "")
        {
            string strscript = "<script language='javascript'>";
            strscript += "alert(' Enter the Reason');";
            strscript += "</script>";
            Page.RegisterStartupScript("Alert", strscript);
        }
        else
        {
            // Sends the mail and records the reason before the response ends.
            EmailSend();
            Session["LateEmailSave"] = "Reason Save successfully";
            string strscript = "<script language='javascript'>";
            strscript += "alert('Reason Save successfully');";
            strscript += "</script>";
            Page.RegisterStartupScript("Alert", strscript);

            string sValue = "";
            sValue += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
            sValue += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
            sValue += "<script language='javascript'>";
            Response.Write(sValue);
            // The redirect ends the response once the markup above has been written.
            Response.Redirect("../DashBoard.aspx");
        }   
        
    }

    /// <summary>
    /// Stores the text of the TextBox1l in the same grid row as the changed box under
    /// Session["Reason"]. The row is reached through the sender's NamingContainer.
    /// </summary>
    protected void TextBox1l_TextChanged(object sender, EventArgs e)
    {
        TextBox txtReason = (TextBox)sender;
        GridViewRow row = (GridViewRow)txtReason.NamingContainer;
        TextBox txtReason1 = (TextBox)row.FindControl("TextBox1l");
         Session["Reason"] = txtReason1.Text;
    }

    /// <summary>
    /// Builds and sends one notification mail and then records the reason. It relies on
    /// HdnReportName, the session keys filled by the calling save handler, and the visible reason
    /// box.
    /// </summary>
    private void EmailSend()
    {
        DataTable dt = new DataTable();

        string strbody = string.Empty;

        MailMessage mailMessage = new MailMessage { Body = "" };

        // The template is chosen by its script name. If no row comes back, Rows[0] throws
        // IndexOutOfRangeException.
        dt = objLeaveApplicationEventData.GetEmailScripts("Late IN Reason Approval");
        strbody = Convert.ToString(dt.Rows[0]["ScriptText"]);

        DateTime dt5;

        // HdnFrom is parsed with the current culture and then round-tripped through dd/MMM/yyyy,
        // which drops any time of day. For example, a value carrying 10:30 ends up at midnight of
        // the same day.
        dt5 = Convert.ToDateTime(HdnFrom);
        DateTime dtShiftDate = Convert.ToDateTime(dt5.ToString("dd/MMM/yyyy"));

        string employeeName = "";
        string strSubject = "";
        string departmentname = "";
        string PUNCHtime = "";
        string hours = "";
        DataSet dsMail = new DataSet();
        // Rows are read by position: row 0 is the employee's email, row 1 the manager's email and
        // code, row 2 the reporting authority's email and code, and row 3 the department name,
        // held in the EmployeeEmail column. Fewer than four rows throws IndexOutOfRangeException.
        dsMail = getMail.SelectTriggerEmail(hdnEmpID);
        string employeeEmail = dsMail.Tables[0].Rows[0]["EmployeeEmail"].ToString();
        string managerEmail = dsMail.Tables[0].Rows[1]["EmployeeEmail"].ToString();
        string ReportEmail = dsMail.Tables[0].Rows[2]["EmployeeEmail"].ToString();
        string Department_Name = dsMail.Tables[0].Rows[3]["EmployeeEmail"].ToString();
        string Report = dsMail.Tables[0].Rows[1]["EmployeeCodes"].ToString();
        string Authority = dsMail.Tables[0].Rows[2]["EmployeeCodes"].ToString();
        string status = "";
        int Emailtrigger = 0;

        // When the authority and the manager share an address, the mail goes to that address with
        // status Forwarded. Otherwise it goes to the manager with status Pending. The same status
        // later decides what is recorded.
        if (ReportEmail == managerEmail)
        {

            status = "Forwarded";
            mailMessage.To.Add(new MailAddress(ReportEmail));
            // The subject prefix and the employee name come from the report name. Each mode reads
            // the name key its own save handler wrote.
            if (hdnEmpID != "" & HdnReportName == "LateEntry" & HdnFrom != "" & HdnTo != "")
            {
                strSubject = "Timecheck Notification-Late Entry Reason -Forwarded ";
                employeeName = Convert.ToString(Session["lblEmployee_Namel"]);
            }
            else if (hdnEmpID != "" & HdnReportName == "Absent" & HdnFrom != "" & HdnTo != "")
            {
                strSubject = "Timecheck Notification-Absent Entry Reason -Forwarded ";
                employeeName = Convert.ToString(Session["lbl_Employee_Code_Ida"]);
            }
            else if (hdnEmpID != "" & HdnReportName == "EarlyExit" & HdnFrom != "" & HdnTo != "")
            {
                strSubject = "Timecheck Notification-Early Exit Entry Reason -Forwarded ";
                employeeName = Convert.ToString(Session["lblEmployee_NameE"]);
            }

            // Subject layout: prefix, then " | " and the shift date, then " | " and the session
            // employee id, then " - " and the name.
            mailMessage.Subject = strSubject + " | " + dtShiftDate.ToString("dd/MMM/yyyy") + " | " + Convert.ToString(Session["hdnEmpID"]) + " - " + employeeName;
        }
        else
        {
            status = "Pending";
            mailMessage.To.Add(new MailAddress(managerEmail));
            if (hdnEmpID != "" & HdnReportName == "LateEntry" & HdnFrom != "" & HdnTo != "")
            {
                strSubject = "Timecheck Notification-Late Entry Reason -Pending ";
                employeeName = Convert.ToString(Session["lblEmployee_Namel"]);
            }
            else if (hdnEmpID != "" & HdnReportName == "Absent" & HdnFrom != "" & HdnTo != "")
            {
                strSubject = "Timecheck Notification-Absent Entry Reason -Pending ";
                employeeName = Convert.ToString(Session["lbl_Employee_Code_Ida"]);
            }
            else if (hdnEmpID != "" & HdnReportName == "EarlyExit" & HdnFrom != "" & HdnTo != "")
            {
                strSubject = "Timecheck Notification-Early Entry Reason -Pending ";
                employeeName = Convert.ToString(Session["lblEmployee_NameE"]);
            }

            mailMessage.Subject = strSubject + " | " + dtShiftDate.ToString("dd/MMM/yyyy") + " | " + Convert.ToString(Session["hdnEmpID"]) + " - " + employeeName;
        }

        // Body assembly for late entries. Each placeholder in the template is replaced in turn,
        // and a placeholder that is not in the template is simply left as it is.
        if (hdnEmpID != "" & HdnReportName == "LateEntry" & HdnFrom != "" & HdnTo != "")
        {
            if (ReportEmail == managerEmail)
            {
                departmentname = Department_Name;
                PUNCHtime = Convert.ToString(Session["lblLateEntryl"]);
                hours = Convert.ToString(Session["lblLateHrsl"]);
                // The mail is sent from the employee's own address as returned in row 0.
                mailMessage.From = new MailAddress(employeeEmail);
                // The direction placeholder is replaced in strbody first. The next line builds
                // Body from that updated strbody, so the direction change carries into every later
                // replacement.
                strbody = strbody.Replace("<<ltr_rtl>>", rm.GetString("Direction", objCultureInfo));
                mailMessage.Body = strbody.Replace("<<lblEmailNotificationapplicationform>>", "Notification for the Late IN occurence Form");
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeeid>>", "Employee ID");
                mailMessage.Body = mailMessage.Body.Replace("<<employeeid>>", Convert.ToString(hdnEmpID));
                mailMessage.Body = mailMessage.Body.Replace("<<employeename>>", employeeName);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeename>>", "Employee Name");
                mailMessage.Body = mailMessage.Body.Replace("<<lblDepartmentname>>", "Department");
                mailMessage.Body = mailMessage.Body.Replace("<<departmentname>>", departmentname);
                mailMessage.Body = mailMessage.Body.Replace("<<lblShiftdate>>", "Shift Date");
                mailMessage.Body = mailMessage.Body.Replace("<<Shiftdate>>", dtShiftDate.ToString("dd/MMM/yyyy"));
                mailMessage.Body = mailMessage.Body.Replace("<<lblPunchtime>>", "Shift In Time");
                mailMessage.Body = mailMessage.Body.Replace("<<punchtime>>", Convert.ToString(PUNCHtime));
                mailMessage.Body = mailMessage.Body.Replace("<<lblhours>>", "Late In Hours");
                mailMessage.Body = mailMessage.Body.Replace("<<hours>>", Convert.ToString(hours));
                mailMessage.Body = mailMessage.Body.Replace("<<lblReason>>", "Reason");
                mailMessage.Body = mailMessage.Body.Replace("<<Reason>>", TxtReason.Text);
                // The link appends the authority's code as Authority in the Forwarded case, while
                // the Pending case appends the manager's code as Rep. None of these values are
                // URL-encoded.
                mailMessage.Body = mailMessage.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?EmpID=" + hdnEmpID + "&ReportName=" + HdnReportName + "&From=" + HdnFrom + "&Authority=" + Authority);
                objClassCommon.SendMail(mailMessage);
            }
            else
            {
                // Pending case. Same body as above except for the link parameter.
                departmentname = Department_Name;
                PUNCHtime = Convert.ToString(Session["lblLateEntryl"]);
                hours = Convert.ToString(Session["lblLateHrsl"]);
                mailMessage.From = new MailAddress(employeeEmail);
                strbody = strbody.Replace("<<ltr_rtl>>", rm.GetString("Direction", objCultureInfo));
                mailMessage.Body = strbody.Replace("<<lblEmailNotificationapplicationform>>", "Notification for the Late IN occurence Form");
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeeid>>", "Employee ID");
                mailMessage.Body = mailMessage.Body.Replace("<<employeeid>>", Convert.ToString(hdnEmpID));
                mailMessage.Body = mailMessage.Body.Replace("<<employeename>>", employeeName);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeename>>", "Employee Name");
                mailMessage.Body = mailMessage.Body.Replace("<<lblDepartmentname>>", "Department");
                mailMessage.Body = mailMessage.Body.Replace("<<departmentname>>", departmentname);
                mailMessage.Body = mailMessage.Body.Replace("<<lblShiftdate>>", "Shift Date");
                mailMessage.Body = mailMessage.Body.Replace("<<Shiftdate>>", dtShiftDate.ToString("dd/MMM/yyyy"));
                mailMessage.Body = mailMessage.Body.Replace("<<lblPunchtime>>", "Shift In Time");
                mailMessage.Body = mailMessage.Body.Replace("<<punchtime>>", Convert.ToString(PUNCHtime));
                mailMessage.Body = mailMessage.Body.Replace("<<lblhours>>", "Late In Hours");
                mailMessage.Body = mailMessage.Body.Replace("<<hours>>", Convert.ToString(hours));
                mailMessage.Body = mailMessage.Body.Replace("<<lblReason>>", "Reason");
                mailMessage.Body = mailMessage.Body.Replace("<<Reason>>", TxtReason.Text);
                // Pending link: the manager's code from row 1 travels as Rep.
                mailMessage.Body = mailMessage.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?EmpID=" + hdnEmpID + "&ReportName=" + HdnReportName + "&From=" + HdnFrom + "&Rep=" + Report);
                objClassCommon.SendMail(mailMessage);


            }
        }
        else if (hdnEmpID != "" & HdnReportName == "Absent" & HdnFrom != "" & HdnTo != "")
        {
            string strFormTitle = "";
            DateTime dt4;
            dt4 = Convert.ToDateTime(HdnFrom);
            DateTime dtAbsentDate = Convert.ToDateTime(dt4.ToString("dd/MMM/yyyy"));

            
            if (ReportEmail == managerEmail)
            {
                strFormTitle = "Notification for the Absent occurence Form";
                departmentname = Department_Name;
                // lblAbsentFNa fills the first-session field and lblAbsentANa fills the second,
                // following the keys set in Btn_Absent_save_Click.
                PUNCHtime = Convert.ToString(Session["lblAbsentFNa"]);
                hours = Convert.ToString(Session["lblAbsentANa"]);
                mailMessage.From = new MailAddress(employeeEmail);
                strbody = strbody.Replace("<<ltr_rtl>>", rm.GetString("Direction", objCultureInfo));
                mailMessage.Body = strbody.Replace("<<lblEmailNotificationapplicationform>>", strFormTitle);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeeid>>", "Employee ID");
                mailMessage.Body = mailMessage.Body.Replace("<<employeeid>>", Convert.ToString(hdnEmpID));
                mailMessage.Body = mailMessage.Body.Replace("<<employeename>>", employeeName);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeename>>", "Employee Name");
                mailMessage.Body = mailMessage.Body.Replace("<<lblDepartmentname>>", "Department");
                mailMessage.Body = mailMessage.Body.Replace("<<departmentname>>", departmentname);
                mailMessage.Body = mailMessage.Body.Replace("<<lblShiftdate>>", "Shift Date");
                mailMessage.Body = mailMessage.Body.Replace("<<Shiftdate>>", dtAbsentDate.ToString("dd/MMM/yyyy"));
                mailMessage.Body = mailMessage.Body.Replace("<<lblPunchtime>>", "First Session");
                mailMessage.Body = mailMessage.Body.Replace("<<punchtime>>", Convert.ToString(PUNCHtime));
                mailMessage.Body = mailMessage.Body.Replace("<<lblhours>>", "Secound Session");
                mailMessage.Body = mailMessage.Body.Replace("<<hours>>", Convert.ToString(hours));
                mailMessage.Body = mailMessage.Body.Replace("<<lblReason>>", "Reason");
                mailMessage.Body = mailMessage.Body.Replace("<<Reason>>", TxtAbsent.Text);
                // Forwarded case. The link carries the authority code.
                mailMessage.Body = mailMessage.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?EmpID=" + hdnEmpID + "&ReportName=" + HdnReportName + "&From=" + HdnFrom + "&Authority=" + Authority);
                objClassCommon.SendMail(mailMessage);
            }
            else
            {
                // Pending case, which differs only in its link parameter.
                strFormTitle = "Notification for the Absent occurence Form";
                departmentname = Department_Name;
                PUNCHtime = Convert.ToString(Session["lblAbsentFNa"]);
                hours = Convert.ToString(Session["lblAbsentANa"]);
                mailMessage.From = new MailAddress(employeeEmail);
                strbody = strbody.Replace("<<ltr_rtl>>", rm.GetString("Direction", objCultureInfo));
                mailMessage.Body = strbody.Replace("<<lblEmailNotificationapplicationform>>", strFormTitle);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeeid>>", "Employee ID");
                mailMessage.Body = mailMessage.Body.Replace("<<employeeid>>", Convert.ToString(hdnEmpID));
                mailMessage.Body = mailMessage.Body.Replace("<<employeename>>", employeeName);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeename>>", "Employee Name");
                mailMessage.Body = mailMessage.Body.Replace("<<lblDepartmentname>>", "Department");
                mailMessage.Body = mailMessage.Body.Replace("<<departmentname>>", departmentname);
                mailMessage.Body = mailMessage.Body.Replace("<<lblShiftdate>>", "Shift Date");
                mailMessage.Body = mailMessage.Body.Replace("<<Shiftdate>>", dtAbsentDate.ToString("dd/MMM/yyyy"));
                mailMessage.Body = mailMessage.Body.Replace("<<lblPunchtime>>", "First Session");
                mailMessage.Body = mailMessage.Body.Replace("<<punchtime>>", Convert.ToString(PUNCHtime));
                mailMessage.Body = mailMessage.Body.Replace("<<lblhours>>", "Secound Session");
                mailMessage.Body = mailMessage.Body.Replace("<<hours>>", Convert.ToString(hours));
                mailMessage.Body = mailMessage.Body.Replace("<<lblReason>>", "Reason");
                mailMessage.Body = mailMessage.Body.Replace("<<Reason>>", TxtAbsent.Text);
                // Pending link: the manager's code travels as Rep.
                mailMessage.Body = mailMessage.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?EmpID=" + hdnEmpID + "&ReportName=" + HdnReportName + "&From=" + HdnFrom + "&Rep=" + Report);
                objClassCommon.SendMail(mailMessage);
            }
        }
        else if (hdnEmpID != "" & HdnReportName == "EarlyExit" & HdnFrom != "" & HdnTo != "")
        {
            string strFormTitle = "";
            DateTime dt2;
            dt2 = Convert.ToDateTime(HdnFrom);
            DateTime dtEarlyExitDate = Convert.ToDateTime(dt2.ToString("dd/MMM/yyyy"));


            if (ReportEmail == managerEmail)
            {
                strFormTitle = "Notification for the Early Exit occurence Form";
                departmentname = Department_Name;
                PUNCHtime = Convert.ToString(Session["lblEarlyExit"]);
                hours = Convert.ToString(Session["lblEarlyExitHrs"]);
                mailMessage.From = new MailAddress(employeeEmail);
                strbody = strbody.Replace("<<ltr_rtl>>", rm.GetString("Direction", objCultureInfo));
                mailMessage.Body = strbody.Replace("<<lblEmailNotificationapplicationform>>", strFormTitle);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeeid>>", "Employee ID");
                mailMessage.Body = mailMessage.Body.Replace("<<employeeid>>", Convert.ToString(hdnEmpID));
                mailMessage.Body = mailMessage.Body.Replace("<<employeename>>", employeeName);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeename>>", "Employee Name");
                mailMessage.Body = mailMessage.Body.Replace("<<lblDepartmentname>>", "Department");
                mailMessage.Body = mailMessage.Body.Replace("<<departmentname>>", departmentname);
                mailMessage.Body = mailMessage.Body.Replace("<<lblShiftdate>>", "Shift Date");
                mailMessage.Body = mailMessage.Body.Replace("<<Shiftdate>>", dtEarlyExitDate.ToString("dd/MMM/yyyy"));
                mailMessage.Body = mailMessage.Body.Replace("<<lblPunchtime>>", "Early Out");
                mailMessage.Body = mailMessage.Body.Replace("<<punchtime>>", Convert.ToString(PUNCHtime));
                mailMessage.Body = mailMessage.Body.Replace("<<lblhours>>", "Early Hrs");
                mailMessage.Body = mailMessage.Body.Replace("<<hours>>", Convert.ToString(hours));
                mailMessage.Body = mailMessage.Body.Replace("<<lblReason>>", "Reason");
                mailMessage.Body = mailMessage.Body.Replace("<<Reason>>", TxtEarlyExit.Text);
                // Forwarded case. The link carries the authority code.
                mailMessage.Body = mailMessage.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?EmpID=" + hdnEmpID + "&ReportName=" + HdnReportName + "&From=" + HdnFrom + "&Authority=" + Authority);
                objClassCommon.SendMail(mailMessage);
            }
            else
            {

                // Pending case, which differs only in its link parameter.
                strFormTitle = "Notification for the Early Exit occurence Form";
                departmentname = Department_Name;
                PUNCHtime = Convert.ToString(Session["lblEarlyExit"]);
                hours = Convert.ToString(Session["lblEarlyExitHrs"]);
                mailMessage.From = new MailAddress(employeeEmail);
                strbody = strbody.Replace("<<ltr_rtl>>", rm.GetString("Direction", objCultureInfo));
                mailMessage.Body = strbody.Replace("<<lblEmailNotificationapplicationform>>", strFormTitle);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeeid>>", "Employee ID");
                mailMessage.Body = mailMessage.Body.Replace("<<employeeid>>", Convert.ToString(hdnEmpID));
                mailMessage.Body = mailMessage.Body.Replace("<<employeename>>", employeeName);
                mailMessage.Body = mailMessage.Body.Replace("<<lblemployeename>>", "Employee Name");
                mailMessage.Body = mailMessage.Body.Replace("<<lblDepartmentname>>", "Department");
                mailMessage.Body = mailMessage.Body.Replace("<<departmentname>>", departmentname);
                mailMessage.Body = mailMessage.Body.Replace("<<lblShiftdate>>", "Shift Date");
                mailMessage.Body = mailMessage.Body.Replace("<<Shiftdate>>", dtEarlyExitDate.ToString("dd/MMM/yyyy"));
                mailMessage.Body = mailMessage.Body.Replace("<<lblPunchtime>>", "Early Out");
                mailMessage.Body = mailMessage.Body.Replace("<<punchtime>>", Convert.ToString(PUNCHtime));
                mailMessage.Body = mailMessage.Body.Replace("<<lblhours>>", "Early Hrs");
                mailMessage.Body = mailMessage.Body.Replace("<<hours>>", Convert.ToString(hours));
                mailMessage.Body = mailMessage.Body.Replace("<<lblReason>>", "Reason");
                mailMessage.Body = mailMessage.Body.Replace("<<Reason>>", TxtEarlyExit.Text);
                // Pending link: the manager's code travels as Rep.
                mailMessage.Body = mailMessage.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?EmpID=" + hdnEmpID + "&ReportName=" + HdnReportName + "&From=" + HdnFrom + "&Rep=" + Report);
                objClassCommon.SendMail(mailMessage);
            }

        }
        // This is the trigger id of the last grid row the save handler copied. A missing key
        // becomes 0.
        Emailtrigger = Convert.ToInt32(Session["EmailtriggetID"]);

        // Records the reason under the same status used for the mail. The boxes are checked in the
        // order late, absent, early-exit, and the first non-empty one is used. Only the box shown
        // in the current mode is rendered, so the hidden ones post back empty.
        if (status == "Forwarded")
        {

            if (TxtReason.Text != "")
            {
                LateUpdate.ReasonEntry_LateInEmailUpdate(Emailtrigger, TxtReason.Text, "Forwarded");
            }
            else if (TxtAbsent.Text != "")
            {
                LateUpdate.ReasonEntry_LateInEmailUpdate(Emailtrigger, TxtAbsent.Text, "Forwarded");
            }
            else if (TxtEarlyExit.Text != "")
            {
                LateUpdate.ReasonEntry_LateInEmailUpdate(Emailtrigger, TxtEarlyExit.Text, "Forwarded");
            }
        }
        else
        {

            if (TxtReason.Text != "")
            {
                LateUpdate.ReasonEntry_LateInEmailUpdate(Emailtrigger, TxtReason.Text, "Pending");
            }
            else if (TxtAbsent.Text != "")
            {
                LateUpdate.ReasonEntry_LateInEmailUpdate(Emailtrigger, TxtAbsent.Text, "Pending");
            }
            else if (TxtEarlyExit.Text != "")
            {
                LateUpdate.ReasonEntry_LateInEmailUpdate(Emailtrigger, TxtEarlyExit.Text, "Pending");
            }



        }
        // Removing the four mode keys ends reason-entry mode, so the next load of this page shows
        // the normal report. Session["hdnEmpID"] is still read in the subject above, so these
        // removals must stay last.
        foreach (string key in new[] { "hdnEmpID", "HdnReportName", "HdnFrom", "HdnTo" }) Session.Remove(key);
    }

}
