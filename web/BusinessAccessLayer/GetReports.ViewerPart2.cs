using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using DataAccessLayer;

/// <summary>
/// The report viewer's other reports (issue 11: leave, permission, entries, shifts, employees, closures, payroll). Each reads the tables
/// the masters, the transactions and the service fill (leave applications, permissions, shift allocations, punches, processed attendance,
/// leave balances) or the minimal ones of issue 11 (temporary shifts, manual time entries, documents, audit trail, month closures and payroll lines).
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
        return Employees(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectEmployeeHistory(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Employees(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectEmployeeHistory_Arabic(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return SelectEmployeeHistory(from, to, empId, shift, name, level, category, type, group, grade, card, parentId, designation, gender, autoId);
    }

    private const string EmpFrom = " JOIN TA_Tbl_Employee e ON e.Employee_Id = x.Employee_Id LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId " +
        "LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId ";

    /// <summary>Rows of a table (alias x, with Employee_Id) of the selected employees: "SELECT columns FROM table x" + employee joins + where.</summary>
    private static DataSet Rows(string columns, string table, string where, string order, ViewerFilter f, params object[] extra)
    {
        return DBHelper.ExecuteDataSet("SELECT " + columns + " FROM " + table + EmpFrom + "WHERE " + EmpWhere + where + " ORDER BY " + order, f.Parameters(extra));
    }

    /// <summary>A status (or list) as the filter pages send it ("All", "-Select Status-", "A','B" or "A,B"); "" for all.</summary>
    private static ViewerFilter StatusList(ViewerFilter f, string status)
    {
        string s = (status ?? "").Replace("'", "").Replace(", ", ",").Trim();
        f.Status = s == "All" || s == "0" || s.StartsWith("-") ? "" : s;
        return f;
    }

    private const string StatusWhere = "AND (@Status = '' OR FIND_IN_SET(x.Status, @Status) > 0) ";

    /// <summary>Leave applications that overlap the dates, of the leave types (ids or codes) and statuses asked for.</summary>
    private const string LeaveColumns = EmpColumns + ", t.LeaveType AS LeaveType, t.LeaveTypeName AS LeaveTypeName, x.Leave_FromDate AS FromDate, " +
        "x.Leave_ToDate AS ToDate, x.Leave_SessionFrom AS SessionFrom, x.Leave_SessionTo AS SessionTo, x.NoOfDays AS NoOfDays, x.Reason AS Reason, " +
        "x.Status AS Status, x.AppliedDate AS AppliedDate";

    private const string LeaveTable = "TA_Tbl_LeaveApplication x JOIN TA_Tbl_LeaveType t ON t.LeaveType_Id = x.LeaveType_Id";

    private const string LeaveWhere = "AND (@To = '' OR x.Leave_FromDate <= @To) AND (@From = '' OR x.Leave_ToDate >= @From) " + StatusWhere +
        "AND (@LeaveType IN ('', '0', 'All') OR FIND_IN_SET(t.LeaveType_Id, @LeaveType) > 0 OR FIND_IN_SET(t.LeaveType, @LeaveType) > 0) ";

    /// <summary>'Planned' (applied before the leave), 'WI' (with intimation: applied on its first day) or 'WOI' (without: applied later).</summary>
    private static readonly string LeaveKind = Intimation("x", "x.Leave_FromDate");

    public DataSet SelectLeave(string from, string to, string empId, int shift, string name, string level, string leaveType, string status, int category,
        int type, string group, string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Rows(LeaveColumns, LeaveTable, LeaveWhere, "e.Employee_Code_Id, x.Leave_FromDate",
            StatusList(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), status), "@LeaveType", leaveType ?? "");
    }

    /// <summary>Days taken of each leave type by each employee in the dates (and leave year).</summary>
    public DataSet SelectLeaveSummary(string from, string to, string empId, int shift, string name, string leaveType, string status, int category, int type,
        string group, string grade, string card, int parentId, int designation, string gender, long autoId, int yearSettingId)
    {
        return Rows(EmpColumns + ", t.LeaveType AS LeaveType, t.LeaveTypeName AS LeaveTypeName, COUNT(*) AS Applications, SUM(x.NoOfDays) AS NoOfDays",
            LeaveTable, LeaveWhere + "AND (@Year <= 0 OR x.YearSettings_Id = @Year) GROUP BY e.Employee_Id, t.LeaveType_Id", "e.Employee_Code_Id, t.LeaveType",
            StatusList(F(from, to, empId, name, Levels(parentId, group), group, grade, card, designation, gender, 0, autoId, category, type), status), "@LeaveType", leaveType ?? "", "@Year", yearSettingId);
    }

    /// <summary>The leaves ("Table"; unplanned = 1: only those applied on or after their first day) and the months of the dates ("Table1").</summary>
    public DataSet SelectLeave_Angler(string from, string to, string empId, int shift, string name, string level, string leaveType, string status,
        int category, int type, string group, string grade, string card, long autoId, int unplanned, int parentId, int designation, string gender)
    {
        ViewerFilter f = StatusList(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), status);
        DataSet ds = Rows(LeaveColumns + ", " + LeaveKind + " AS LeaveKind, MONTH(x.Leave_FromDate) AS MonthNo", LeaveTable,
            LeaveWhere + "AND (@Unplanned = 0 OR " + LeaveKind + " <> 'Planned')", "e.Employee_Code_Id, x.Leave_FromDate", f, "@LeaveType", leaveType ?? "", "@Unplanned", unplanned);
        DataTable months = new DataTable("Table1");
        months.Columns.Add("MonthNo", typeof(int));
        months.Columns.Add("MonthName");
        if (f.From != "" && f.To != "")
        {
            for (DateTime m = DateTime.Parse(f.From).AddDays(1 - DateTime.Parse(f.From).Day); m <= DateTime.Parse(f.To); m = m.AddMonths(1))
            {
                months.Rows.Add(m.Month, m.ToString("MMMM yyyy", CultureInfo.InvariantCulture));
            }
        }
        ds.Tables.Add(months);
        return ds;
    }

    /// <summary>For each employee with leaves, permissions or absences in the dates: the permissions ("dd-MMM-yyyy (from-to)"), the leaves of the kinds
    /// asked for (all when none is: "dd-MMM-yyyy(CL)" or "dd-MMM-yyyy - dd-MMM-yyyy(CL)") and the absent days, each a comma list as the viewer cuts them.</summary>
    public DataSet SelectLeaveAnalysis(string from, string to, string empId, string name, string level, string group, string grade, string planned,
        string withIntimation, string withoutIntimation, long autoId)
    {
        string kinds = string.Join(",", new[] { planned, withIntimation, withoutIntimation }).Trim(',');
        const string Range = "(@From = '' OR {0} >= @From) AND (@To = '' OR {0} <= @To)";
        string permissions = "(SELECT GROUP_CONCAT(CONCAT(DATE_FORMAT(x.Permission_Date, '%d-%b-%Y'), ' (', x.Permission_FromTime, '-', x.Permission_ToTime, ')') " +
            "ORDER BY x.Permission_Date) FROM TA_Tbl_Permission x WHERE x.Employee_Code_Id = e.Employee_Code_Id AND x.Status = 'Approved' AND " + string.Format(Range, "x.Permission_Date") + ")";
        string leaves = "(SELECT GROUP_CONCAT(CONCAT(DATE_FORMAT(x.Leave_FromDate, '%d-%b-%Y'), IF(x.Leave_ToDate > x.Leave_FromDate, " +
            "CONCAT(' - ', DATE_FORMAT(x.Leave_ToDate, '%d-%b-%Y')), ''), '(', t.LeaveType, ')') ORDER BY x.Leave_FromDate) FROM " + LeaveTable +
            " WHERE x.Employee_Id = e.Employee_Id AND x.Status = 'Approved' AND (@To = '' OR x.Leave_FromDate <= @To) AND (@From = '' OR x.Leave_ToDate >= @From) " +
            "AND (@Kinds = '' OR FIND_IN_SET(" + LeaveKind + ", @Kinds) > 0))";
        string absences = "(SELECT GROUP_CONCAT(DATE_FORMAT(p.PDate, '%d-%b-%Y') ORDER BY p.PDate) FROM TA_Tbl_ProcessedData p WHERE p.Employee_Id = e.Employee_Id " +
            "AND p.Attendance = 'Absent' AND " + string.Format(Range, "p.PDate") + ")";
        object[] args = F(from, to, empId, name, level, group, grade, "", 0, "", 0, autoId).Parameters("@Kinds", kinds);
        return DBHelper.ExecuteDataSet("SELECT * FROM (SELECT " + EmpColumns + ", " + permissions + " AS PermiDate, " + leaves + " AS LeaveDate, " + absences +
            " AS AbsentDate FROM TA_Tbl_Employee e LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId " +
            "WHERE " + EmpWhere + ") a WHERE PermiDate IS NOT NULL OR LeaveDate IS NOT NULL OR AbsentDate IS NOT NULL ORDER BY EmployeeId", args);
    }

    /// <summary>Permissions (hours off in a day) of the dates and statuses asked for.</summary>
    public DataSet SelectPermissionReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        ViewerFilter f = StatusList(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), status);
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", x.Permission_Date AS PermissionDate, x.Permission_FromTime AS FromTime, x.Permission_ToTime AS ToTime, " +
            "x.No_Of_Hours AS NoOfHours, x.Reason AS Reason, x.Status AS Status FROM TA_Tbl_Permission x JOIN TA_Tbl_Employee e ON e.Employee_Code_Id = x.Employee_Code_Id " +
            "LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId WHERE " + EmpWhere +
            "AND (@From = '' OR x.Permission_Date >= @From) AND (@To = '' OR x.Permission_Date <= @To) " + StatusWhere + "ORDER BY e.Employee_Code_Id, x.Permission_Date", f.Parameters());
    }

    /// <summary>Manual time entries (times entered for a day without punches) of the dates and statuses asked for.</summary>
    public DataSet SelectManualTimeEntryReport(string name, string empId, string from, string to, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        return Rows(EmpColumns + ", x.EntryDate AS EntryDate, x.InTime AS InTime, x.OutTime AS OutTime, x.Reason AS Reason, x.Status AS Status", "TA_Tbl_ManualTimeEntry x",
            "AND (@From = '' OR x.EntryDate >= @From) AND (@To = '' OR x.EntryDate <= @To) " + StatusWhere, "e.Employee_Code_Id, x.EntryDate",
            StatusList(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), status));
    }

    /// <summary>On-duty entries as the service's CalculateOnDutyWorkHours reads them: an 'In Duty' out punch (start of the duty) with the next 'Out Duty'
    /// in punch of the day (its end), and the reason.</summary>
    public DataSet SelectOnDutyEntryReport(string name, string empId, string from, string to, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", s.Clk_Date AS DutyDate, s.Clk_OutDate AS FromDate, s.Clk_OutTime AS FromTime, x.Clk_InDate AS ToDate, " +
            "x.Clk_InTime AS ToTime, s.Reason AS Reason FROM TA_Tbl_ClockDetails s JOIN TA_Tbl_Employee e ON e.SwipeCard = s.Clk_EmpId " +
            "LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId " +
            "LEFT JOIN TA_Tbl_ClockDetails x ON x.Clk_Id = (SELECT MIN(o.Clk_Id) FROM TA_Tbl_ClockDetails o WHERE o.Clk_EmpId = s.Clk_EmpId " +
            "AND o.Clk_Date = s.Clk_Date AND o.Clk_InPunchType = 'Out Duty' AND o.Clk_Id > s.Clk_Id AND o.IsVoid = 0) " +
            "WHERE s.Clk_OutPunchType = 'In Duty' AND s.IsVoid = 0 AND " + EmpWhere + "AND (@From = '' OR s.Clk_Date >= @From) AND (@To = '' OR s.Clk_Date <= @To) " +
            "ORDER BY e.Employee_Code_Id, s.Clk_Date, s.Clk_OutTime", F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type).Parameters());
    }

    /// <summary>The active employees (and whether a report leaves them out: none here) whose shift the shift report checks.</summary>
    public DataSet SelectEmployeeShiftNotAlloc(string shiftName, string date, string empId, int shift, string name, string level, int category, int type,
        string status, string group, string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        DataSet ds = Rows("e.Employee_Id AS empAutoId, e.Employee_Code_Id AS Employee_Id, e.Employee_Name AS empname, l.LevelName AS name, " +
            "d.DesignationName AS TitleName, e.Gender AS Gender", "TA_Tbl_Employee x", "", "e.Employee_Code_Id",
            F("", "", empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
        ds.Tables[0].Columns.Add(new DataColumn("Report_Exclude", typeof(bool)) { DefaultValue = false });
        return ds;
    }

    /// <summary>How many shift allocations (permanent from a date on, temporary for a period) cover day N ("DayNShift") of the month.</summary>
    public int SelectShiftNotAllocatedEmployees(string dayColumn, int empAutoId, int year, int month)
    {
        DateTime day = new DateTime(year, month, int.Parse(dayColumn.Replace("Day", "").Replace("Shift", "")));
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT (SELECT COUNT(*) FROM TA_Tbl_EmployeeShift WHERE Employee_Id = @E AND FromDate <= @D) + " +
            "(SELECT COUNT(*) FROM TA_Tbl_TempShift WHERE Employee_Id = @E AND @D BETWEEN FromDate AND ToDate)", "@E", empAutoId, "@D", day.ToString("yyyy-MM-dd")));
    }

    private const string ShiftDayColumns = "e.Employee_Id AS EmployeeId, e.Employee_Code_Id AS Employee_Code_Id, s.Shift_Name AS Shift_ShortName, " +
        "e.Employee_Name AS empname, l.LevelName AS name, d.DesignationName AS TitleName, e.Gender AS Gender";

    /// <summary>Each employee's permanent shift on the day (ShiftId -1 on his weekly off), of the shift asked for.</summary>
    public DataSet SelectPermanentShiftReport(string from, string level, string empId, string name, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        return Rows("IF(DAYNAME(@From) IN (IFNULL(x.WeeklyOff1, ''), IFNULL(x.WeeklyOff2, '')), -1, x.Shift_Id) AS ShiftId, " + ShiftDayColumns,
            "TA_Tbl_EmployeeShift x JOIN TA_Tbl_Shift s ON s.Shift_Id = x.Shift_Id", "AND (@Shift <= 0 OR x.Shift_Id = @Shift) AND x.FromDate = " +
            "(SELECT MAX(y.FromDate) FROM TA_Tbl_EmployeeShift y WHERE y.Employee_Id = x.Employee_Id AND y.FromDate <= @From)", "e.Employee_Code_Id",
            F(from, from, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
    }

    /// <summary>Each employee's temporary shift on the day, of the shift asked for.</summary>
    public DataSet SelectTempShiftReport(string from, string level, string empId, string name, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        return Rows("x.Shift_Id AS ShiftId, " + ShiftDayColumns, "TA_Tbl_TempShift x JOIN TA_Tbl_Shift s ON s.Shift_Id = x.Shift_Id",
            "AND (@Shift <= 0 OR x.Shift_Id = @Shift) AND @From BETWEEN x.FromDate AND x.ToDate", "e.Employee_Code_Id",
            F(from, from, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
    }

    /// <summary>The processed attendance of a day on a shift (0: every shift) in the levels.</summary>
    public DataSet SelectEmployeeShiftwiseReport(int shiftId, string date, string level)
    {
        return Days(DayColumns + ", (SELECT s.Shift_Name FROM TA_Tbl_Shift s WHERE s.Shift_Id = p.Shift_Id) AS ShiftName, p.Attendance AS Attendance, p.HrsWork AS HrsWork", "", null,
            F(date, date, "", "", level, "", "", "", 0, "", shiftId, 0));
    }

    /// <summary>A month a row for each employee: day columns 1..31 with the shift id of that day (-1: weekly off) from the allocations
    /// (permanent or temporary) that cover the dates, then Gender and four more employee columns, as the viewer's grid reads them.</summary>
    private static DataSet ShiftGrid(string from, string to, string name, string level, string empId, string group, string grade, string card,
        int designation, string gender, long autoId, bool temporary, int category, int type)
    {
        ViewerFilter f = F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type);
        if (f.From == "" || f.To == "")
        {
            return Empty();
        }
        string cell = temporary ? "x.Shift_Id" : "IF(DAYNAME(days.dy) IN (IFNULL(x.WeeklyOff1, ''), IFNULL(x.WeeklyOff2, '')), -1, x.Shift_Id)";
        string join = temporary ? "JOIN TA_Tbl_TempShift x ON x.Employee_Id = e.Employee_Id AND days.dy BETWEEN x.FromDate AND x.ToDate "
            : "JOIN TA_Tbl_EmployeeShift x ON x.Employee_Id = e.Employee_Id AND x.FromDate = (SELECT MAX(y.FromDate) FROM TA_Tbl_EmployeeShift y " +
              "WHERE y.Employee_Id = e.Employee_Id AND y.FromDate <= days.dy) ";
        string columns = "";
        for (int i = 1; i <= 31; i++)
        {
            columns += ", MAX(CASE WHEN DAY(days.dy) = " + i + " THEN " + cell + " END) AS D" + i;
        }
        return DBHelper.ExecuteDataSet("WITH RECURSIVE days (dy) AS (SELECT CAST(@From AS DATE) UNION ALL SELECT dy + INTERVAL 1 DAY FROM days WHERE dy < @To) " +
            "SELECT e.Employee_Name AS EmployeeName, e.Employee_Code_Id AS EmployeeId, YEAR(days.dy) AS Year, MONTH(days.dy) AS Month" + columns +
            ", e.Gender AS Gender, e.Employee_Id AS EmpAutoId, l.LevelName AS Department, d.DesignationName AS Designation, e.DateOfJoining AS DateOfJoining " +
            "FROM days JOIN TA_Tbl_Employee e " + join + "LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId " +
            "WHERE " + EmpWhere + "GROUP BY e.Employee_Id, YEAR(days.dy), MONTH(days.dy) ORDER BY e.Employee_Code_Id, Year, Month", f.Parameters());
    }

    public DataSet SelectShiftAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, long autoId)
    {
        return ShiftGrid(from, to, name, level, empId, group, grade, card, designation, gender, autoId, false, category, type);
    }

    /// <summary>The grid and, as "Table1", the shifts (the package 158 form reads both).</summary>
    public DataSet SelectShiftAllocationReport_Solvimex(string from, string to, string name, string level, string empId, int category, int type,
        string group, string grade, string card, int parentId, int designation, string gender, int exportType, long autoId)
    {
        DataSet ds = ShiftGrid(from, to, name, level, empId, group, grade, card, designation, gender, autoId, false, category, type);
        DataTable shifts = GetShiftShortNameWithOutTime().Copy();
        shifts.TableName = "Table1";
        ds.Tables.Add(shifts);
        return ds;
    }

    public DataSet SelectTempShiftAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, long autoId)
    {
        return ShiftGrid(from, to, name, level, empId, group, grade, card, designation, gender, autoId, true, category, type);
    }

    public DataTable GetShiftShortNameWithOutTime()
    {
        return DBHelper.ExecuteDataTable("SELECT Shift_Id, Shift_Name AS Shift_ShortName FROM TA_Tbl_Shift ORDER BY Shift_Id");
    }

    /// <summary>Employees (joined by the end date) without a permanent shift at the start of the dates (or their joining): from when until the day before their first allocation.</summary>
    public DataSet SelectNotAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        ViewerFilter f = F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type);
        if (f.From == "" || f.To == "")
        {
            return Empty();
        }
        const string Start = "GREATEST(CAST(@From AS DATE), IFNULL(e.DateOfJoining, CAST(@From AS DATE)))";
        return Rows(EmpColumns + ", " + Start + " AS FromDate, LEAST(CAST(@To AS DATE), IFNULL((SELECT MIN(y.FromDate) - INTERVAL 1 DAY FROM TA_Tbl_EmployeeShift y " +
            "WHERE y.Employee_Id = e.Employee_Id), CAST(@To AS DATE))) AS ToDate", "TA_Tbl_Employee x", "AND " + Start + " <= @To AND NOT EXISTS (SELECT 1 FROM " +
            "TA_Tbl_EmployeeShift y WHERE y.Employee_Id = e.Employee_Id AND y.FromDate <= " + Start + ")", "e.Employee_Code_Id", f);
    }

    /// <summary>Employees with no leave policy for any part of the dates.</summary>
    public DataSet LeavePolicyNotAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Rows(EmpColumns + ", e.DateOfJoining AS DateOfJoining", "TA_Tbl_Employee x", "AND NOT EXISTS (SELECT 1 FROM TA_Tbl_Emp_LeavePolicy y " +
            "WHERE y.Employee_Id = e.Employee_Id AND (@To = '' OR y.FromDate <= @To) AND (@From = '' OR y.ToDate >= @From))", "e.Employee_Code_Id",
            F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    /// <summary>Employee documents that expire within the dates.</summary>
    public DataSet SelectDocumentExpiry(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Rows(EmpColumns + ", x.DocumentName AS DocumentName, x.DocumentNo AS DocumentNo, x.IssueDate AS IssueDate, x.ExpiryDate AS ExpiryDate",
            "TA_Tbl_EmployeeDocument x", "AND (@From = '' OR x.ExpiryDate >= @From) AND (@To = '' OR x.ExpiryDate <= @To)", "x.ExpiryDate, e.Employee_Code_Id",
            F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    /// <summary>Audit trail rows of the dates, of one table ("" or "All": every table) and operation.</summary>
    public DataSet SelectAuditTrailReport(string from, string to, string tableDescription, string operation)
    {
        return DBHelper.ExecuteDataSet("SELECT Audit_Id AS AuditId, AuditDate, TableDescription, Operation, Description, UserName FROM TA_Tbl_AuditTrail " +
            "WHERE (@From = '' OR DATE(AuditDate) >= @From) AND (@To = '' OR DATE(AuditDate) <= @To) AND (IFNULL(@Tab, '') IN ('', '0', 'All') OR TableDescription = @Tab) " +
            "AND (IFNULL(@Op, '') IN ('', '0', 'All') OR Operation = @Op) ORDER BY AuditDate", "@From", Day(from), "@To", Day(to), "@Tab", tableDescription ?? "", "@Op", operation ?? "");
    }

    /// <summary>An employee's pay of a closed month: its earnings, deductions and net pay from the payroll lines.</summary>
    private const string PayColumns = EmpColumns + ", m.MonthClosure_Id AS MonthClosureId, m.MonthName AS MonthName, m.FromDate AS FromDate, m.ToDate AS ToDate, " +
        "SUM(IF(x.ComponentType = 'Earning', x.Amount, 0)) AS Earnings, SUM(IF(x.ComponentType = 'Deduction', x.Amount, 0)) AS Deductions, " +
        "SUM(IF(x.ComponentType = 'Earning', x.Amount, -x.Amount)) AS NetPay";

    private const string PayTable = "TA_Tbl_PayrollLine x JOIN TA_Tbl_MonthClosure m ON m.MonthClosure_Id = x.MonthClosure_Id";

    private const string PayDates = "AND (@To = '' OR m.FromDate <= @To) AND (@From = '' OR m.ToDate >= @From) ";

    /// <summary>Month closure: the pay of each employee in the closed month asked for ("" or 0: every one).</summary>
    public DataSet SelectPayrollReport(string level, string name, string monthClosureId, string empId, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, long autoId)
    {
        return Rows(PayColumns, PayTable, "AND (IFNULL(@Closure, '') IN ('', '0') OR x.MonthClosure_Id = @Closure) GROUP BY e.Employee_Id, m.MonthClosure_Id",
            "m.FromDate, e.Employee_Code_Id", F("", "", empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), "@Closure", monthClosureId ?? "");
    }

    /// <summary>Leave balances of the leave year asked for ("" or 0: every year).</summary>
    public DataSet SelectYearClosureReport(string level, string name, string yearSettingsId, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Rows(EmpColumns + ", y.YearName AS YearName, t.LeaveType AS LeaveType, t.LeaveTypeName AS LeaveTypeName, x.OpeningBalance AS OpeningBalance, " +
            "x.LeavesTaken AS LeavesTaken, x.EncashedDays AS EncashedDays, x.RemainingNoOfLeaves AS RemainingNoOfLeaves", "TA_Tbl_YearClosure x JOIN TA_Tbl_LeaveType t " +
            "ON t.LeaveType_Id = x.LeaveType_Id JOIN TA_Tbl_YearSettings y ON y.YearSettings_Id = x.YearSettings_Id", "AND (IFNULL(@Year, '') IN ('', '0') OR x.YearSettings_Id = @Year)",
            "y.FromDate, e.Employee_Code_Id, t.LeaveType", F("", "", empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), "@Year", yearSettingsId ?? "");
    }

    /// <summary>Payslips of the closed months within the dates: the pay ("Table") and its lines ("Table1", which the payslip shows).</summary>
    public DataSet SelectPayslipReport(string from, string to, string name, string level, string empId, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        ViewerFilter f = F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type);
        DataSet ds = Rows(PayColumns, PayTable, PayDates + "GROUP BY e.Employee_Id, m.MonthClosure_Id", "m.FromDate, e.Employee_Code_Id", f);
        DataTable lines = Rows(EmpColumns + ", m.MonthName AS MonthName, x.Component AS Component, x.ComponentType AS ComponentType, x.Amount AS Amount", PayTable,
            PayDates, "m.FromDate, e.Employee_Code_Id, x.ComponentType DESC, x.PayrollLine_Id", f).Tables[0].Copy();
        lines.TableName = "Table1";
        ds.Tables.Add(lines);
        return ds;
    }

    /// <summary>Payroll of the closed months within the dates, with the days present and absent in each month's processed attendance.</summary>
    public DataSet GetPayrollDetails(string from, string to, string name, string empId, int category, int type, string group, string grade, int parentId,
        int designation, string gender, long autoId)
    {
        const string Count = "(SELECT COUNT(*) FROM TA_Tbl_ProcessedData p WHERE p.Employee_Id = e.Employee_Id AND p.PDate BETWEEN m.FromDate AND m.ToDate AND p.Attendance = '{0}')";
        return Rows(PayColumns + ", " + string.Format(Count, "Present") + " AS PresentDays, " + string.Format(Count, "Absent") + " AS AbsentDays", PayTable,
            PayDates + "GROUP BY e.Employee_Id, m.MonthClosure_Id", "m.FromDate, e.Employee_Code_Id", F(from, to, empId, name, Levels(parentId, group), group, grade, "", designation, gender, 0, autoId, category, type));
    }

    /// <summary>Daily wagers' (employees with a daily wage) pay for their processed days: the wage of a present (half for a half) day less a penalty of the
    /// wage per minute (of 8 hours) for each minute late in or early out; detailed = 1 a row a day, else a row an employee.</summary>
    public DataSet GetDailyWagesDetails(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, int parentId, int designation, string gender, int shift, long autoId, int detailed)
    {
        const string Wage = "ROUND(e.DailyWage * CASE p.Attendance WHEN 'Present' THEN 1 WHEN 'Half Day' THEN 0.5 ELSE 0 END, 2)";
        const string Penalty = "ROUND(e.DailyWage / 480 * (IFNULL(p.LateInMins, 0) + IFNULL(p.EarlyOutMins, 0)), 2)";
        ViewerFilter f = F(from, to, empId, name, level, group, grade, "", designation, gender, shift, autoId, category, type);
        if (detailed == 1)
        {
            return Days(DayColumns + ", p.Attendance AS Attendance, p.LateInMins AS LateInMins, p.EarlyOutMins AS EarlyOutMins, e.DailyWage AS DailyWage, " + Wage +
                " AS Wage, " + Penalty + " AS Penalty, " + Wage + " - " + Penalty + " AS NetWage", "AND e.DailyWage IS NOT NULL", null, f);
        }
        return Days(EmpColumns + ", e.DailyWage AS DailyWage, SUM(p.Attendance = 'Present') AS PresentDays, SUM(" + Wage + ") AS Wage, SUM(" + Penalty + ") AS Penalty, SUM(" +
            Wage + " - " + Penalty + ") AS NetWage", "AND e.DailyWage IS NOT NULL GROUP BY e.Employee_Id", "e.Employee_Code_Id", f);
    }

    /// <summary>The attendance of the contract employees: their days ("Table") and totals ("Table1").</summary>
    public DataSet GetContractorAttendanceReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        ViewerFilter f = F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type);
        DataSet ds = Days(DayColumns + ", p.Attendance AS Attendance, p.HrsWork AS HrsWork, p.HrsOT AS HrsOT", "AND e.EmployeeType = 'Contract'", null, f);
        DataTable totals = Days(TotalsColumns, "AND e.EmployeeType = 'Contract' GROUP BY e.Employee_Id", "e.Employee_Code_Id", f).Tables[0].Copy();
        totals.TableName = "Table1";
        ds.Tables.Add(totals);
        return ds;
    }

    /// <summary>The working days of a month (number, year): its days less the holidays, the additional weekly offs (the n-th weekday of the month)
    /// and the shift allocations' weekly offs, the calendar that the service's processing reads.</summary>
    public DataSet SelectTotalWorkingDays(string month, string year)
    {
        int m, y;
        if (!int.TryParse(month, out m) || !int.TryParse(year, out y) || m < 1 || m > 12)
        {
            return Empty();
        }
        return DBHelper.ExecuteDataSet("WITH RECURSIVE days (dy) AS (SELECT CAST(@Start AS DATE) UNION ALL SELECT dy + INTERVAL 1 DAY FROM days WHERE dy < LAST_DAY(@Start)) " +
            "SELECT COUNT(*) AS TotalWokingDays FROM days WHERE NOT EXISTS (SELECT 1 FROM TA_Tbl_Holiday h WHERE h.HolidayDate = days.dy) " +
            "AND NOT EXISTS (SELECT 1 FROM TA_Tbl_AdditionalWeekOff a WHERE a.Addl_WeekOff_Day = DAYNAME(days.dy) AND (DAY(days.dy) + 6) DIV 7 = " +
            "FIELD(a.Addl_WeekOff_Week, 'First Week', 'Second Week', 'Third Week', 'Fourth Week', 'Fifth Week')) " +
            "AND DAYNAME(days.dy) NOT IN (SELECT IFNULL(WeeklyOff1, '') FROM TA_Tbl_EmployeeShift UNION SELECT IFNULL(WeeklyOff2, '') FROM TA_Tbl_EmployeeShift)",
            "@Start", new DateTime(y, m, 1).ToString("yyyy-MM-dd"));
    }
}
