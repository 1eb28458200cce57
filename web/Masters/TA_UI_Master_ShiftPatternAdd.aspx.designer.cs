using System.Web.UI.WebControls;

/// <summary>Controls of Masters/TA_UI_Master_ShiftPatternAdd.aspx.</summary>
public partial class Masters_TA_UI_Master_ShiftPatternAdd
{
    protected Label lbl_Header;
    protected Label lbl_Company;
    protected DropDownList ddlCompany;
    protected Label lbl_PatternName;
    protected TextBox txtPatternName;
    protected Label lbl_NoDays;
    protected DropDownList ddl_NoDays;
    protected PlaceHolder phDays;
    protected Button btn_Add;
    protected Button btn_Cancel;
}
