using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;

/// <summary>Controls of Reports/TA_UI_Report_LateInGrid.aspx.</summary>
public partial class Reports_TA_UI_Report_LateInGrid
{
    protected SiteMapPath site;
    protected UpdatePanel UpdatePanel1;
    protected HiddenField hdnLink;
    protected Label lblLateEntry;
    protected LinkButton btn_View;
    protected LinkButton btnBack;
    protected LinkButton lnktbnexcel;
    protected LinkButton lnkbtnpdf;
    protected LinkButton btnCustWindow;
    protected ASPxGridView grv_LateIn;
    protected ASPxGridViewExporter ASPxGridViewExporter1;
    protected GridView Grv_LateIn_Email;
    protected GridView GrvAbsents;
    protected GridView GrvEarlyExitEmail;
    protected Label lblReason1;
    protected Label lblReason2;
    protected Label lblReason3;
    protected TextBox TxtReason;
    protected TextBox TxtAbsent;
    protected TextBox TxtEarlyExit;
    protected Button Btn_Late_save;
    protected Button Btn_Absent_save;
    protected Button Btn_Early_Save;
}
