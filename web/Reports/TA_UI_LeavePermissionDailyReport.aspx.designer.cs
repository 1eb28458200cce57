public partial class Reports_TA_UI_LeavePermissionDailyReport {
    
    /// <summary>
    /// lblShiftReport control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblShiftReport;
    
    /// <summary>
    /// site control.
    /// </summary>
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    
    /// <summary>
    /// conHeader control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl conHeader;
    
    /// <summary>
    /// lblFilter control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblFilter;
    
    /// <summary>
    /// Hidden1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField Hidden1;
    
    /// <summary>
    /// hdnReportFilters control.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hdnReportFilters;
    
    /// <summary>
    /// hdnReportType1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hdnReportType1;
    
    /// <summary>
    /// hdnCompanyId1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hdnCompanyId1;
    
    /// <summary>
    /// lblTimePeriod control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblTimePeriod;
    
    /// <summary>
    /// txtFromDate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    
    /// <summary>
    /// reqFromDate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RequiredFieldValidator reqFromDate;
    
    /// <summary>
    /// TA_uc_OrgLevel_Filter1 control.
    /// </summary>
    protected global::UserControls_TA_uc_OrgLevelFilter_Updated TA_uc_OrgLevel_Filter1;
    
    /// <summary>
    /// PlaceHolderShift control.
    /// </summary>
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolderShift;
    
    /// <summary>
    /// IDTest1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button IDTest1;
    
    /// <summary>
    /// lbl_ReportingTo control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lbl_ReportingTo;
    
    /// <summary>
    /// ddl_ReportingToNew control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddl_ReportingToNew;
    
    /// <summary>
    /// lbl_LeaveSanctioninguthority control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lbl_LeaveSanctioninguthority;
    
    /// <summary>
    /// ddl_LeaveSancAuthorityNew control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddl_LeaveSancAuthorityNew;
    
    /// <summary>
    /// btn_View control.
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    
    /// <summary>
    /// btnSave control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnSave;
    
    /// <summary>
    /// btnBack control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnBack;
    
    /// <summary>
    /// ValidationSummary1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
}
