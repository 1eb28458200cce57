/*
 * Declares the state shared by the report viewer page: its data tables, its filter values and the
 * report and data objects it works with. The field initialisers run once per page instance, so
 * each request starts from these defaults. Most strings start empty, but a few start with other
 * values. The two properties at the end cast the context's profile and application instance to
 * their typed forms.
 */
using System;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Web;
using System.Data;
using System.Globalization;
using System.Resources;

public partial class Reports_ReportViewer : Base.BasePage
{
    /// <summary>
    /// These public tables have no initialiser, so each is null until some code assigns it.
    /// </summary>
    public DataTable dtHdr, dtSource, dtSource1, dtSourceDetails, rptHeader, rptHeaderLabels, dtMovShiftNotAllocated, dtSourceShift, dtMontlyAttendance2;

    private ResourceManager rm;
    private CultureInfo ci;

    private int shft, rptType, ContAbsentDays, YrSettingID, absentType;
    private int EmployeeCategory, EmployeeType, NoOfDays, Designation, AllSwipesReportType, RawDataDashboard, ProcessType;
    /// <summary>
    /// Only rptFileName gets an initialiser in this list. dtFrom, dtTo and the other strings stay
    /// null until set, unlike the empty-string fields below.
    /// </summary>
    private string rptFileName = string.Empty, dtFrom, dtTo, UserGroupName, GradeLevel, ReportName, Normal, Status, LeaveType, MinWorkHours, EmpStatus;
    private string TableDescription = string.Empty, Operation = string.Empty, MonthClosureId = string.Empty, YearSettingsId = string.Empty, DeviceId = string.Empty;
    private string dtIntime, dtOutTime;
    private int MonthlydataLoading;
    private int chkunplan;
    public DataTable dtMonthName;

    private int ParentLevelid;

    // Filters, data sets and report objects that every report of the viewer reads.
    DataSet dsEmp = new DataSet();
    DataSet dsOverTimewithAmount = new DataSet();
    GetReports rptEmp = new GetReports();
    ReportDocument rptDoc = new ReportDocument();
    HeaderInformation hdrTable = new HeaderInformation();
    Rpt_Common rptcommon = new Rpt_Common();
    EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    DataTable dtDate = new DataTable();
    /// <summary>
    /// This starts true on every request.
    /// </summary>
    bool blnCheckDataExits = true;

    string Level = string.Empty;
    string employeeName = string.Empty;
    string empName = string.Empty;
    string empId = string.Empty;
    string strSwipOpt = "";
    string strSwipeCard = "";
    string strMaxDeviationHrs = string.Empty;
    string strPunchType = string.Empty;
    string Gender = string.Empty;
    string ReportType = string.Empty;
    string TotalDays = string.Empty;
    string OverTimeReportType = string.Empty;
    string LeaveReportType = string.Empty;
    string SanctionType = string.Empty;
    string SummaryOrDetail = string.Empty;
    string strReportType = string.Empty;
    /// <summary>
    /// strEmpAutoId starts as "0" and punchTypeValue as "All", not empty, so they hold these values
    /// if no filter overwrites them.
    /// </summary>
    string strEmpAutoId = "0";
    string punchTypeValue = "All";
    string Filters = string.Empty;
    string MinExceptkHours = string.Empty;
    string Dashboard = string.Empty;
    string isPresent = string.Empty;
    string CanteenReportType = string.Empty;
    string strLeavePlanned = string.Empty;
    string strLeaveWI = string.Empty;
    string strLeaveWOI = string.Empty;
    string CommonUTCTime = string.Empty;
    string hours = string.Empty;
    string Minutes = string.Empty;
    /// <summary>
    /// This has no initialiser, so it holds DateTime.MinValue until assigned.
    /// </summary>
    DateTime ConvertUTCTime;

    /// <summary>
    /// A null Context.Profile casts to null. A profile of any other type throws
    /// InvalidCastException.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }       

    /// <summary>
    /// This throws InvalidCastException if the running application instance is not ASP.global_asax.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
