using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>Controls of Masters/TA_UI_Master_groupEdit.aspx.</summary>
public partial class Masters_TA_UI_Master_groupEdit
{
    protected SiteMapPath site;
    protected Label lbl_HeaderAddGroups;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_GroupName;
    protected TextBox txt_groupName;
    protected RequiredFieldValidator Req_LeaveType;
    protected Label lblIndividualUser;
    protected RadioButtonList rbtnIndUsers;
    protected Label lblSpecialRights;
    protected CheckBox cbSpecialRights;
    protected RadioButtonList rblReportsBasedOn;
    protected HtmlGenericControl divAllowLeavePastEntry;
    protected CheckBox cbAllowLeaveApprovalPastEntry;
    protected Label lblImportNote;
    protected LinkButton btn_save;
    protected LinkButton btn_cancel;
}
