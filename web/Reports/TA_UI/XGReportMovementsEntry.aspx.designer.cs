// Controls of Reports/TA_UI/XGReportMovementsEntry.aspx that the code-behind uses.
public partial class Reports_TA_UI_XGReportMovementsEntry
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lblEmployeeDetailsReport;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    protected global::System.Web.UI.WebControls.HiddenField Hidden2;
    protected global::System.Web.UI.WebControls.Label lblFilter;
    protected global::System.Web.UI.WebControls.Label lblEmpSwipe;
    protected global::System.Web.UI.WebControls.TextBox txtSwipeCard;
    protected global::System.Web.UI.WebControls.Label lblEmployeeId;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected global::System.Web.UI.WebControls.Label lblDesignation;
    protected global::System.Web.UI.WebControls.DropDownList ddlDesignation;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected global::System.Web.UI.WebControls.Label lblGender;
    protected global::System.Web.UI.WebControls.DropDownList ddlGender;
    protected global::System.Web.UI.WebControls.DropDownList ddlShift;
    protected global::System.Web.UI.WebControls.Label lblTimePeriod;
    protected global::System.Web.UI.WebControls.Label lblDateFilter;
    protected global::System.Web.UI.WebControls.RadioButton rbCustom;
    protected global::System.Web.UI.WebControls.RadioButton rbThisweek;
    protected global::System.Web.UI.WebControls.RadioButton rbpreviousweek;
    protected global::System.Web.UI.WebControls.RadioButton rbThisMonth;
    protected global::System.Web.UI.WebControls.RadioButton rbpreviousMonth;
    protected global::System.Web.UI.WebControls.Label lblFrom;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.Label lblTo;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.Label lblFromTime;
    protected global::System.Web.UI.WebControls.TextBox txtFromTime;
    protected global::System.Web.UI.WebControls.Label lblToTime;
    protected global::System.Web.UI.WebControls.TextBox txtToTime;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::System.Web.UI.WebControls.LinkButton butBack;
    protected global::System.Web.UI.WebControls.Label lblExportPrinting;
    protected global::System.Web.UI.WebControls.RadioButton rbtnPortrait;
    protected global::System.Web.UI.WebControls.RadioButton rbtnLandscape;
    protected global::System.Web.UI.WebControls.LinkButton btnExportToResponse;
    protected global::System.Web.UI.WebControls.LinkButton btnExportToExcel;
    protected global::System.Web.UI.WebControls.LinkButton btnCustWindow;
    protected global::DevExpress.Web.ASPxGridView movementsentryASPxGridView1;
    protected global::DevExpress.Web.ASPxGridViewExporter ASPxGridViewExporter1;
}
