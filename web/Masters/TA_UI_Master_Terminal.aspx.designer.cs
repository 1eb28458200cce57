using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>Controls of Masters/TA_UI_Master_Terminal.aspx.</summary>
public partial class Masters_TA_UI_Master_Terminal
{
    protected SiteMapPath site;
    protected Label lbl_TerminalMaster;
    protected LinkButton btn_add;
    protected LinkButton btn_Delete;
    protected LinkButton btn_Restore;
    protected LinkButton btn_PermanentDelete;
    protected LinkButton btn_Cancel;
    protected LinkButton btnsync;
    protected DevExpress.Web.ASPxGridView gv_Terminal;
    protected HiddenField hdnSelectRow;
    protected HiddenField hdnGetAllid;
    protected HiddenField hdnDeletedData;
    protected Label lblDataView;
    protected Label lblDeviceList;
    protected HtmlGenericControl divNoOfTer;
    protected Label lblNoOfTerminal;
    protected GridView gvDeviceList;
}
