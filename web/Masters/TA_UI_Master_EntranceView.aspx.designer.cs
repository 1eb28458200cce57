using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>Controls of Masters/TA_UI_Master_EntranceView.aspx.</summary>
public partial class Masters_TA_UI_Master_EntranceView
{
    protected HtmlGenericControl htmlEntrance;
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlLink stylebuild;
    protected Label lbl_EntranceMaster;
    protected Label lbl_OrganizationLevel;
    protected Label lbl_OrgLevel;
    protected Label lbl_EntranceName1;
    protected Label lbl_EntranceName;
    protected Label lbl_EntranceDescription1;
    protected Label lbl_EntranceDescription;
    protected Label lbl_NoOfINTerminals1;
    protected Label lbl_NoOfINTerminals;
    protected Label lbl_NoOfOUTTerminals1;
    protected Label lbl_NoOfOUTTerminals;
    protected Table Table1;
    protected Table Table2;
    protected LinkButton btn_modify;
    protected LinkButton btn_delete;
    protected LinkButton btn_Restore;
    protected LinkButton btn_PermanentDelete;
    protected LinkButton btn_cancel;
}
