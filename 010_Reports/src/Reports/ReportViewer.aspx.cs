using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Web;
using System.Data;
using System.Globalization;
using System.Resources;

public partial class Reports_ReportViewer : Base.BasePage
{
    public DataTable dtHdr, dtSource, dtSource1, dtSourceDetails, rptHeader, rptHeaderLabels, dtMovShiftNotAllocated, dtSourceShift, dtMontlyAttendance2;

    private ResourceManager rm;
    private CultureInfo ci;

    private int shft, rptType, ContAbsentDays, YrSettingID, absentType;
    private int EmployeeCategory, EmployeeType, NoOfDays, Designation, AllSwipesReportType, RawDataDashboard, ProcessType;
    private string rptFileName = string.Empty, dtFrom, dtTo, UserGroupName, GradeLevel, ReportName, Normal, Status, LeaveType, MinWorkHours, EmpStatus;
    private string TableDescription = string.Empty, Operation = string.Empty, MonthClosureId = string.Empty, YearSettingsId = string.Empty, DeviceId = string.Empty;
    private string dtIntime, dtOutTime;
    private int MonthlydataLoading;
    private int chkunplan;
    public DataTable dtMonthName;

    private int ParentLevelid;
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }       

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
