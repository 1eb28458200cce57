public partial class Transactions_TA_UI_Transaction_EncashmentModify {
    protected global::System.Web.UI.WebControls.Label lbl_Header;
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_Error;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnRemainingNoOfDays;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnNumberOfDays;
    protected global::System.Web.UI.WebControls.Label lbl_Code;
    protected global::System.Web.UI.WebControls.Label lbl_EmpCode;
    protected global::System.Web.UI.WebControls.Label lbl_Name;
    protected global::System.Web.UI.WebControls.Label lbl_EmpName;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEmployees;
    protected global::System.Web.UI.WebControls.Label lbl_LeaveType;
    protected global::System.Web.UI.WebControls.Label lblLeaveTypeData;
    protected global::System.Web.UI.WebControls.Label lbl_Nodays;
    protected global::System.Web.UI.WebControls.Label lblRemainingNoOfDaysData;
    protected global::System.Web.UI.WebControls.Label lbl_Numberofdaysapp;
    protected global::System.Web.UI.WebControls.TextBox txt_Numberofdays;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected global::System.Web.UI.WebControls.RangeValidator RangeValidator1;
    protected global::System.Web.UI.WebControls.Label lbl_Reason;
    protected global::System.Web.UI.WebControls.TextBox txtReason;
    protected global::System.Web.UI.WebControls.LinkButton btn_Save;
    protected global::System.Web.UI.WebControls.LinkButton btn_Back;
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
}
