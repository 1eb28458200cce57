using System.Data;
using DataAccessLayer;

/// <summary>
/// The report viewer's other reports (issue 11: leave, permission, entries, shifts, employees, closures, payroll). Their tables are not
/// there yet: until issue 11 writes them, each returns an empty "Table", which the viewer shows as "There is no record".
/// The employee reports read the employee master; the contractor attendance reads the processed attendance, the on-duty entries their punches.
/// </summary>
public partial class GetReports
{
    private const string EmployeeSelect = "SELECT e.Employee_Id AS EmpAutoId, e.Employee_Code_Id AS EmployeeId, e.Employee_Name AS EmployeeName, " +
        "l.LevelName AS Department, d.DesignationName AS Designation, e.Gender AS Gender, e.Category AS EmployeeCategory, e.EmployeeType AS EmployeeType, " +
        "e.GradeLevel AS GradeLevel, e.SwipeCard AS SwipeCardNo, e.Email AS Email, e.DateOfJoining AS DateOfJoining " +
        "FROM TA_Tbl_Employee e LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId WHERE ";

    private static DataSet Employees(ViewerFilter f)
    {
        return DBHelper.ExecuteDataSet(EmployeeSelect + EmpWhere + "ORDER BY e.Employee_Code_Id", f.Parameters());
    }

    public DataSet SelectEmployee(string from, string to, string empId, int shift, string name, string level, int category, int type, string empStatus,
        string group, string grade, string swipeOption, string card, int parentId, int designation, string gender, long autoId, int expiryDays)
    {
        return Employees(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId));
    }

    public DataSet SelectEmployeeHistory(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Employees(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId));
    }

    public DataSet SelectEmployeeHistory_Arabic(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return SelectEmployeeHistory(from, to, empId, shift, name, level, category, type, group, grade, card, parentId, designation, gender, autoId);
    }

    public DataSet SelectLeave(string from, string to, string empId, int shift, string name, string level, string leaveType, string status, int category,
        int type, string group, string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Empty();
    }

    public DataSet SelectLeaveSummary(string from, string to, string empId, int shift, string name, string leaveType, string status, int category, int type,
        string group, string grade, string card, int parentId, int designation, string gender, long autoId, int yearSettingId)
    {
        return Empty();
    }

    public DataSet SelectLeave_Angler(string from, string to, string empId, int shift, string name, string level, string leaveType, string status,
        int category, int type, string group, string grade, string card, long autoId, int unplanned, int parentId, int designation, string gender)
    {
        return Empty();
    }

    public DataSet SelectLeaveAnalysis(string from, string to, string empId, string name, string level, string group, string grade, string planned,
        string withIntimation, string withoutIntimation, long autoId)
    {
        return Empty();
    }

    public DataSet SelectPermissionReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        return Empty();
    }

    public DataSet SelectManualTimeEntryReport(string name, string empId, string from, string to, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        return Empty();
    }

    /// <summary>On-duty entries: the 'In Duty' punch (start of the duty) with the next 'Out Duty' punch of the day (its end), and the reason.</summary>
    public DataSet SelectOnDutyEntryReport(string name, string empId, string from, string to, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", s.Clk_Date AS DutyDate, s.Clk_InDate AS FromDate, s.Clk_InTime AS FromTime, x.Clk_InDate AS ToDate, " +
            "x.Clk_InTime AS ToTime, s.Reason AS Reason FROM TA_Tbl_ClockDetails s JOIN TA_Tbl_Employee e ON e.SwipeCard = s.Clk_EmpId " +
            "LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId " +
            "LEFT JOIN TA_Tbl_ClockDetails x ON x.Clk_Id = (SELECT MIN(o.Clk_Id) FROM TA_Tbl_ClockDetails o WHERE o.Clk_EmpId = s.Clk_EmpId " +
            "AND o.Clk_Date = s.Clk_Date AND o.Clk_InPunchType = 'Out Duty' AND o.Clk_Id > s.Clk_Id AND o.IsVoid = 0) " +
            "WHERE s.Clk_InPunchType = 'In Duty' AND s.IsVoid = 0 AND " + EmpWhere + "AND (@From = '' OR s.Clk_Date >= @From) AND (@To = '' OR s.Clk_Date <= @To) " +
            "ORDER BY e.Employee_Code_Id, s.Clk_Date, s.Clk_InTime", F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId).Parameters());
    }

    public DataSet SelectEmployeeShiftNotAlloc(string shiftName, string date, string empId, int shift, string name, string level, int category, int type,
        string status, string group, string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Empty();
    }

    public int SelectShiftNotAllocatedEmployees(string dayColumn, int empAutoId, int year, int month)
    {
        return 0;
    }

    public DataSet SelectPermanentShiftReport(string from, string level, string empId, string name, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        return Empty();
    }

    public DataSet SelectTempShiftReport(string from, string level, string empId, string name, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        return Empty();
    }

    public DataSet SelectEmployeeShiftwiseReport(int shiftId, string date, string level)
    {
        return Empty();
    }

    public DataSet SelectShiftAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, long autoId)
    {
        return Empty();
    }

    public DataSet SelectShiftAllocationReport_Solvimex(string from, string to, string name, string level, string empId, int category, int type,
        string group, string grade, string card, int parentId, int designation, string gender, int exportType, long autoId)
    {
        return Empty();
    }

    public DataSet SelectTempShiftAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, long autoId)
    {
        return Empty();
    }

    public DataTable GetShiftShortNameWithOutTime()
    {
        return Empty().Tables[0];
    }

    public DataSet SelectNotAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Empty();
    }

    public DataSet LeavePolicyNotAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Empty();
    }

    public DataSet SelectDocumentExpiry(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Empty();
    }

    public DataSet SelectAuditTrailReport(string from, string to, string tableDescription, string operation)
    {
        return Empty();
    }

    public DataSet SelectPayrollReport(string level, string name, string monthClosureId, string empId, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, long autoId)
    {
        return Empty();
    }

    public DataSet SelectYearClosureReport(string level, string name, string yearSettingsId, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Empty();
    }

    public DataSet SelectPayslipReport(string from, string to, string name, string level, string empId, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        return Empty();
    }

    public DataSet GetPayrollDetails(string from, string to, string name, string empId, int category, int type, string group, string grade, int parentId,
        int designation, string gender, long autoId)
    {
        return Empty();
    }

    public DataSet GetDailyWagesDetails(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, int parentId, int designation, string gender, int shift, long autoId, int detailed)
    {
        return Empty();
    }

    /// <summary>The attendance of the contract employees: their days ("Table") and totals ("Table1").</summary>
    public DataSet GetContractorAttendanceReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        ViewerFilter f = F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId);
        DataSet ds = Days(DayColumns + ", p.Attendance AS Attendance, p.HrsWork AS HrsWork, p.HrsOT AS HrsOT", "AND e.EmployeeType = 'Contract'", null, f);
        DataTable totals = Days(TotalsColumns, "AND e.EmployeeType = 'Contract' GROUP BY e.Employee_Id", "e.Employee_Code_Id", f).Tables[0].Copy();
        totals.TableName = "Table1";
        ds.Tables.Add(totals);
        return ds;
    }

    public DataSet SelectTotalWorkingDays(string month, string year)
    {
        return Empty();
    }
}
