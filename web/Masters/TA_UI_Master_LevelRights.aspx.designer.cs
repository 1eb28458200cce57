using System.Web.UI.WebControls;

/// <summary>Controls of Masters/TA_UI_Master_LevelRights.aspx.</summary>
public partial class Masters_TA_UI_Master_LevelRights
{
    protected SiteMapPath site;
    protected Label lblHeading;
    protected Label lbl_UserGroup;
    protected Label lblGroupName;
    protected Label lblLevelRight;
    protected TreeView tvLevel;
    protected LinkButton btn_save;
    protected LinkButton btn_cancel;
}
