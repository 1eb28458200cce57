using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>Controls of Transactions/PopUp/LevelDetails.aspx.</summary>
public partial class Transactions_PopUp_LevelDetails
{
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected Repeater rptOrganizationCounts;
    protected TreeView tvLevel;
    protected Button but;
    protected Button btn_cancel;
}
