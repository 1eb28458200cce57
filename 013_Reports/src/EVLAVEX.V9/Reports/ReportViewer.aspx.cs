using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessAccessLayer;
using System.Data;
using CrystalDecisions.Shared;
using System.Data.SqlClient;
using System.Globalization;
using System.Resources;
using Base;
using EVLAVEX.V9.BusinessOperations;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using DevExpress.Web.ASPxEditors;
using CrystalDecisions.CrystalReports.Engine;

public partial class Reports_ReportViewer : BasePage
{



    #region Variables

    public DataTable dtHdr = new DataTable(), dtSource = new DataTable(), dtSource1 = new DataTable();
    public DataTable dtSourceDetails = new DataTable();
    public DataTable rptHeader = new DataTable();
    public DataTable rptHeaderLabels = new DataTable();

    public DataTable dtMovShiftNotAllocated = new DataTable();
    public DataTable dtSourceShift = new DataTable();
    public DataTable dtMontlyAttendance2 = new DataTable();
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    int shft, rptType, ContAbsentDays, YrSettingID, absentType, EmployeeCategory, EmployeeType, NoOfDays, Designation, AllSwipesReportType, RawDataDashboard,ProcessType;

    string rptFileName, dtFrom, dtTo, UserGroupName, GradeLevel, ReportName, Normal, Status, LeaveType, MinWorkHours, EmpStatus, TableDescription, Operation, MonthClosureId,YearSettingsId,DeviceId, dtIntime, dtOutTime;
    int ParentLevelid, MonthlydataLoading, chkunplan;
    public DataTable dtMonthName;

    #endregion
}
