using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>Controls of Masters/TA_Page_Template.master.</summary>
public partial class Masters_TA_Page_Template
{
    protected Label lbl_user;
    protected Label lbl_User2;
    protected HtmlGenericControl MainMenu;
    protected LinkButton lbtn_logout;
    protected Label lbl_Login;
    protected Label lblYear;
    protected Label lblYearData;
}
