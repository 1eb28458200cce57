/// <summary>Controls of Transactions/TA_UI_Transactions_OnDutyAdd.aspx.</summary>
public partial class Transactions_TA_UI_Transactions_OnDutyAdd
{
    protected global::System.Web.UI.WebControls.DropDownList ddl_Employee;
    protected global::System.Web.UI.WebControls.RadioButton rbSingleDayYes;
    protected global::System.Web.UI.WebControls.RadioButton rbSingleDayNo;
    protected global::System.Web.UI.WebControls.TextBox txt_ShiftDate;
    protected global::System.Web.UI.WebControls.TextBox txt_InDate;
    protected global::System.Web.UI.WebControls.TextBox txt_InTime;
    protected global::System.Web.UI.WebControls.TextBox txt_OutDate;
    protected global::System.Web.UI.WebControls.TextBox txt_OutTime;
    protected global::System.Web.UI.WebControls.TextBox txt_Reason;
    protected global::System.Web.UI.WebControls.Button btn_Save;
}
