using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using DataAccessLayer;

/// <summary>
/// The report viewer's queries (issue 10): each reads the attendance that the service wrote (TA_Tbl_ProcessedData)
/// or the punches (TA_Tbl_ClockDetails) of the employees that the filter arguments select, and returns the tables
/// that Reports/TA_UI_Report_ReportViewer.aspx binds ("Table", and "Table1" where the report reads a second one).
/// </summary>
public partial class GetReports
{
    /// <summary>The filter arguments that the viewer passes to almost every report.</summary>
    private sealed class ViewerFilter
    {
        public string From = "", To = "", EmpId = "", Name = "", Level = "", Group = "", Grade = "", Card = "", Gender = "", Status = "";
        public int Shift, Designation, Category, Type;
        public long AutoId;

        /// <summary>The filter's parameters, with the report's own name, value pairs after them.</summary>
        public object[] Parameters(params object[] extra)
        {
            List<object> args = new List<object> { "@From", From, "@To", To, "@EmpId", EmpId.Replace(" ", ""), "@Name", Name.Trim(), "@Level", Level, "@Group", Group,
                "@Grade", Grade, "@Card", Card.Replace(" ", ""), "@Gender", Gender, "@Status", Status, "@Shift", Shift, "@Des", Designation, "@Auto", AutoId,
                "@Cat", Category, "@Type", Type };
            args.AddRange(extra);
            return args.ToArray();
        }
    }

    private const string EmpNames = "e.Employee_Code_Id AS EmployeeId, e.Employee_Name AS EmployeeName, l.LevelName AS Department, " +
        "d.DesignationName AS Designation, e.Gender AS Gender";

    private const string EmpColumns = "e.Employee_Id AS EmpAutoId, " + EmpNames;

    private const string EmpJoins = " JOIN TA_Tbl_Employee e ON e.Employee_Id = p.Employee_Id LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId " +
        "LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId ";

    /// <summary>Employee filter: code list, name part, level list, grade at or below the user's, swipe card (or code) list, designation, gender,
    /// category and type (ids), and, for a user group whose reports are based on the user's own employees, the user and those reporting to him.</summary>
    private const string EmpWhere = "e.IsDeleted = 0 AND (@EmpId = '' OR FIND_IN_SET(e.Employee_Code_Id, @EmpId) > 0) " +
        "AND (@Name = '' OR e.Employee_Name LIKE CONCAT('%', @Name, '%')) AND (@Level = '' OR FIND_IN_SET(e.LevelId, @Level) > 0) " +
        "AND (@Grade = '' OR e.GradeLevel IS NULL OR e.GradeLevel >= @Grade) AND (@Card = '' OR FIND_IN_SET(e.SwipeCard, @Card) > 0 OR FIND_IN_SET(e.Employee_Code_Id, @Card) > 0) " +
        "AND (@Des <= 0 OR e.DesignationId = @Des) AND (@Gender IN ('', '0', '-1', 'Both', 'All') OR e.Gender = @Gender) " +
        "AND (@Cat <= 0 OR e.Category = (SELECT CategoryName FROM TA_Tbl_Category WHERE CategoryId = @Cat)) AND (@Type <= 0 OR e.EmployeeType = (SELECT TypeName FROM TA_Tbl_EmployeeType WHERE TypeId = @Type)) " +
        "AND (@Auto <= 0 OR e.Employee_Id = @Auto OR e.ReportingTo = @Auto OR NOT EXISTS (SELECT 1 FROM TA_Tbl_UserGroup g WHERE g.UserGroupName = @Group AND g.ReportsBasedOn = 'True')) ";

    /// <summary>Processed days of the selected employees in the date range (and shift).</summary>
    private const string DayWhere = EmpWhere + "AND (@From = '' OR p.PDate >= @From) AND (@To = '' OR p.PDate <= @To) AND (@Shift <= 0 OR p.Shift_Id = @Shift) ";

    private const string DayColumns = EmpColumns + ", p.PDate AS PDate, p.Shift_StartTime AS ShiftStart, p.Shift_EndTime AS ShiftEnd, p.InTime AS InTime, p.OutTime AS OutTime";

    private static ViewerFilter F(string from, string to, string empId, string name, string level, string group, string grade, string card,
        int designation, string gender, int shift, long autoId, int category = 0, int type = 0)
    {
        return new ViewerFilter
        {
            From = Day(from), To = Day(to), EmpId = empId ?? "", Name = name ?? "", Level = level ?? "", Group = group ?? "", Grade = grade ?? "",
            Card = card ?? "", Gender = gender ?? "", Designation = designation, Shift = shift, AutoId = autoId, Category = category, Type = type
        };
    }

    /// <summary>The levels of a report that is passed no level list: those under the parent level (0: all) that the user group's level rights allow,
    /// as Rpt_Common.getNodes gives the viewer's.</summary>
    private static string Levels(int parentId, string group)
    {
        return new Rpt_Common().getNodes(parentId, Convert.ToString(DBHelper.ExecuteScalar("SELECT GROUP_CONCAT(r.LevelId) FROM TA_Tbl_LevelRights r " +
            "JOIN TA_Tbl_UserGroup g ON g.UserGroup_Id = r.UserGroup_Id WHERE g.UserGroupName = @Group", "@Group", group ?? "")));
    }

    /// <summary>A date as yyyy-MM-dd (the filter pages send that form; a date in the site's culture is accepted too).</summary>
    private static string Day(string date)
    {
        DateTime d;
        if (string.IsNullOrEmpty(date)) return "";
        if (DateTime.TryParseExact(date.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) || DateTime.TryParse(date, out d))
        {
            return d.ToString("yyyy-MM-dd");
        }
        return "";
    }

    /// <summary>An id sent as text (a category or type; "" when none: 0).</summary>
    private static int Id(string value)
    {
        int id;
        return int.TryParse(value, out id) ? id : 0;
    }

    /// <summary>Minimum exception time given as hours ("1.5"), "HH:mm" or nothing, in minutes.</summary>
    private static int Minutes(string value)
    {
        TimeSpan t;
        decimal h;
        if (string.IsNullOrWhiteSpace(value)) return 0;
        if (value.Contains(":") && TimeSpan.TryParse(value.Trim(), out t)) return (int)t.TotalMinutes;
        return decimal.TryParse(value.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out h) ? (int)(h * 60) : 0;
    }

    private static DataSet Days(string columns, string where, string order, ViewerFilter f, params object[] extra)
    {
        return DBHelper.ExecuteDataSet("SELECT " + columns + " FROM TA_Tbl_ProcessedData p" + EmpJoins + "WHERE " + DayWhere + where +
            " ORDER BY " + (order ?? "e.Employee_Code_Id, p.PDate"), f.Parameters(extra));
    }

    private static DataSet Empty()
    {
        DataSet ds = new DataSet();
        ds.Tables.Add(new DataTable("Table"));
        return ds;
    }

    private const string NotZero = "NOT IN ('', '00:00', '00:00:00')";
    // The service flags an early entry / late exit with 1; the time is the in punch before the shift start / the out punch after its end.
    private const string EarlyEntryTime = "TIME_FORMAT(TIMEDIFF(STR_TO_DATE(p.Shift_StartTime, '%h:%i %p'), p.InTime), '%H:%i')";
    private const string LateExitTime = "TIME_FORMAT(TIMEDIFF(p.OutTime, STR_TO_DATE(p.Shift_EndTime, '%h:%i %p')), '%H:%i')";

    #region Header and dates

    /// <summary>The company header of a level: the level's name (first: callers read Rows[0][0] as the heading), its id, its company.</summary>
    public DataTable getHeader(int levelId)
    {
        return DBHelper.ExecuteDataTable("SELECT l.LevelName AS name, l.LevelId, c.CompanyName AS CompanyName, '' AS city FROM TA_Tbl_OrgLevels l " +
            "JOIN TA_Tbl_Company c ON c.CompanyId = l.CompanyId WHERE l.LevelId = @Id", "@Id", levelId);
    }

    public DataSet getMinLevel()
    {
        return DBHelper.ExecuteDataSet("SELECT MIN(LevelId) AS minID FROM TA_Tbl_OrgLevels");
    }

    /// <summary>The two dates as the report header shows them.</summary>
    public DataTable GetDateMonth(string from, string to)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("FromDate");
        dt.Columns.Add("ToDate");
        if (Day(from) != "" || Day(to) != "")
        {
            dt.Rows.Add(Day(from) == "" ? "" : DateTime.Parse(Day(from)).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture),
                Day(to) == "" ? "" : DateTime.Parse(Day(to)).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture));
        }
        return dt;
    }

    /// <summary>Year, month and day of the two dates, one row each.</summary>
    public DataTable GetDateMonthYear(string from, string to)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("Year", typeof(int));
        dt.Columns.Add("Month", typeof(int));
        dt.Columns.Add("Day", typeof(int));
        foreach (string s in new[] { Day(from), Day(to) })
        {
            DateTime d = DateTime.Parse(s);
            dt.Rows.Add(d.Year, d.Month, d.Day);
        }
        return dt;
    }

    #endregion

    #region Exceptions: late entry, early exit, early entry, late exit, all

    public DataSet SelectLateInstanceReport(string empId, string level, string from, string to, string name, int shift, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId, int exportType, string minExceptHours)
    {
        DataSet ds = Days(DayColumns + ", p.LateIn AS LateIn, p.LateInMins AS LateInMins, (SELECT t.Reason FROM TA_Tbl_EmailTrigger t WHERE t.Employee_Id = " +
            "p.Employee_Id AND t.ShiftDate = p.PDate AND t.ReportName = 'LateEntry') AS Reason", "AND p.LateInMins > 0 AND p.LateInMins >= @Min", null,
            F(from, to, empId, name, string.IsNullOrEmpty(level) ? Levels(parentId, group) : level, group, grade, card, designation, gender, shift, autoId, category, type), "@Min", Minutes(minExceptHours));
        return exportType == 0 ? GraphByDay(ds) : ds;
    }

    public DataSet SelectEarlyOutReportNew(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, string minExceptHours, long autoId)
    {
        // The exception page's Excel export writes the first ten columns: the day's exception among them.
        DataSet ds = Days(EmpNames + ", p.PDate AS PDate, p.Shift_EndTime AS ShiftEnd, p.OutTime AS OutTime, p.EarlyOut AS EarlyOut, p.EarlyOutMins AS EarlyOutMins, " +
            "e.Employee_Id AS EmpAutoId, p.Shift_StartTime AS ShiftStart, p.InTime AS InTime", "AND p.EarlyOutMins > 0 AND p.EarlyOutMins >= @Min", null,
            F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), "@Min", Minutes(minExceptHours));
        return exportType == 0 ? GraphByDay(ds) : ds;
    }

    public DataSet SelectEarlyEntryReport(string empId, string level, string from, string to, string name, int shift, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, string minExceptHours, long autoId)
    {
        DataSet ds = Days(EmpNames + ", p.PDate AS PDate, p.Shift_StartTime AS ShiftStart, p.InTime AS InTime, " + EarlyEntryTime + " AS EarlyEntry, p.OutTime AS OutTime, " +
            "e.Employee_Id AS EmpAutoId, p.Shift_EndTime AS ShiftEnd", "AND p.EarlyEntry = '1' AND TIME_TO_SEC(" + EarlyEntryTime + ") / 60 >= @Min", null,
            F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), "@Min", Minutes(minExceptHours));
        return exportType == 0 ? GraphByDay(ds) : ds;
    }

    public DataSet SelectLateExit(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, string minExceptHours, long autoId)
    {
        return Days(DayColumns + ", " + LateExitTime + " AS LateExit", "AND p.LateExit = '1' AND TIME_TO_SEC(" + LateExitTime + ") / 60 >= @Min", null,
            F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), "@Min", Minutes(minExceptHours));
    }

    public DataSet SelectExceptionReport(string empId, string level, string from, string to, string name, int shift, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, string minExceptHours, long autoId)
    {
        return Days(DayColumns + ", p.LateIn AS LateIn, p.EarlyOut AS EarlyOut, IF(p.EarlyEntry = '1', " + EarlyEntryTime + ", '') AS EarlyEntry, " +
            "IF(p.LateExit = '1', " + LateExitTime + ", '') AS LateExit",
            "AND (p.LateInMins > 0 OR p.EarlyOutMins > 0 OR p.EarlyEntry = '1' OR p.LateExit = '1')", null,
            F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
    }

    #endregion

    #region Daily attendance: absent, discrepancy, punctuality, in-out, time sheet, detailed

    public DataSet SelectAbsent(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int absentType, long autoId, int exportType, int continuousDays)
    {
        DataSet ds = Days(DayColumns + ", p.Attendance AS Attendance", "AND p.Attendance = 'Absent' AND EXISTS (SELECT 1 FROM TA_Tbl_ProcessedData a " +
            "WHERE a.Employee_Id = p.Employee_Id AND a.PDate BETWEEN @From AND @To AND (SELECT COUNT(*) FROM TA_Tbl_ProcessedData b WHERE b.Employee_Id = " +
            "a.Employee_Id AND b.Attendance = 'Absent' AND b.PDate BETWEEN a.PDate AND LEAST(@To, a.PDate + INTERVAL @Cont - 1 DAY)) >= @Cont)", null,
            F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), "@Cont", continuousDays);
        return exportType == 2 ? GraphByDay(ds, true) : ds;
    }

    /// <summary>Days with a punch on one side only (in without out or out without in), in the attendance or in the day's punches.</summary>
    public DataSet SelectDiscrepancy(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId, int exportType)
    {
        DataSet ds = Days(DayColumns + ", p.Attendance AS Attendance", "AND ((p.Inpunch IS NULL) <> (p.Outpunch IS NULL) OR EXISTS (SELECT 1 FROM TA_Tbl_ClockDetails c " +
            "WHERE c.Clk_EmpId = e.SwipeCard AND c.Clk_Date = p.PDate AND c.IsVoid = 0 AND (IFNULL(c.Clk_InTime, '') = '' OR IFNULL(c.Clk_OutTime, '') = '')))", null,
            F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
        return exportType == 0 ? GraphByDay(ds) : ds;
    }

    private const string PunctualityColumns = EmpColumns + ", SUM(p.Attendance = 'Present') AS PresentDays, SUM(p.LateInMins > 0) AS LateDays, " +
        "SUM(p.EarlyOutMins > 0) AS EarlyExitDays, SUM(p.Attendance = 'Present' AND IFNULL(p.LateInMins, 0) = 0 AND IFNULL(p.EarlyOutMins, 0) = 0) AS PunctualDays, " +
        "ROUND(100 * SUM(p.Attendance = 'Present' AND IFNULL(p.LateInMins, 0) = 0 AND IFNULL(p.EarlyOutMins, 0) = 0) / GREATEST(SUM(p.Attendance = 'Present'), 1), 2) AS Punctuality";

    public DataSet SelectPunctuality(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId, int exportType)
    {
        DataSet ds = Days(PunctualityColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
        return exportType == 0 ? Graph(ds, "EmployeeName", "Punctuality", false) : ds;
    }

    public DataSet Select_Graph_Late_PunctualityReport(string empId, string level, string from, string to, string name, int shift, int category, int type,
        string group, string grade, string card, long autoId)
    {
        return Days(PunctualityColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", F(from, to, empId, name, level, group, grade, card, 0, "", shift, autoId, category, type));
    }

    public DataSet EmployeeInOutDetails(string empId, string from, string to, string name, int shift, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, long autoId)
    {
        return Days(DayColumns + ", p.HrsWork AS HrsWork, p.Attendance AS Attendance", "", null,
            F(from, to, empId, name, Levels(parentId, group), group, grade, card, designation, gender, shift, autoId, category, type));
    }

    public DataSet TimeSheetReport(string from, string to, string name, string level, string empId, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, long autoId, int exportType, string status)
    {
        ViewerFilter f = F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type);
        f.Status = status == null || status == "All" ? "" : status;
        return Days(DayColumns + ", p.HrsWork AS HrsWork, p.HrsOT AS HrsOT, p.Attendance AS Attendance", "AND (@Status = '' OR p.Attendance = @Status)", null, f);
    }

    private const string DetailColumns = DayColumns + ", p.Attendance AS Attendance, p.LateIn AS LateIn, p.EarlyOut AS EarlyOut, p.HrsWork AS HrsWork, " +
        "p.HrsOT AS HrsOT, p.HrsLess AS HrsLess, p.BreakHrs AS BreakHrs, p.PermissionHrs AS PermissionHrs, e.Category AS EmployeeCategory, " +
        "e.EmployeeType AS EmployeeType, e.SwipeCard AS SwipeCardNo";

    public DataSet SelectDetailAttend(string from, string to, string empId, string name, string level, string group, string grade, string card,
        int parentId, int designation, string gender, int category, int type, long autoId)
    {
        return Days(DetailColumns, "", null, F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectDetailAttend_Old(string from, string to, string empId, string name, string level, string group, string grade, string card,
        long autoId, int designation, string gender, int parentId, int exportType)
    {
        return SelectDetailAttend(from, to, empId, name, level, group, grade, card, parentId, designation, gender, 0, 0, autoId);
    }

    // Days worked: a present day 1, a half day (the service's: one session present, the other absent) half; the half day's other half is absent.
    // (0.5E0 is a double, so that whole days still read as whole numbers.)
    private const string Worked = "SUM(CASE p.Attendance WHEN 'Present' THEN 1 WHEN 'Half Day' THEN 0.5E0 ELSE 0 END)";
    private const string Counts = Worked + " AS Present, SUM(CASE p.Attendance WHEN 'Absent' THEN 1 WHEN 'Half Day' THEN 0.5E0 ELSE 0 END) AS Absent, " +
        "SUM(p.Attendance = 'Weekly Off') AS WeeklyOff, SUM(p.Attendance = 'Holiday') AS Holiday, " +
        "SUM(p.Attendance NOT IN ('Present', 'Absent', 'Weekly Off', 'Holiday', 'Half Day')) AS `Leave`";

    private const string TotalsColumns = EmpColumns + ", " + Counts + ", SUM(p.LateInMins > 0) AS LateDays, " +
        "SUM(p.EarlyOutMins > 0) AS EarlyExitDays, " + Worked + " AS WorkedDays, " +
        "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.HoursWorkInMins, TIME_TO_SEC(p.HrsWork) / 60))), '%H:%i') AS WorkHrs, " +
        "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.OtMins, 0))), '%H:%i') AS OTHrs, COUNT(*) AS TotalDays";

    public DataSet SelectDetailAttendSummary(string from, string to, string empId, string name, string level, string group, string grade, int parentId,
        int designation, string gender, int category, int type, long autoId)
    {
        return Days(TotalsColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", F(from, to, empId, name, level, group, grade, "", designation, gender, 0, autoId, category, type));
    }

    #endregion

    #region Day summary (one date)

    /// <summary>Attendance counts of a day by department ("Table") and by shift ("Table1").</summary>
    public DataSet SelectSummaryReport(string date, string group, int parentId, int shift, int reportType, long autoId)
    {
        ViewerFilter f = F(date, date, "", "", Levels(parentId, group), group, "", "", 0, "", shift, autoId);
        string counts = Counts + ", COUNT(*) AS Total";
        DataSet ds = Days("l.LevelName AS Department, " + counts, "GROUP BY l.LevelName", "l.LevelName", f);
        DataTable shifts = Days("p.Shift_Id AS ShiftId, CONCAT(IFNULL(p.Shift_StartTime, ''), '-', IFNULL(p.Shift_EndTime, '')) AS Shift, " + counts,
            "GROUP BY p.Shift_Id, p.Shift_StartTime, p.Shift_EndTime", "p.Shift_Id", f).Tables[0].Copy();
        shifts.TableName = "Table1";
        ds.Tables.Add(shifts);
        return reportType == 0 ? GraphOfCounts(ds) : ds;
    }

    public DataSet SelectDetailsReport(string date, string group, int parentId, int shift, long autoId)
    {
        return Days(DayColumns + ", p.Attendance AS Attendance, p.HrsWork AS HrsWork", "", null, F(date, date, "", "", Levels(parentId, group), group, "", "", 0, "", shift, autoId));
    }

    #endregion

    #region Punches (raw data)

    private static DataSet Punches(string from, string to, string empId, string name, string group, int parentId, int category, int type, int designation,
        string gender, long autoId, string terminal)
    {
        ViewerFilter f = F(from, to, empId, name, Levels(parentId, group), group, "", "", designation, gender, 0, autoId, category, type);
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", c.Clk_Date AS PunchDate, c.Clk_InTime AS InTime, c.Clk_OutTime AS OutTime, " +
            "c.Clk_InPunchType AS InPunchType, c.Clk_OutPunchType AS OutPunchType, c.Clk_TerminalId AS TerminalId FROM TA_Tbl_ClockDetails c " +
            "JOIN TA_Tbl_Employee e ON e.SwipeCard = c.Clk_EmpId LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId " +
            "LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId WHERE c.IsVoid = 0 AND " + EmpWhere +
            "AND (@From = '' OR c.Clk_Date >= @From) AND (@To = '' OR c.Clk_Date <= @To) AND (@Terminal = '' OR c.Clk_TerminalId = @Terminal) " +
            "ORDER BY e.Employee_Code_Id, c.Clk_Date, c.Clk_InTime", f.Parameters("@Terminal", terminal ?? ""));
    }

    public DataSet RawData(string from, string to, string empId, string name, string group, int parentId, int category, int type, int designation,
        string gender, int processType, long autoId, string deviceId)
    {
        return Punches(from, to, empId, name, group, parentId, category, type, designation, gender, autoId, deviceId);
    }

    public DataSet RawDataDashBoard(string from, string to, string empId, string name, string group, int parentId, int category, int type, int designation,
        string gender, long autoId)
    {
        return Punches(from, to, empId, name, group, parentId, category, type, designation, gender, autoId, "");
    }

    #endregion

    #region Month grids: muster roll, monthly attendance, general monthly

    /// <summary>One row an employee with Day1..Day31 (the day's code, or in-out times when detailed) and the month's totals;
    /// "Table1" lists the days of the range.</summary>
    private static DataSet Grid(ViewerFilter f, bool details)
    {
        DataTable days = Days(EmpColumns + ", p.PDate AS PDate, p.Attendance AS Attendance, p.InTime AS InTime, p.OutTime AS OutTime, p.OtMins AS OtMins",
            "", null, f).Tables[0];
        DataTable grid = new DataTable("Table");
        foreach (string c in new[] { "EmployeeId", "EmployeeName", "Department", "Designation", "Gender" }) grid.Columns.Add(c);
        foreach (string c in new[] { "Present", "Absent", "Leave", "WeeklyOff", "Holiday", "TotalOT" }) grid.Columns.Add(c, typeof(double));
        for (int i = 1; i <= 31; i++) grid.Columns.Add("Day" + i);
        DataRow row = null;
        foreach (DataRow d in days.Rows)
        {
            if (row == null || !row["EmployeeId"].Equals(d["EmployeeId"]))
            {
                row = grid.NewRow();
                foreach (string c in new[] { "EmployeeId", "EmployeeName", "Department", "Designation", "Gender" }) row[c] = d[c];
                foreach (string c in new[] { "Present", "Absent", "Leave", "WeeklyOff", "Holiday", "TotalOT" }) row[c] = 0;
                grid.Rows.Add(row);
            }
            string attendance = Convert.ToString(d["Attendance"]);
            string total = attendance == "Present" || attendance == "Half Day" ? "Present" : attendance == "Absent" ? "Absent" : attendance == "Weekly Off" ? "WeeklyOff" : attendance == "Holiday" ? "Holiday" : "Leave";
            row[total] = (double)row[total] + (attendance == "Half Day" ? 0.5 : 1);
            if (attendance == "Half Day") row["Absent"] = (double)row["Absent"] + 0.5;
            row["TotalOT"] = (double)row["TotalOT"] + (d["OtMins"] == DBNull.Value ? 0 : Convert.ToInt32(d["OtMins"]));
            string code = attendance == "Present" ? "P" : attendance == "Absent" ? "A" : attendance == "Weekly Off" ? "WO" : attendance == "Holiday" ? "H" : attendance;
            row["Day" + Convert.ToDateTime(d["PDate"]).Day] = details && attendance == "Present" ? d["InTime"] + "-" + d["OutTime"] : code;
        }
        DataSet ds = new DataSet();
        ds.Tables.Add(grid);
        DataTable list = new DataTable("Table1");
        list.Columns.Add("Day", typeof(int));
        list.Columns.Add("Date", typeof(DateTime));
        list.Columns.Add("WeekDay");
        if (f.From != "" && f.To != "")
        {
            for (DateTime d = DateTime.Parse(f.From); d <= DateTime.Parse(f.To) && list.Rows.Count < 31; d = d.AddDays(1)) list.Rows.Add(d.Day, d, d.DayOfWeek.ToString().Substring(0, 3));
        }
        ds.Tables.Add(list);
        return ds;
    }

    public DataSet SelectInOutEmployeeSummary(string empId, string name, string level, string category, string type, string group, string grade, string card,
        int parentId, string from, string to, int designation, string gender, long autoId)
    {
        return MusterRoll(Grid(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, Id(category), Id(type)), false), from, to);
    }

    public DataSet SelectInOutEmployeeNew(string empId, string name, string level, string category, string type, string group, string grade, string card,
        int parentId, string from, string to, int designation, string gender, long autoId)
    {
        return MusterRoll(Grid(F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, Id(category), Id(type)), true), from, to);
    }

    public DataSet SelectGeneralMonthlyAttendanceReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        return Grid(F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), false);
    }

    /// <summary>Monthly attendance: the days of each employee ("Table") and each employee's totals ("Table1").
    /// The procedure name of the first commit (plain, labour, break hours) selects nothing more: break hours are always listed.</summary>
    public DataSet SelectMonthlyAttendanceReport(string procedure, string minWorkHours, string from, string to, string name, string level, string empId,
        int category, int type, string group, string grade, string card, int parentId, int designation, string gender, int shift, int loadingVersion,
        long autoId, int dashboard)
    {
        ViewerFilter f = F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type);
        DataSet ds = Days(DayColumns + ", p.Attendance AS Attendance, p.LateIn AS LateIn, p.EarlyOut AS EarlyOut, p.HrsWork AS HrsWork, p.HrsOT AS HrsOT, " +
            "p.BreakHrs AS BreakHrs, (IFNULL(p.HoursWorkInMins, 0) < @MinWork) AS BelowMinHours", "", null, f, "@MinWork", Minutes(minWorkHours));
        DataTable totals = Days(TotalsColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", f).Tables[0].Copy();
        totals.TableName = "Table1";
        ds.Tables.Add(totals);
        return ds;
    }

    public DataSet SelectMonthlyAttendanceReportDashboard(string minWorkHours, string from, string to, string name, string level, string empId, int category,
        int type, string group, string grade, string card, int parentId, int designation, string gender, int shift, int loadingVersion, long autoId)
    {
        return SelectMonthlyAttendanceReport("", minWorkHours, from, to, name, level, empId, category, type, group, grade, card, parentId, designation, gender, shift, loadingVersion, autoId, 1);
    }

    public DataSet SelectMonthlyAttendance_Torveza(string minWorkHours, string from, string to, string name, string level, string empId, int category,
        int type, string group, string grade, string card, int parentId, int designation, string gender, int shift, int loadingVersion, long autoId, int dashboard)
    {
        return SelectMonthlyAttendanceReport("", minWorkHours, from, to, name, level, empId, category, type, group, grade, card, parentId, designation, gender, shift, loadingVersion, autoId, dashboard);
    }

    #endregion

    #region Totals: total days, less hours, count factor, worked days, deviations

    /// <summary>Employees whose worked days compare with the number given ("TotalDays" is the comparison: &gt;, &lt;, =, &gt;=, &lt;=; default &gt;=).</summary>
    public DataSet SelectTotalDaysWorkedReport(string from, string to, string name, string level, string empId, int category, int type, int noOfDays,
        string group, string grade, string card, int parentId, int designation, string gender, string totalDays, long autoId)
    {
        string op = Array.IndexOf(new[] { ">", "<", "=", ">=", "<=" }, (totalDays ?? "").Trim()) >= 0 ? totalDays.Trim() : ">=";
        return Days(TotalsColumns, "GROUP BY e.Employee_Id HAVING WorkedDays " + op + " @Days", "e.Employee_Code_Id",
            F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), "@Days", noOfDays);
    }

    public DataSet SelectLessHoursWorkedReport(string empId, string from, string to, string name, int shift, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, string summaryOrDetail, long autoId)
    {
        ViewerFilter f = F(from, to, empId, name, Levels(parentId, group), group, grade, card, designation, gender, shift, autoId, category, type);
        if (summaryOrDetail == "D")
        {
            return Days(DayColumns + ", p.HrsWork AS HrsWork, p.WorkHrs AS ShiftHrs, p.HrsLess AS HrsLess, p.LessHoursInMins AS LessMins", "AND p.LessHoursInMins > 0", null, f);
        }
        return Days(EmpColumns + ", COUNT(*) AS LessDays, SUM(p.LessHoursInMins) AS LessMins, TIME_FORMAT(SEC_TO_TIME(60 * SUM(p.LessHoursInMins)), '%H:%i') AS HrsLess",
            "AND p.LessHoursInMins > 0 GROUP BY e.Employee_Id", "e.Employee_Code_Id", f);
    }

    public DataSet SelectCountfactorWorkingdays(string name, string empId, string from, string to, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        return Days(TotalsColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectWorkedDaysDetailsWithDeviations_Angler(string empId, string level, string from, string to, string name, int category, int type,
        string group, string grade, string card, long autoId, int designation, int parentId, string gender)
    {
        return Days(TotalsColumns + ", TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.LessHoursInMins, 0))), '%H:%i') AS DeviationHrs", "GROUP BY e.Employee_Id",
            "e.Employee_Code_Id", F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectMonthlyDeviationHrs(string empId, string level, string from, string to, string name, int category, int type, string group,
        string grade, string card, long autoId, int link, int parentId)
    {
        return Days(EmpColumns + ", COUNT(*) AS WorkedDays, TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(TIME_TO_SEC(p.WorkHrs) / 60, 0))), '%H:%i') AS ShiftHrs, " +
            "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.HoursWorkInMins, 0))), '%H:%i') AS WorkHrs, SUM(IFNULL(p.LessHoursInMins, 0)) AS DeviationMins, " +
            "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.LessHoursInMins, 0))), '%H:%i') AS DeviationHrs, @Link AS Link",
            "AND p.Attendance = 'Present' GROUP BY e.Employee_Id", "e.Employee_Code_Id", F(from, to, empId, name, level, group, grade, card, 0, "", 0, autoId, category, type), "@Link", link);
    }

    public DataSet SelectDailyDeviationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, long autoId, int parentId, int designation, string gender, int size)
    {
        return Days(DayColumns + ", p.WorkHrs AS ShiftHrs, p.HrsWork AS HrsWork, p.HrsLess AS DeviationHrs, p.LessHoursInMins AS DeviationMins",
            "AND p.LessHoursInMins > 0", null, F(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    /// <summary>First in punch against the shift start, in minutes (positive: after the start); only days deviating by at least the given hours.</summary>
    public DataSet GetFirstInPunchDifference(string empId, string level, string from, string to, string name, int category, int type, string group,
        string grade, long autoId, string maxDeviationHrs, string punchType, int parentId)
    {
        return Days(DayColumns + ", (TIME_TO_SEC(p.InTime) - TIME_TO_SEC(p.Shift_StartTime)) DIV 60 AS DeviationMins",
            "AND p.InTime " + NotZero + " AND ABS(TIME_TO_SEC(p.InTime) - TIME_TO_SEC(p.Shift_StartTime)) DIV 60 >= @Max", null,
            F(from, to, empId, name, level, group, grade, "", 0, "", 0, autoId, category, type), "@Max", Minutes(maxDeviationHrs));
    }

    #endregion

    #region Weekly work hours, over time

    /// <summary>"Table": the days with their week; "Table1": each employee's hours a week.</summary>
    private static DataSet Weekly(ViewerFilter f)
    {
        DataSet ds = Days(DayColumns + ", YEARWEEK(p.PDate, 3) AS WeekNo, DAYNAME(p.PDate) AS WeekDay, p.HrsWork AS HrsWork, p.Attendance AS Attendance", "", null, f);
        DataTable weeks = Days(EmpColumns + ", YEARWEEK(p.PDate, 3) AS WeekNo, MIN(p.PDate) AS WeekFrom, MAX(p.PDate) AS WeekTo, " +
            "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.HoursWorkInMins, 0))), '%H:%i') AS WorkHrs, SUM(IFNULL(p.HoursWorkInMins, 0)) AS WorkMins",
            "GROUP BY e.Employee_Id, YEARWEEK(p.PDate, 3)", "e.Employee_Code_Id, WeekNo", f).Tables[0].Copy();
        weeks.TableName = "Table1";
        ds.Tables.Add(weeks);
        return ds;
    }

    public DataSet SelectWeeklyWorkHours(string empId, string level, string from, string to, string name, int category, int type, string group, string grade,
        string card, int parentId, int shift, int designation, string gender, long autoId)
    {
        return Weekly(F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
    }

    public DataSet SelectWeeklyWorkHours_Angler(string empId, string level, string from, string to, string name, int category, int type, string group,
        string grade, string card, long autoId, int parentId, int shift)
    {
        return Weekly(F(from, to, empId, name, level, group, grade, card, 0, "", shift, autoId, category, type));
    }

    private const string OverTimeColumns = DayColumns + ", p.HrsWork AS HrsWork, p.HrsOT AS HrsOT, p.OtMins AS OtMins, p.OvertimeStatus AS OvertimeStatus";
    private const string OverTimeWhere = "AND p.OtMins > 0 AND (@Status IN ('', 'All', '0') OR IFNULL(p.OvertimeStatus, '') = @Status)";

    private static ViewerFilter WithStatus(ViewerFilter f, string status)
    {
        f.Status = status ?? "";
        return f;
    }

    public DataSet SelectOverTime(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, string sanctionType, long autoId)
    {
        return Days(OverTimeColumns, OverTimeWhere, null, WithStatus(F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), status));
    }

    public DataSet SelectOverTimeCompOff(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        return SelectOverTime(from, to, empId, shift, name, level, category, type, group, grade, status, card, parentId, designation, gender, "OTCompOff", autoId);
    }

    public DataSet SelectOverTimewithAmountDetails(string from, string to, string empId, int shift, string name, string level, int category, int type,
        string group, string grade, string status, string card, int parentId, int designation, string gender, decimal ratePerHour, long autoId)
    {
        return Days(OverTimeColumns + ", ROUND(p.OtMins * @Rate / 60, 2) AS Amount", OverTimeWhere, null,
            WithStatus(F(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), status), "@Rate", ratePerHour);
    }

    /// <summary>Every employee's over time of all processed days.</summary>
    public DataSet SelectOverTimewithAmountSummary()
    {
        return Days(EmpColumns + ", COUNT(*) AS OTDays, SUM(p.OtMins) AS OtMins, TIME_FORMAT(SEC_TO_TIME(60 * SUM(p.OtMins)), '%H:%i') AS HrsOT",
            "AND p.OtMins > 0 GROUP BY e.Employee_Id", "e.Employee_Code_Id", F("", "", "", "", "", "", "", "", 0, "", 0, 0));
    }

    #endregion

    #region Scheduled run

    /// <summary>The scheduled (e-mailed) run of a report: its filters as the schedule dialog wrote them ("@Name=value,@Name=value",
    /// dates already put in), run through the same query as the report page.</summary>
    public DataSet SelectReportData(string filters, string reportName, string reportType)
    {
        Dictionary<string, string> v = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string part in (",@" + filters).Split(new[] { ",@" }, StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            if (eq > 0) v[part.Substring(0, eq).Trim().TrimStart('@')] = part.Substring(eq + 1).Trim();
        }
        Func<string[], string> s = keys => { foreach (string k in keys) { if (v.ContainsKey(k)) return v[k]; } return ""; };
        Func<string[], int> n = keys => { int i; return int.TryParse(s(keys), out i) ? i : 0; };
        ViewerFilter f = F(s(new[] { "FromDate", "fromDat", "dtFrom", "FromDt" }), s(new[] { "ToDate", "ToDat", "dtTo", "ToDt" }),
            s(new[] { "EmployeeID", "empId", "EmpCode" }), s(new[] { "EmployeeName", "EmpName" }), s(new[] { "LevelID", "Level" }).Trim() == "0" ? "" : s(new[] { "LevelID", "Level" }),
            s(new[] { "UserGroupName" }), s(new[] { "GradeLevel" }), s(new[] { "EmpSwipeCard", "SwipeCard" }), n(new[] { "DesignationID", "Designation" }),
            s(new[] { "Gender" }), n(new[] { "shift", "ShiftId" }), n(new[] { "EmpAutoId" }));
        string min = s(new[] { "MINExceptionHOURS", "MinExceptHours" });
        switch (reportName)
        {
            case "Report_Late_Entry":
                return SelectLateInstanceReport(f.EmpId, f.Level, f.From, f.To, f.Name, f.Shift, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId, 1, min);
            case "Report_Early_Exit":
                return SelectEarlyOutReportNew(f.From, f.To, f.EmpId, f.Shift, f.Name, f.Level, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, 1, min, f.AutoId);
            case "Report_EarltEntry":
                return SelectEarlyEntryReport(f.EmpId, f.Level, f.From, f.To, f.Name, f.Shift, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, 1, min, f.AutoId);
            case "Report_Late_Exit":
                return SelectLateExit(f.From, f.To, f.EmpId, f.Shift, f.Name, f.Level, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, min, f.AutoId);
            case "Report_Absent":
                return SelectAbsent(f.From, f.To, f.EmpId, f.Shift, f.Name, f.Level, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, 0, f.AutoId, 0, n(new[] { "ContAbsentDays" }));
            case "Report_Detailed_Attendance":
                return SelectDetailAttend(f.From, f.To, f.EmpId, f.Name, f.Level, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, 0, 0, f.AutoId);
            case "DetailedAttendanceSummary":
                return SelectDetailAttendSummary(f.From, f.To, f.EmpId, f.Name, f.Level, f.Group, f.Grade, 0, f.Designation, f.Gender, 0, 0, f.AutoId);
            case "Report_Punctuality":
                return SelectPunctuality(f.From, f.To, f.EmpId, f.Shift, f.Name, f.Level, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId, 1);
            case "Report_Discrepancy":
                return SelectDiscrepancy(f.From, f.To, f.EmpId, f.Shift, f.Name, f.Level, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId, 1);
            case "Report_Overtime":
                return SelectOverTime(f.From, f.To, f.EmpId, f.Shift, f.Name, f.Level, 0, 0, f.Group, f.Grade, s(new[] { "Status" }), f.Card, 0, f.Designation, f.Gender, reportType, f.AutoId);
            case "Report_SummaryReport":
                return SelectSummaryReport(f.From, f.Group, 0, f.Shift, 1, f.AutoId);
            case "RawDataDetailed":
            case "Report_RawData":
                return Punches(f.From, f.To, f.EmpId, f.Name, f.Group, 0, 0, 0, f.Designation, f.Gender, f.AutoId, "");
            case "Report_Monthly_Attendance":
            case "MonthlyAttendance":
                return SelectMonthlyAttendanceReport("", s(new[] { "MinWorkHours" }), f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.Shift, 0, f.AutoId, 0);
            case "Report_GeneralMonthly_Attendance":
                return Grid(f, false);
            case "Report_LessHoursWorked":
                return SelectLessHoursWorkedReport(f.EmpId, f.From, f.To, f.Name, f.Shift, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, reportType == "0" ? "D" : "s", f.AutoId);
            case "Report_CountFactor_WorkingDays":
                return SelectCountfactorWorkingdays(f.Name, f.EmpId, f.From, f.To, f.Level, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId);
            case "Report_WeeklyWorkHours":
                return Weekly(f);
            case "EmployeeInOut":
            case "MustoRollReport":
                return Grid(f, reportType == "1");
            case "Report_Permission":
                return SelectPermissionReport(f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, s(new[] { "Status" }), f.Card, 0, f.Designation, f.Gender, f.AutoId);
            case "Report_Leave":
                return reportType == "0" ? SelectLeave(f.From, f.To, f.EmpId, f.Shift, f.Name, f.Level, s(new[] { "LeaveType" }), s(new[] { "Status" }), 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId)
                    : SelectLeaveSummary(f.From, f.To, f.EmpId, f.Shift, f.Name, s(new[] { "LeaveType" }), s(new[] { "Status" }), 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId, n(new[] { "YrSettingID" }));
            case "Report_ManualTimeEntry":
                return SelectManualTimeEntryReport(f.Name, f.EmpId, f.From, f.To, f.Level, 0, 0, f.Group, f.Grade, s(new[] { "Status" }), f.Card, 0, f.Designation, f.Gender, f.AutoId);
            case "Report_OnDutyEntry":
                return SelectOnDutyEntryReport(f.Name, f.EmpId, f.From, f.To, f.Level, 0, 0, f.Group, f.Grade, s(new[] { "Status" }), f.Card, 0, f.Designation, f.Gender, f.AutoId);
            case "Report_Employee_Shift_Allocation":
                return reportType == "1" ? SelectNotAllocationReport(f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId)
                    : SelectShiftAllocationReport(f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, 0, f.AutoId);
            case "ContractorAttendanceReport":
                return GetContractorAttendanceReport(f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.Shift, f.AutoId);
        }
        return Empty();
    }

    #endregion
}
