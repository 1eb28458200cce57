using System.Web.UI;

/// <summary>The level filter of the leave/permission daily report: it wraps the report pages' level picker
/// (UserControls/TA_uc_OrganizationLevels.ascx), which sets Session["parentLevelId"].</summary>
public partial class UserControls_TA_uc_OrgLevelFilter_Updated : UserControl
{
}
