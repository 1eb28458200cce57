/*
 * Lets a user change the number of days and the reason on an existing leave encashment record,
 * which the query string identifies together with the employee and the leave type. Page_Load reads
 * the days stored on that encashment and the employee's remaining leave balance. It adds the two,
 * so the stored days count as available again. Page fields are rebuilt on every request, including
 * postbacks, so btn_Save_Click can rely on them. Saving checks the new days against that total. It
 * then adjusts the leave balance by the difference and rewrites the encashment record in one
 * transaction, and sends the browser back to the encashment list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Transactions;


public partial class Transactions_TA_UI_Transaction_EncashmentModify : Base.BasePage
{
    /// <summary>
    /// Built per request from the session language, and used with ci for all label and alert text.
    /// </summary>
    ResourceManager rm;
    DataSet ds_RemainigNoLeaves = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    EncashmentEventData ObjEncashmentEventData=new EncashmentEventData();
    int MonthType;
    int intEmpId;
    int intLeaveTypeId;
    
    int intEncashmentId;
    string strLeaveTypeName;
    string strEmployeeCodeId;
    string strEmployeeName;
    /// <summary>
    /// Days stored on the encashment before this edit, read again on each request.
    /// </summary>
    double dNumberOfDays;
    /// <summary>
    /// Remaining balance plus dNumberOfDays, for example 4 + 3 = 7. It stays 0 when no balance row
    /// comes back.
    /// </summary>
    double dRemainingLeaves;
    CultureInfo ci;
    #region User Defined function
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string CurrentCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language string serves as the resource base name inside the
        // App_GlobalResources assembly.
        rm = new ResourceManager(CurrentCulture, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]); 
        LoadStrings(ci);

        string strScript = "";
        strScript += "<script language='javascript'>";
        strScript += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        // Passes five localized texts to SetAlertMessages in this order: empty day, empty reason,
        // days over remaining, save confirmation and invalid days.
        strScript += "SetAlertMessages('" + rm.GetString("Alert_DayEmpty", ci) + "','" + rm.GetString("Alert_ReasonShouldNotbeEmpty", ci) + "','" + rm.GetString("Alert_NumberOfDaysAppliedShouldbelesserthanRemainingnumberofDays", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','" + rm.GetString("Alert_NumberOfDaysenteredisnotvalid", ci) + "');";
        
        strScript += "</script>";
       
        Page.RegisterStartupScript("SetAlertMessages", strScript);


        // Without an employee or leave type, or with the "-Select-" placeholder, loading stops
        // here and every field keeps its default.
        if ((Convert.ToString(this.Request.QueryString["EmployeeId"]) == "") || (Convert.ToString(this.Request.QueryString["LeaveTypeId"]) == "") || (Convert.ToString(this.Request.QueryString["LeaveTypeId"]) == "-Select-"))
        {
            lbl_Error.Text = "";
            return;
        }
        intEmpId = Convert.ToInt32(this.Request.QueryString["EmployeeId"]);
        intLeaveTypeId = Convert.ToInt32(this.Request.QueryString["LeaveTypeId"]);
        strLeaveTypeName = Request.QueryString["LeaveTypeName"];
        strEmployeeCodeId = this.Request.QueryString["EmployeeCodeId"];
        strEmployeeName = this.Request.QueryString["EmployeeName"];
        // The stored days are looked up by the encashment id before that id is kept in
        // intEncashmentId.
        dNumberOfDays = ObjEncashmentEventData.GetNumberOfDays(Convert.ToInt32(this.Request.QueryString["EncashmentId"]));
        intEncashmentId = Convert.ToInt32(this.Request.QueryString["EncashmentId"]);
        dRemainingLeaves = 0;
        ds_RemainigNoLeaves = objLeaveApplicationEventData.GetRemainingNumberOfLeave(Convert.ToString(intEmpId), intLeaveTypeId);
        // Only the first row of the first table is read.
        if (ds_RemainigNoLeaves.Tables[0].Rows.Count > 0)
        {
            dRemainingLeaves = Convert.ToDouble(ds_RemainigNoLeaves.Tables[0].Rows[0]["RemainingNoOfLeaves"])+ dNumberOfDays;
        }

        // Controls are filled only on first load, so on a postback the user's edited days and
        // reason reach btn_Save_Click.
        if (!IsPostBack)
        {
            lbl_EmpCode.Text = HttpUtility.HtmlEncode(strEmployeeCodeId);
            lbl_EmpName.Text = HttpUtility.HtmlEncode(strEmployeeName);
            lblLeaveTypeData.Text = HttpUtility.HtmlEncode(strLeaveTypeName);
            lblRemainingNoOfDaysData.Text = dRemainingLeaves.ToString();
            // The hidden fields carry the available and current days to client-side script.
            hdnRemainingNoOfDays.Value = dRemainingLeaves.ToString();
            txt_Numberofdays.Text = dNumberOfDays.ToString();
            hdnNumberOfDays.Value = dNumberOfDays.ToString();
            txtReason.Text = Request.QueryString["Reason"];
        }

       
        
    }


    /// <summary>
    /// Load the labels of page
    /// Supports localization
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_Encashment", ci);
        lbl_Code.Text = rm.GetString("Ecashmnent_Empcode", ci);
        lbl_LeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lbl_Name.Text = rm.GetString("email_EmployeeName", ci);
        lbl_Nodays.Text = rm.GetString("Encashment_Remainingdays", ci);
        lbl_Numberofdaysapp.Text = rm.GetString("Encashment_Nodaysapplied", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Encashment_Nodaysapplied", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci) ;
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        
    }
    #endregion User Defined function

    protected void btn_Save_Click(object sender, EventArgs e)
    {

        try
        {
            double dNoOfDaysAvailed;

            // The limit is the total Page_Load rebuilt on this request, which includes the days
            // already stored on this encashment.
            dNoOfDaysAvailed = dRemainingLeaves;
            
            // With a balance of 4 and 3 stored days, 7 are available, so entering 8 stops here
            // with an alert.
            if (Convert.ToDouble(txt_Numberofdays.Text) > dNoOfDaysAvailed)
            {
                Message(rm.GetString("Alert_NumberofDaysappliedshouldlesserthanremainingleaves", ci));
                return;
            }
            if (Convert.ToDouble(txt_Numberofdays.Text) <= 0)
            {
                Message(rm.GetString("Msg_NumberofDaysappliedshouldbegreaterthanzero", ci));
                return;
            }

            double dnofdays;
            dnofdays = Convert.ToDouble(txt_Numberofdays.Text);
            double dNumberofNewDays = 0;

            // Both unequal branches give new minus stored days. For stored 3, entering 5 gives 2
            // and entering 1 gives -2. Equal values give 0.
            if ((dNumberOfDays > dnofdays) || (dNumberOfDays < dnofdays))
            {
                dNumberofNewDays = dnofdays - dNumberOfDays;
            }
            else if ((dNumberOfDays == dnofdays))
            {
                dNumberofNewDays = 0;


            }
            try
            {
                // Both updates run in one scope. If either throws, Complete is skipped and the
                // transaction does not commit.
                using (TransactionScope scope = new TransactionScope())
                {
                 // The balance is adjusted by the signed difference, not by the full new day
                 // count.
                 objLeaveApplicationEventData.updateYearclosureEncashment(intEmpId.ToString(), dNumberofNewDays, intLeaveTypeId);

                 ObjEncashmentEventData.UpdateEncashmentDetails(intEncashmentId,dnofdays,txtReason.Text);
                 scope.Complete();
                }
            }
            catch (Exception er)
            {
                // The inner catch shows the error and returns before any field is cleared or any
                // redirect happens.
                lbl_Error.Text = HttpUtility.HtmlEncode(er.Message);
                return;
            }
            // The fields are cleared just before the client script leaves the page.
            lbl_EmpCode.Text = "";
            lbl_EmpName.Text = "";
            hdnRemainingNoOfDays.Value = "";    
            txt_Numberofdays.Text = "";
            
            string strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_EncashmentApplicationUpdatedSuccessfully", ci) + "');";
            // location.replace runs after the alert closes and navigates to the encashment list
            // page.
            strScript += "location.replace('TA_UI_Transaction_Encashment.aspx');";
            strScript += "</script>";
            Page.RegisterStartupScript("AlertEncashMod99623866", strScript);
        }
        catch (Exception ex)
        {
            lbl_Error.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    protected void btn_Back_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transaction_Encashment.aspx");
    }
    #region Message

    /// <summary>
    /// Message
    /// </summary>
    private void Message(string messageContent)
    {
        // The text goes into the alert call unchanged. Every call uses the key "setScript", so
        // only one message is registered per request.
        string strScript = "<script language='javascript' type='text/javascript'>";
        strScript += "alert('" + messageContent + "');";
        strScript += " </script>";
        this.RegisterStartupScript("setScript", strScript);
    }
    #endregion
}
