/*
 * Runs a leave analysis report page. On every request it loads localized captions from the
 * resource set named by the active-language session value and checks the user group's view right.
 * It also converts the From and To text boxes into strFromdate and strTodate through
 * objCommon.DateConvertion. On first load it fills the category, type, month and year lists, sets
 * both dates to today and ticks all three intimation checkboxes. Custom validators re-parse the
 * dates; when the page is valid, the View click builds a header row and writes a script that opens
 * the report viewer with the filters in its query string. Session["Date"] is set to a month/1/year
 * string before each rebind of the notes grid, the grid's note texts are joined into
 * Session["Remarks"], and notes are saved and deleted through rptEmp.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
using System.IO;
using System.Data.OleDb;
using System.Data;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Text;
using System.Web.UI.HtmlControls;

public partial class Reports_TA_UI_Report_LeaveAnalysis : Base.BasePage
{
    #region Variables Declaration
    /// <summary>
    /// Built anew in each Page_Load from the active-language session value. Only LoadStrings reads
    /// it, so it must be set before LoadStrings runs.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    LeaveSettingsEventData_Angler objLeaveEventData = new LeaveSettingsEventData_Angler();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Holds the converted From date. Page_Load sets it on every request, so btn_View_Click, which
    /// runs later, reads the converted value rather than the raw text; the validators also
    /// overwrite it.
    /// </summary>
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_LeaveType= new DataSet();
    /// <summary>
    /// Set in Page_Load from the user group name. A value of 1 or more hides the employee filters
    /// and makes View send the session's own employee code.
    /// </summary>
    int intIndividualUser;
    #endregion
    #region Events

    /// <summary>
    /// Runs on every request, postbacks included, so captions, rights, the individual-user check
    /// and the converted dates are current before any control event handler runs.
    /// </summary>
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        ///---------- Code for Multilingual Support -----------------
        string gstrCurrentClture = Session["Session_ActiveLanguage"].ToString();
        // The session language value is used as the resource base name in the App_GlobalResources
        // assembly; a missing Session_ActiveLanguage value makes ToString throw here.
        rm = new ResourceManager(gstrCurrentClture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        ///---------------------------------------------------------
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // UserRights can redirect to the landing page before the rest of this method runs.
        LoadStrings(ci);
        UserRights();
        if (!IsPostBack)
        {
            // The same value 82 is passed to checkRights in UserRights.
            objCommon.menu("LeaveReports", "82");
            Session["Remarks"] = "";
            BindingEmployeeCategoryandType();
            Hidden1.Value = Session["IDateFormat"].ToString();
            // Today's short date string is parsed back and reformatted in the session's
            // MDateFormat, so both boxes show today in the user's display format.
            txtFromDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            AddMonthNames();
            AddEndYearsList();
            // The month and year lists must be filled first. With month value 3 selected, this
            // gives "3/1/" followed by the selected year.
            string strselDate = ddlMonth.SelectedItem.Value + "/1/" + ddlYear.SelectedItem.Value;
            Session["Date"] = strselDate;
            // Rebinding the notes grid and appending each non-empty lblNotes text rebuilds
            // Session["Remarks"]. The same loop appears in the View click and in both list change
            // handlers.
            grdRemarks.DataBind();
            Session["Remarks"] = "";
            foreach (GridViewRow row in grdRemarks.Rows)
            {
                Label lblNotes = (Label)row.FindControl("lblNotes");
                if (lblNotes.Text != "")
                {
                    Session["Remarks"] = Session["Remarks"] + lblNotes.Text;
                }
            }
            // All three intimation types start ticked, so a first View includes every type.
            chkPlannedLeave.Checked = true;
            chkUnPlannedLeaveWI.Checked = true;
            chkUnPlannedLeaveWOI.Checked = true;
        }
        // Evaluated on each request because btn_View_Click reads intIndividualUser. Clearing the
        // placeholder and hiding the details div removes the employee filters for such users.
        intIndividualUser = objCheckUser.CheckIndividualUser(Session["UserGroupName"].ToString());
        if (intIndividualUser >= 1)
        {
            PlaceHolderLeaveApplication.Controls.Clear();
            divEmployeeDetails.Visible = false;

        }
        // The dates are converted here, after any posted values are loaded, so handlers see the
        // current box contents in the form that DateTime.Parse later reads.
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
      
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

    }
    #endregion

    /// <summary>
    /// Fills the category and type lists from objEmployee with an empty filter. A null DataSet or
    /// an empty first table leaves that list unbound; a non-null set is disposed after this step.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        #region DataSets
        DataSet ds_Category = new DataSet();
        DataSet ds_Type = new DataSet();
        #endregion

        #region Bind Category Details
        ds_Category = objEmployee.SelectCategoryDetailsEmployee(string.Empty);
        if (ds_Category != null)
        {
            if (ds_Category.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds_Category;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            ds_Category.Dispose();
        }
        #endregion

        #region Bind Type Details
        ds_Type = objEmployee.SelectTypeDetailsEmployee(string.Empty);
        if (ds_Type != null)
        {
            if (ds_Type.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds_Type;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds_Type.Dispose();
        }
        #endregion
    }

    #region Validation
    /// <summary>
    /// From Date Validation
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        // Valid when the converted From date is today or earlier. The whole-day difference from
        // today must be zero or less, so a date one day ahead gives 1 and fails; any conversion or
        // parse error fails through the catch.
        try
        {        
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate) ;
            // Today.Date has no time part, so Days counts whole days between the two dates.
            DateTime dtToday = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime frmDate;
            frmDate = DateTime.Parse(strFromdate);
            TimeSpan diffResult = frmDate.Subtract(dtToday);
            int intdays = diffResult.Days;
            if (intdays <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
            }

        }
        catch
        {
            e.IsValid = false;
        }
    }
    /// <summary>
    /// To Date Validation
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        // Applies the ValidateFromDate rule to the To box: a future date fails, and text that
        // can't be converted or parsed fails through the catch.
        try
        {
           
            
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime dtToday = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime frmDate;
            frmDate = DateTime.Parse(strTodate);
            TimeSpan diffResult = frmDate.Subtract(dtToday); 
            int intdays = diffResult.Days;
            if (intdays <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }
    /// <summary>
    /// Comparing Date
    /// </summary>
    /// <param name="s"></param>
    /// <param name="e"></param>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        // Passes when To minus From is zero or more whole days. Equal dates give 0 and pass; a
        // From date one day after To gives -1 and fails.
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime todate = DateTime.Parse(strTodate);
            DateTime frmDate;
            frmDate = DateTime.Parse(strFromdate);
            TimeSpan diffResult = todate.Subtract(frmDate);
            int intdays = diffResult.Days;
            if (intdays >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }
    #endregion
    /// <summary>
    /// Does its work only when Page.IsValid, that is, when the validators above have passed. Any
    /// exception is written into the response.
    /// </summary>
    protected void btn_View_Click(object sender, System.EventArgs e)
    {
        #region Code to Get Time for which Report Displayed
        // Clears the entry date box that btnSave_Click reads.
        txtEntryDate.Text = string.Empty;

        #endregion

        try
        {
            #region Checking for Valid Page
            if (Page.IsValid)
            {
                #region Check For Session
                String strScript = string.Empty;
                string strMessage = string.Empty;
                strScript = "";
                strScript += "<script language='javascript'>";
                Boolean blnIsSessionAvailable = true;
                // A missing or zero parentLevelId means no company is chosen. The handler
                // registers an alert and returns before building the header.
                if (this.Session["parentLevelId"] == null)
                {
                    blnIsSessionAvailable = false;
                }
                else if (Convert.ToInt32(this.Session["parentLevelId"]) == 0)
                {
                    blnIsSessionAvailable = false;
                }
                if (!blnIsSessionAvailable)
                {
                    strMessage = "Select a company";
                    strScript = strScript + "alert('" + strMessage + "');";
                    strScript += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strScript);
                    return;
                }
                #endregion
                #region Variable Decelaration
                DataTable tblHeader = new DataTable();
                // CreateHeader supplies the header columns; this method fills and adds one row.
                tblHeader = hdrTable.CreateHeader();//calling to CreateHeader Table
                tblHeader.TableName = "Header";


                DataRow drHeader = tblHeader.NewRow();

                //Build the Report Header
                drHeader["Link"] = 1;

                drHeader["Hdr1"] = string.Empty;
                drHeader["Hdr2"] = string.Empty;

                // Address1 carries the trimmed remarks text. Session["Remarks"] holds it only
                // until the grid loop below resets and rebuilds it.
                drHeader["Address1"] = txtRemarks.Text.Trim();
                Session["Remarks"] = txtRemarks.Text.Trim();               
                drHeader["Address2"] = string.Empty;

                drHeader["ReportName"] = "Leave Analysis Report";
                if (txtFromDate.Text != string.Empty)
                {
                    // strFromdate was already converted from MDateFormat, so it parses here and is
                    // shown as dd-MMM-yyyy.
                    DateTime fDate = DateTime.Parse(strFromdate);
                    drHeader["FromDate"] = fDate.ToString("dd-MMM-yyyy");
                }
                else
                {
                    drHeader["FromDate"] = string.Empty;
                }
                if (txtToDate.Text != string.Empty)
                {
                    DateTime eDate = DateTime.Parse(strTodate);
                    drHeader["ToDate"] = eDate.ToString("dd-MMM-yyyy");
                }
                else
                {
                    drHeader["ToDate"] = string.Empty;
                }
                tblHeader.Rows.Add(drHeader);

                String fromdate;
                String todate;
                // An empty box sends an empty value rather than a converted one.
                if (txtFromDate.Text != string.Empty)
                {

                    fromdate = strFromdate;
                }
                else
                {
                    fromdate = string.Empty;
                }
                if (txtToDate.Text != string.Empty)
                {

                    todate = strTodate;
                }
                else
                {
                    todate = string.Empty;
                }


                string strID = string.Empty;
                string strEmpname = string.Empty;
                string strEmpID = string.Empty;
                string strLevels = string.Empty;

                string PlannedLeave;
                string LeaveWI;
                string LeaveWOI;
                // Individual users get only their own session employee code and no level list.
                // Other users send the typed ID, the name with single quotes doubled, and the
                // nodes rptcommon returns for the parent level and level rights.
                if (intIndividualUser >= 1)
                {
                    strID = string.Empty;

                    strLevels = string.Empty;
                    strEmpID = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {

                    strEmpID = txtEmployeeId.Text.ToString().Trim();
                    strEmpname = txtEmployeeName.Text.Replace("'", "''");
                    strLevels = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }

                // Each ticked box sends a fixed code and each unticked box sends an empty string,
                // so the viewer always receives three separate parameters.
                if (chkPlannedLeave.Checked)
                {
                    PlannedLeave = "Planned";
                }
                else
                {
                    PlannedLeave = "";
                }
                if (chkUnPlannedLeaveWI.Checked)
                {
                    LeaveWI = "WI";
                }
                else
                {
                    LeaveWI = "";
                }
                if (chkUnPlannedLeaveWOI.Checked)
                {
                    LeaveWOI = "WOI";
                }
                else
                {
                    LeaveWOI = "";
                }
                string appString = string.Empty;
                // appString takes EmpAutoID only when ReportsBasedOn is present and not "False".
                if (Session["ReportsBasedOn"] != null)         //-------------------------------------------- For User Account Based & Report Based Authentication 
                {
                    if (Session["ReportsBasedOn"].ToString() != "False")
                    {
                        appString = Session["EmpAutoID"].ToString();
                    }
                }
                // Server.MapPath resolves the report file name relative to this page's folder.
                Session["Path"] = Server.MapPath("LeaveAnalysis.rpt");         // For Passing Report Path
                // Session["Date"] is set to the From value for this grid rebind and is restored to
                // the month/1/year value after the script is written.
                Session["Date"] = fromdate;
                grdRemarks.DataBind();
                Session["Remarks"] = "";
                foreach (GridViewRow row in grdRemarks.Rows)
                {
                    Label lblNotes = (Label)row.FindControl("lblNotes");
                    if (lblNotes.Text != "")
                    {
                        Session["Remarks"] = Session["Remarks"] + lblNotes.Text;
                    }
                }
                // Resetting strScript discards the alert prefix built for the company check.
                strScript = "";
                #endregion Variable Decelaration

                #region Back Button Clear Session
                strScript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";  //Back Button Problem Clear
                strScript += "<meta http-equiv='X-UA-Compatible' content='IE=document.documentMode;' />"; //For IE11 page view in full screen
                strScript += "<script language='javascript'>";
                #endregion
                string strReportName = "LeaveAnalysis";
                // Most values go through Uri.EscapeDataString. strLevels, ParentLevelId and the
                // three leave codes are appended as they stand.
                strScript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=" + strReportName + "&dtFrom=" + Uri.EscapeDataString(fromdate) + "&dtTo=" + Uri.EscapeDataString(todate) + "&empid=" + Uri.EscapeDataString(strEmpID) + "&EmpName=" + Uri.EscapeDataString(strEmpname) + "&Level=" + strLevels + "&ParentLevelId=" + Convert.ToInt16(this.Session["parentLevelId"]) + "&UserGroupName=" + Uri.EscapeDataString(Session["UserGroupName"].ToString()) + "&GradeLevel=" + Uri.EscapeDataString(Convert.ToString(Session["GradeLevel"])) + "&strLeavePlanned=" + PlannedLeave + "&strLeaveWI=" + LeaveWI + "&strLeaveWOI=" + LeaveWOI + "','','left=10px, top=60px, width=1000px, height=600px,scrollbars=yes, status=no, resizable=yes');";
                strScript += "</script>";
                // Response.Write emits the script during event handling, ahead of the rendered
                // page markup.
                Response.Write(strScript);
                Session["Date"] = null;
                // Restores the month/1/year value so later grid binds on this page use the
                // selected month rather than the report's From date.
                string strselDate = ddlMonth.SelectedItem.Value + "/1/" + ddlYear.SelectedItem.Value;
                 Session["Date"] = strselDate;

            }
            #endregion
        }
        catch(Exception ex)
        {
            Response.Write(ex);
        }
    }

    /// <summary>
    /// Sets each label and checkbox caption from rm for the given culture. Where a control is set
    /// twice, the second key is the one that shows.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // The button text gets two non-breaking spaces in front of the localized caption.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);        
        lblEmployeeName.Text = rm.GetString("email_EmployeeName",ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId",ci);
        lblEmpCategory.Text = rm.GetString("Master_Category",ci);
        lblEmpType.Text = rm.GetString("Master_Type",ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod",ci);
        lblFrom.Text = rm.GetString("email_FromDate",ci);
        lblTo.Text = rm.GetString("email_ToDate",ci);
        lblLeaveAnalysisReport.Text = rm.GetString("Report_LeaveAnalysis",ci);
        lblIntimationType.Text = rm.GetString("Leave_IntimationType",ci);
        lblIntimationType.Text = rm.GetString("Report_Intimation_Type", ci);
        chkPlannedLeave.Text = rm.GetString("Report_PlannedLeave", ci);
        chkUnPlannedLeaveWI.Text = rm.GetString("Leave_Planned", ci);
        chkUnPlannedLeaveWI.Text = rm.GetString("Report_UnplannedWI", ci);
        chkUnPlannedLeaveWOI.Text = rm.GetString("Leave_Unplanned", ci);
        chkUnPlannedLeaveWOI.Text = rm.GetString("Report_UnplannedWOI", ci);

    }


    /// <summary>
    /// Reads viewPrv for rights id 82 and the session's user group. A null or 1 value shows View,
    /// any other value hides it, and no rows at all redirects to the reports landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(82, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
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


        /// <summary>
        /// Shows an alert after the notes data source reports an update.
        /// </summary>
        protected void ObjectDataSource1_Updated(object sender, ObjectDataSourceStatusEventArgs e)
        {
            Page.RegisterStartupScript("Alert", "<script>alert('Notes Saved Successfully');</script>");
        }
        /// <summary>
        /// Saves the remarks with single quotes doubled, the entry date converted from MDateFormat,
        /// and the session's EmpAutoID through rptEmp. It then alerts and reloads the page, so the
        /// grid is rebuilt by a fresh first load.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // This local gstrDateFormat hides the field of the same name.
            string gstrDateFormat = string.Empty;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            string fromdate = txtEntryDate.Text;
            fromdate = objCommon.DateConvertion(gstrDateFormat, fromdate);
            string LeaveAnalysis = txtRemarks.Text.Trim().Replace("'","''");
            
            rptEmp.InsertLeaveAnalysisNotes_Angler(LeaveAnalysis, fromdate, Convert.ToString(Session["EmpAutoID"]));
            Page.RegisterStartupScript("Alert", "<script>alert('Notes Saved Successfully');location.href='TA_UI_Report_LeaveAnalysis.aspx';</script>");

        }

        /// <summary>
        /// Acts only on the Del command. The command argument is taken as the note id and sent with
        /// the "D" code to rptEmp's update call; the page then alerts and reloads.
        /// </summary>
        protected void grdRemarks_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Del")
            {
                int notesId = Convert.ToInt32(e.CommandArgument);

                rptEmp.UpdateLeaveAnalysisNotes_Angler("D", notesId, "", Convert.ToString(Session["EmpAutoID"]),"");
                Page.RegisterStartupScript("Alert", "<script>alert('Notes Deleted Successfully');location.href='TA_UI_Report_LeaveAnalysis.aspx';</script>");
            }
        }


        /// <summary>
        /// For data rows, lblDate's text is parsed as a date and rewritten in MDateFormat; text
        /// that can't be parsed throws here.
        /// </summary>
        protected void grdRemarks_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblEntryDate = (Label)e.Row.Cells[0].FindControl("lblDate");
                lblEntryDate.Text = Convert.ToDateTime(lblEntryDate.Text).ToString(Session["MDateFormat"].ToString());
            }
        }

        /// <summary>
        /// Fills the month list from a fixed base date. Each item's text is the current culture's
        /// full month name.
        /// </summary>
        private void AddMonthNames()
        {
            int i;

            //use a date
            DateTime mydate = Convert.ToDateTime("1/1/2000");

            //run 12 times to add the months
            for (i = 0; i <= 11; i++)
            {
                //add a month each time through
                DateTime thedate = mydate.AddMonths(i);
                ListItem li = new ListItem();

                //write out the monthname- this is useful when you make
                //this into an asp.net dropdown
                li.Text = thedate.ToString("MMMM");
                // Values are 1-based, so the first month gets "1". This matches
                // DateTime.Now.Month, which selects the current month below.
                li.Value = Convert.ToString(i + 1);
                ddlMonth.Items.Add(li);
            }
            //select current month
            ddlMonth.Items.FindByValue(DateTime.Now.Month.ToString()).Selected = true;
        }

        /// <summary>
        /// Fills the year list with 21 entries whose text and value are the same. FindByText always
        /// finds the current year because it lies in the middle of the range.
        /// </summary>
        private void AddEndYearsList()
        {
            int i, intyear, YearValue;

            //Get the starting year
            intyear = DateTime.Now.Year - 10;

            //use now to get the last year
            YearValue = DateTime.Now.Year + 10;

            //add the years from ten before to ten after the current year
            for (i = intyear; i <= YearValue; i++)
            {
                ddlYear.Items.Add(i.ToString());
            }
            //Select Current Year
            ddlYear.Items.FindByText(DateTime.Now.Year.ToString()).Selected = true;
        }

        /// <summary>
        /// Rebuilds Session["Date"] as month/1/year from both lists; for example, month 3 gives
        /// "3/1/" followed by the year. It then rebinds the notes grid and rebuilds
        /// Session["Remarks"] from the non-empty notes.
        /// </summary>
        protected void ddlMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            Session["Date"] = null;
            string strselDate = ddlMonth.SelectedValue + "/1/" + ddlYear.SelectedValue;
            Session["Date"] = strselDate;


            grdRemarks.DataBind();
            Session["Remarks"] = "";
            foreach (GridViewRow row in grdRemarks.Rows)
            {
                Label lblNotes = (Label)row.FindControl("lblNotes");
                if (lblNotes.Text != "")
                {
                    Session["Remarks"] = Session["Remarks"] + lblNotes.Text;
                }
            }
        }

        /// <summary>
        /// Repeats the month handler's steps, so a change to either list reloads the notes for the
        /// newly chosen month and year.
        /// </summary>
        protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            Session["Date"] = null;
            string strselDate = ddlMonth.SelectedValue + "/1/" + ddlYear.SelectedValue;
            Session["Date"] = strselDate;

            grdRemarks.DataBind();
            Session["Remarks"] = "";
            foreach (GridViewRow row in grdRemarks.Rows)
            {
                Label lblNotes = (Label)row.FindControl("lblNotes");
                if (lblNotes.Text != "")
                {
                    Session["Remarks"] = Session["Remarks"] + lblNotes.Text;
                }
            }
        }
      
}
