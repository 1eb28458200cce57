/// <summary>Controls of TA_UI_Database_Configuration.aspx.</summary>
public partial class TA_UI_Database_Configuration
{
    protected global::System.Web.UI.HtmlControls.HtmlImage IMG2;
    protected global::System.Web.UI.WebControls.TextBox txtServerName;
    protected global::System.Web.UI.WebControls.TextBox txtDatabaseName;
    protected global::System.Web.UI.WebControls.TextBox txtDBUserName;
    protected global::System.Web.UI.WebControls.TextBox txtDBPassword;
    protected global::System.Web.UI.WebControls.TextBox txtTCUserName;
    protected global::System.Web.UI.WebControls.TextBox txtTCPassword;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnBack;
}
