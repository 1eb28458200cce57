using System.Web.UI.WebControls;

/// <summary>Controls of Masters/Policy_Config.aspx.</summary>
public partial class Masters_Policy_Config
{
    protected SiteMapPath site;
    protected HiddenField hdnProcessDate;
    protected CheckBox chkboxDailyRqrd;
    protected TextBox txtDailyHrs;
    protected CheckBox chkboxDayDeviation;
    protected TextBox txtdayDeviation;
    protected CheckBox chkboxWeeklyDeviation;
    protected TextBox txtWeeklyDeviationHrs;
    protected CheckBox chkboxQuarterlyDeviation;
    protected TextBox txtQuarterDeviationHrs;
    protected CheckBox chkboxContinuousAbsent;
    protected TextBox txtContinuousAbsentdays;
    protected TextBox txtApprovedAttendance;
    protected TextBox txtboxEMPServer1;
    protected TextBox txtboxEmpServer2;
    protected TextBox txtboxEmpServer3;
    protected TextBox txtblockingUnblocking;
    protected TextBox txtlogDownloading;
    protected TextBox txtuserName;
    protected TextBox txtpwd;
    protected TextBox txtProcessDate;
    protected LinkButton btn_save;
}
