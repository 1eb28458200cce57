/*
 * Builds the attendance, punch, leave, shift, payroll and notification reports as MySQL queries
 * put together from shared column, join and filter fragments, and reshapes some results in memory
 * into month grids, a muster roll and graph strings. Most public report methods turn their
 * arguments into a ViewerFilter through Filter and then call Days (processed days), Rows (a table
 * joined to its employees) or Punches. Each of these appends the same EmpWhere clause and binds
 * the filter's named parameters, followed by any pairs of the report's own. An empty text or a
 * zero id switches its condition off inside the SQL itself, so one statement serves every
 * combination of filters. SelectReportData replays a schedule's saved filter string through these
 * same methods, and GetEmailSchedulerFilterDetails turns that string back into the dialog's
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using DataAccessLayer;

/// <summary>
/// The reports' queries: each reads the attendance that the service wrote (TA_Tbl_ProcessedData), the punches (TA_Tbl_ClockDetails)
/// or the tables that the masters and transactions fill (leave applications, permissions, shift allocations, manual time entries,
/// documents, audit trail, month closures and payroll lines, leave balances) of the employees that the filter arguments select, and
/// returns the tables that Reports/TA_UI_Report_ReportViewer.aspx and the report pages bind ("Table", and "Table1" where the report
/// reads a second one). Besides: the schedule dialogs' saved filters, the reasons for late entries, absences and early exits that
/// employees enter for their approver, the leave analysis notes and the organisation levels of the level pages.
/// </summary>
public class GetReports
{
    /// <summary>The filter arguments that the viewer passes to almost every report.</summary>
    private sealed class ViewerFilter
    {
        public string From = "", To = "", EmpId = "", Name = "", Level = "", Group = "", Grade = "", Card = "", Gender = "", Status = "";
        public int Shift, Designation, Category, Type;
        /// <summary>
        /// Above zero, rows are limited to this employee and those whose ReportingTo is him, but
        /// only for a group whose ReportsBasedOn is 'True' (see EmpWhere).
        /// </summary>
        public long AutoId;

        /// <summary>The filter's parameters, with the report's own name, value pairs after them.</summary>
        public object[] Parameters(params object[] extra)
        {
            // Spaces are removed from the code and card lists so that "E1, E2" gives the exact
            // items FIND_IN_SET compares; the name is trimmed before it goes into the LIKE
            // pattern. The whole set goes to every query, whether or not its SQL names each
            // parameter.
            List<object> args = new List<object> { "@From", From, "@To", To, "@EmpId", EmpId.Replace(" ", ""), "@Name", Name.Trim(), "@Level", Level, "@Group", Group,
                "@Grade", Grade, "@Card", Card.Replace(" ", ""), "@Gender", Gender, "@Status", Status, "@Shift", Shift, "@Des", Designation, "@Auto", AutoId,
                "@Cat", Category, "@Type", Type };
            // A report's own pairs come last, e.g. "@Min", 30 from the exception reports or
            // "@Terminal", "" from the punch list.
            args.AddRange(extra);
            return args.ToArray();
        }
    }

    /// <summary>
    /// These aliases are the column names the viewer binds. Department and Designation come from
    /// the l and d aliases, so this fragment needs EmpJoins in the same FROM clause.
    /// </summary>
    private const string EmpNames = "e.Employee_Code_Id AS EmployeeId, e.Employee_Name AS EmployeeName, l.LevelName AS Department, " +
        "d.DesignationName AS Designation, e.Gender AS Gender";

    /// <summary>
    /// The numeric key comes first here; the exception reports whose export writes a fixed number
    /// of leading columns use EmpNames instead and put EmpAutoId further on.
    /// </summary>
    private const string EmpColumns = "e.Employee_Id AS EmpAutoId, " + EmpNames;

    /// <summary>The employee's (e) department (l) and designation (d), which EmpNames reads.</summary>
    private const string EmpJoins = " LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId ";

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

    /// <summary>
    /// Shift start and end are the service's stored text, InTime and OutTime the day's processed
    /// punches; most day-level reports begin with these columns.
    /// </summary>
    private const string DayColumns = EmpColumns + ", p.PDate AS PDate, p.Shift_StartTime AS ShiftStart, p.Shift_EndTime AS ShiftEnd, p.InTime AS InTime, p.OutTime AS OutTime";

    /// <summary>The filter of a report's arguments.</summary>
    private static ViewerFilter Filter(string from, string to, string empId, string name, string level, string group, string grade, string card,
        int designation, string gender, int shift, long autoId, int category = 0, int type = 0)
    {
        // Dates are normalised by Day to yyyy-MM-dd, so an unreadable date becomes "" and lifts
        // that bound instead of failing. Nulls become "" for the reason given on ViewerFilter, and
        // category and type default to 0 (no filter) for callers that leave them out.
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
        // GROUP_CONCAT gives the group's permitted level ids as one comma list; with no rights, or
        // a group name that matches nothing, it is NULL, which Convert.ToString turns into "". The
        // result is bound as @Level, which EmpWhere reads as a FIND_IN_SET list.
        return new Rpt_Common().getNodes(parentId, Convert.ToString(DBHelper.ExecuteScalar("SELECT GROUP_CONCAT(r.LevelId) FROM TA_Tbl_LevelRights r " +
            "JOIN TA_Tbl_UserGroup g ON g.UserGroup_Id = r.UserGroup_Id WHERE g.UserGroupName = @Group", "@Group", group ?? "")));
    }

    /// <summary>A date as yyyy-MM-dd (the filter pages send that form; a date in the site's culture is accepted too).</summary>
    private static string Day(string date)
    {
        // Receives the parsed date of either attempt below.
        DateTime d;
        // Null or empty stays "", the value the SQL reads as an open bound.
        if (string.IsNullOrEmpty(date)) return "";
        // The exact ISO form is tried first so that a yyyy-MM-dd value is never reread in another
        // field order by the culture parse; other text falls back to the current culture, so
        // "05/03/..." is day 5 under a day-first culture.
        if (DateTime.TryParseExact(date.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) || DateTime.TryParse(date, out d))
        {
            // The output is the one form the SQL compares with dates.
            return d.ToString("yyyy-MM-dd");
        }
        // Unreadable text also gives "", which lifts that bound instead of raising an error.
        return "";
    }

    /// <summary>An id sent as text (a category or type; "" when none: 0).</summary>
    private static int Id(string value)
    {
        // Category and type that arrive as text pass through here.
        int id;
        // "" or any non-number gives 0, the value that switches @Cat and @Type off.
        return int.TryParse(value, out id) ? id : 0;
    }

    /// <summary>Minimum exception time given as hours ("1.5"), "HH:mm" or nothing, in minutes.</summary>
    private static int Minutes(string value)
    {
        TimeSpan t;
        decimal h;
        // No value gives 0 minutes; in the ">= @Min" filters of the exception reports that keeps
        // every exception.
        if (string.IsNullOrWhiteSpace(value)) return 0;
        // A colon means clock form: "1:30" parses as 1 hour 30 minutes and gives 90.
        if (value.Contains(":") && TimeSpan.TryParse(value.Trim(), out t)) return (int)t.TotalMinutes;
        // Otherwise decimal hours with '.' as separator whatever the server culture: "1.5" gives
        // 90 and "0.25" gives 15. The cast truncates, so "0.01" (0.6 minutes) gives 0, and text
        // that doesn't parse also gives 0.
        return decimal.TryParse(value.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out h) ? (int)(h * 60) : 0;
    }

    /// <summary>
    /// Processed days joined to their employee and the EmpJoins look-ups, filtered by DayWhere and
    /// then the report's own text. That text is appended straight after DayWhere's trailing space,
    /// so it must start with AND or GROUP BY, or be ""; a GROUP BY or HAVING works there because
    /// ORDER BY is added after it. A null order sorts by employee code and then day.
    /// </summary>
    private static DataSet Days(string columns, string where, string order, ViewerFilter f, params object[] extra)
    {
        return DBHelper.ExecuteDataSet("SELECT " + columns + " FROM TA_Tbl_ProcessedData p JOIN TA_Tbl_Employee e ON e.Employee_Id = p.Employee_Id" + EmpJoins +
            "WHERE " + DayWhere + where + " ORDER BY " + (order ?? "e.Employee_Code_Id, p.PDate"), f.Parameters(extra));
    }

    /// <summary>
    /// Requests that can't be answered (missing dates, a bad month, an unknown report) get this, so
    /// callers indexing Tables[0] still find a table, one without columns.
    /// </summary>
    private static DataSet Empty()
    {
        DataSet ds = new DataSet();
        ds.Tables.Add(new DataTable("Table"));
        return ds;
    }

    /// <summary>
    /// Used as "p.InTime NOT IN (...)" so that a day whose in time is blank or zero is not measured
    /// against the shift start.
    /// </summary>
    private const string NotZero = "NOT IN ('', '00:00', '00:00:00')";
    // The shift start as a time (the service stores it as 12-hour text with AM/PM).
    private const string ShiftStart = "STR_TO_DATE(p.Shift_StartTime, '%h:%i %p')";
    // The service flags an early entry / late exit with 1; the time is the in punch before the shift start / the out punch after its end.
    private const string EarlyEntryTime = "TIME_FORMAT(TIMEDIFF(" + ShiftStart + ", p.InTime), '%H:%i')";
    /// <summary>
    /// The same 12-hour parse for the shift end. Both uses of this fragment also require the
    /// service's p.LateExit flag to be '1'.
    /// </summary>
    private const string LateExitTime = "TIME_FORMAT(TIMEDIFF(p.OutTime, STR_TO_DATE(p.Shift_EndTime, '%h:%i %p')), '%H:%i')";

    #region Header and dates

    /// <summary>The company header of a level: the level's name (first: callers read Rows[0][0] as the heading), its id, its company.</summary>
    public DataTable getHeader(int levelId)
    {
        // The inner join means a level without a company row returns no row; city is an empty
        // column so a layout that reads it still binds.
        return DBHelper.ExecuteDataTable("SELECT l.LevelName AS name, l.LevelId, c.CompanyName AS CompanyName, '' AS city FROM TA_Tbl_OrgLevels l " +
            "JOIN TA_Tbl_Company c ON c.CompanyId = l.CompanyId WHERE l.LevelId = @Id", "@Id", levelId);
    }

    public DataSet getMinLevel()
    {
        // One row over all levels; minID is DBNull when there are none.
        return DBHelper.ExecuteDataSet("SELECT MIN(LevelId) AS minID FROM TA_Tbl_OrgLevels");
    }

    /// <summary>The two dates as the report header shows them.</summary>
    public DataTable GetDateMonth(string from, string to)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("FromDate");
        dt.Columns.Add("ToDate");
        // A row is added when at least one date reads, and an unreadable side shows as ""; with
        // neither readable, the table has its columns and no row.
        if (Day(from) != "" || Day(to) != "")
        {
            // dd-MMM-yyyy with the invariant culture gives English month abbreviations whatever
            // the server culture.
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
        // Row 0 is the from date and row 1 the to date. Day gives "" for a missing or unreadable
        // date, which DateTime.Parse doesn't accept, so both dates must be valid here.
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
        // Of the exception reports only this one fills an empty level list with the group's levels
        // (Levels); the others pass level as given, where "" means every level. Reason is the text
        // entered against the day's 'LateEntry' notification (see
        // SelectAbsentForEmailNotification), NULL when there is none. With no minimum, LateInMins
        // > 0 still leaves punctual days out.
        DataSet ds = Days(DayColumns + ", p.LateIn AS LateIn, p.LateInMins AS LateInMins, (SELECT t.Reason FROM TA_Tbl_EmailTrigger t WHERE t.Employee_Id = " +
            "p.Employee_Id AND t.ShiftDate = p.PDate AND t.ReportName = 'LateEntry') AS Reason", "AND p.LateInMins > 0 AND p.LateInMins >= @Min", null,
            Filter(from, to, empId, name, string.IsNullOrEmpty(level) ? Levels(parentId, group) : level, group, grade, card, designation, gender, shift, autoId, category, type), "@Min", Minutes(minExceptHours));
        // exportType 0 asks for the graph form, one "dd-MMM:count" pair a day (GraphByDay) in
        // place of the rows; any other value returns the rows.
        return exportType == 0 ? GraphByDay(ds) : ds;
    }

    /// <summary>
    /// The arguments come in a different order from the late-entry report (dates first); callers
    /// pass them by position, so the order has to be kept.
    /// </summary>
    public DataSet SelectEarlyOutReportNew(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, string minExceptHours, long autoId)
    {
        // The exception page's Excel export writes the first ten columns: the day's exception among them.
        DataSet ds = Days(EmpNames + ", p.PDate AS PDate, p.Shift_EndTime AS ShiftEnd, p.OutTime AS OutTime, p.EarlyOut AS EarlyOut, p.EarlyOutMins AS EarlyOutMins, " +
            "e.Employee_Id AS EmpAutoId, p.Shift_StartTime AS ShiftStart, p.InTime AS InTime", "AND p.EarlyOutMins > 0 AND p.EarlyOutMins >= @Min", null,
            Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), "@Min", Minutes(minExceptHours));
        // Same graph switch as the late entries: 0 gives the per-day counts.
        return exportType == 0 ? GraphByDay(ds) : ds;
    }

    /// <summary>
    /// Same argument order as the late-entry report apart from the trailing exportType,
    /// minExceptHours and autoId.
    /// </summary>
    public DataSet SelectEarlyEntryReport(string empId, string level, string from, string to, string name, int shift, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, string minExceptHours, long autoId)
    {
        // Early-entry minutes are worked out here from the shift start and the in punch, not read
        // from a stored column: shift "09:00 AM" and in punch 08:35 give TIMEDIFF 00:25, formatted
        // '00:25'; TIME_TO_SEC of that is 1500, /60 is 25, kept when 25 >= @Min. The service's
        // EarlyEntry flag picks the days.
        DataSet ds = Days(EmpNames + ", p.PDate AS PDate, p.Shift_StartTime AS ShiftStart, p.InTime AS InTime, " + EarlyEntryTime + " AS EarlyEntry, p.OutTime AS OutTime, " +
            "e.Employee_Id AS EmpAutoId, p.Shift_EndTime AS ShiftEnd", "AND p.EarlyEntry = '1' AND TIME_TO_SEC(" + EarlyEntryTime + ") / 60 >= @Min", null,
            Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), "@Min", Minutes(minExceptHours));
        return exportType == 0 ? GraphByDay(ds) : ds;
    }

    public DataSet SelectLateExit(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, string minExceptHours, long autoId)
    {
        // Same scheme for the out punch after the shift end: shift end "06:00 PM" and out punch
        // 18:40 give '00:40', i.e. 40 minutes against @Min.
        return Days(DayColumns + ", " + LateExitTime + " AS LateExit", "AND p.LateExit = '1' AND TIME_TO_SEC(" + LateExitTime + ") / 60 >= @Min", null,
            Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), "@Min", Minutes(minExceptHours));
    }

    public DataSet SelectExceptionReport(string empId, string level, string from, string to, string name, int shift, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, string minExceptHours, long autoId)
    {
        // A day appears once when it has any of the four exceptions; early entry and late exit
        // show their time, or '' when the service's flag isn't set.
        return Days(DayColumns + ", p.LateIn AS LateIn, p.EarlyOut AS EarlyOut, IF(p.EarlyEntry = '1', " + EarlyEntryTime + ", '') AS EarlyEntry, " +
            "IF(p.LateExit = '1', " + LateExitTime + ", '') AS LateExit",
            "AND (p.LateInMins > 0 OR p.EarlyOutMins > 0 OR p.EarlyEntry = '1' OR p.LateExit = '1')", null,
            Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
    }

    #endregion

    #region Daily attendance: absent, discrepancy, punctuality, in-out, time sheet, detailed

    public DataSet SelectAbsent(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int absentType, long autoId, int exportType, int continuousDays)
    {
        // Keeps the absent days of employees with at least one run of @Cont absences: for some
        // processed day a in the range, the absent rows from a through a + @Cont - 1 (cut at @To)
        // number @Cont or more. With @Cont 3, absences on days 4, 5 and 6 give day 4 a count of 3,
        // and every absent day of that employee in the range is then listed, not only that run.
        // Counting rows means a date without a processed row breaks a run; @Cont 0 or 1 lets any
        // absence qualify.
        DataSet ds = Days(DayColumns + ", p.Attendance AS Attendance", "AND p.Attendance = 'Absent' AND EXISTS (SELECT 1 FROM TA_Tbl_ProcessedData a " +
            "WHERE a.Employee_Id = p.Employee_Id AND a.PDate BETWEEN @From AND @To AND (SELECT COUNT(*) FROM TA_Tbl_ProcessedData b WHERE b.Employee_Id = " +
            "a.Employee_Id AND b.Attendance = 'Absent' AND b.PDate BETWEEN a.PDate AND LEAST(@To, a.PDate + INTERVAL @Cont - 1 DAY)) >= @Cont)", null,
            Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), "@Cont", continuousDays);
        // Here the graph form is exportType 2, with a trailing comma, not 0 as in the exception
        // reports.
        return exportType == 2 ? GraphByDay(ds, true) : ds;
    }

    /// <summary>Days with a punch on one side only (in without out or out without in), in the attendance or in the day's punches.</summary>
    public DataSet SelectDiscrepancy(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId, int exportType)
    {
        // A day qualifies either way: the processed row has exactly one of Inpunch and Outpunch
        // (the two IS NULL results differ only then), or a non-void raw punch of that card and
        // date lacks its in or its out time. Raw punches are matched by card, e.SwipeCard against
        // Clk_EmpId, as in the punch reports.
        DataSet ds = Days(DayColumns + ", p.Attendance AS Attendance", "AND ((p.Inpunch IS NULL) <> (p.Outpunch IS NULL) OR EXISTS (SELECT 1 FROM TA_Tbl_ClockDetails c " +
            "WHERE c.Clk_EmpId = e.SwipeCard AND c.Clk_Date = p.PDate AND c.IsVoid = 0 AND (IFNULL(c.Clk_InTime, '') = '' OR IFNULL(c.Clk_OutTime, '') = '')))", null,
            Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
        // exportType 0 gives the per-day counts of such days.
        return exportType == 0 ? GraphByDay(ds) : ds;
    }

    /// <summary>
    /// A MySQL comparison yields 1 or 0, so SUM(condition) counts days. Punctual means present with
    /// no late-in and no early-out minutes (NULL counts as 0). GREATEST(..., 1) keeps the division
    /// defined when nobody was present: 20 present of which 17 punctual give 85.00, and 0 present
    /// give 0.00.
    /// </summary>
    private const string PunctualityColumns = EmpColumns + ", SUM(p.Attendance = 'Present') AS PresentDays, SUM(p.LateInMins > 0) AS LateDays, " +
        "SUM(p.EarlyOutMins > 0) AS EarlyExitDays, SUM(p.Attendance = 'Present' AND IFNULL(p.LateInMins, 0) = 0 AND IFNULL(p.EarlyOutMins, 0) = 0) AS PunctualDays, " +
        "ROUND(100 * SUM(p.Attendance = 'Present' AND IFNULL(p.LateInMins, 0) = 0 AND IFNULL(p.EarlyOutMins, 0) = 0) / GREATEST(SUM(p.Attendance = 'Present'), 1), 2) AS Punctuality";

    public DataSet SelectPunctuality(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId, int exportType)
    {
        // The extra text is only the GROUP BY, one row an employee, and the order is by code alone
        // because a single PDate no longer exists per row.
        DataSet ds = Days(PunctualityColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
        // Graph form: employee name against punctuality; Graph adds values under the same label,
        // so two employees with the same name share one pair.
        return exportType == 0 ? Graph(ds, "EmployeeName", "Punctuality", false) : ds;
    }

    public DataSet Select_Graph_Late_PunctualityReport(string empId, string level, string from, string to, string name, int shift, int category, int type,
        string group, string grade, string card, long autoId)
    {
        // Same figures with the designation and gender filters off (0 and "").
        return Days(PunctualityColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", Filter(from, to, empId, name, level, group, grade, card, 0, "", shift, autoId, category, type));
    }

    public DataSet EmployeeInOutDetails(string empId, string from, string to, string name, int shift, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, long autoId)
    {
        // The level list always comes from Levels(parentId, group); this report takes no level
        // argument.
        return Days(DayColumns + ", p.HrsWork AS HrsWork, p.Attendance AS Attendance", "", null,
            Filter(from, to, empId, name, Levels(parentId, group), group, grade, card, designation, gender, shift, autoId, category, type));
    }

    public DataSet TimeSheetReport(string from, string to, string name, string level, string empId, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, long autoId, int exportType, string status)
    {
        // Shift is passed as 0, so this report covers every shift.
        ViewerFilter f = Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type);
        // null and "All" both mean every attendance; any other text must equal p.Attendance
        // exactly, e.g. "Absent".
        f.Status = status == null || status == "All" ? "" : status;
        return Days(DayColumns + ", p.HrsWork AS HrsWork, p.HrsOT AS HrsOT, p.Attendance AS Attendance", "AND (@Status = '' OR p.Attendance = @Status)", null, f);
    }

    /// <summary>
    /// Adds hours worked, overtime, short hours, breaks and permission hours, and the employee's
    /// category, type and card, to the day columns.
    /// </summary>
    private const string DetailColumns = DayColumns + ", p.Attendance AS Attendance, p.LateIn AS LateIn, p.EarlyOut AS EarlyOut, p.HrsWork AS HrsWork, " +
        "p.HrsOT AS HrsOT, p.HrsLess AS HrsLess, p.BreakHrs AS BreakHrs, p.PermissionHrs AS PermissionHrs, e.Category AS EmployeeCategory, " +
        "e.EmployeeType AS EmployeeType, e.SwipeCard AS SwipeCardNo";

    public DataSet SelectDetailAttend(string from, string to, string empId, string name, string level, string group, string grade, string card,
        int parentId, int designation, string gender, int category, int type, long autoId)
    {
        // Shift 0: the detailed report covers all shifts.
        return Days(DetailColumns, "", null, Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectDetailAttend_Old(string from, string to, string empId, string name, string level, string group, string grade, string card,
        long autoId, int designation, string gender, int parentId, int exportType)
    {
        // Forwards with category and type 0, which switches both filters off.
        return SelectDetailAttend(from, to, empId, name, level, group, grade, card, parentId, designation, gender, 0, 0, autoId);
    }

    // Days worked: a present day 1, a half day (the service's: one session present, the other absent) half; the half day's other half is absent.
    // (0.5E0 is a double, so that whole days still read as whole numbers.)
    private const string Worked = "SUM(CASE p.Attendance WHEN 'Present' THEN 1 WHEN 'Half Day' THEN 0.5E0 ELSE 0 END)";
    /// <summary>
    /// A half day counts 0.5 in Present and 0.5 in Absent, so the five counts add up to the number
    /// of rows: 20 present, 2 half days, 3 absent and 4 weekly offs give Present 21, Absent 4,
    /// WeeklyOff 4, 29 in all. Any other attendance text counts as Leave, and `Leave` is quoted
    /// because LEAVE is a reserved word in MySQL.
    /// </summary>
    private const string Counts = Worked + " AS Present, SUM(CASE p.Attendance WHEN 'Absent' THEN 1 WHEN 'Half Day' THEN 0.5E0 ELSE 0 END) AS Absent, " +
        "SUM(p.Attendance = 'Weekly Off') AS WeeklyOff, SUM(p.Attendance = 'Holiday') AS Holiday, " +
        "SUM(p.Attendance NOT IN ('Present', 'Absent', 'Weekly Off', 'Holiday', 'Half Day')) AS `Leave`";

    /// <summary>
    /// Worked minutes take HoursWorkInMins and fall back to the HrsWork time in minutes; the sum
    /// goes back to HH:mm through SEC_TO_TIME, which takes seconds, hence 60 *. Example: 2430
    /// minutes give 145800 seconds and '40:30'. WorkedDays repeats the Present figure under the
    /// name the HAVING of the total-days report reads.
    /// </summary>
    private const string TotalsColumns = EmpColumns + ", " + Counts + ", SUM(p.LateInMins > 0) AS LateDays, " +
        "SUM(p.EarlyOutMins > 0) AS EarlyExitDays, " + Worked + " AS WorkedDays, " +
        "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.HoursWorkInMins, TIME_TO_SEC(p.HrsWork) / 60))), '%H:%i') AS WorkHrs, " +
        "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.OtMins, 0))), '%H:%i') AS OTHrs, COUNT(*) AS TotalDays";

    public DataSet SelectDetailAttendSummary(string from, string to, string empId, string name, string level, string group, string grade, int parentId,
        int designation, string gender, int category, int type, long autoId)
    {
        // Card is "" here: the summary has no card filter.
        return Days(TotalsColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", Filter(from, to, empId, name, level, group, grade, "", designation, gender, 0, autoId, category, type));
    }

    #endregion

    #region Day summary (one date)

    /// <summary>Attendance counts of a day by department ("Table") and by shift ("Table1").</summary>
    public DataSet SelectSummaryReport(string date, string group, int parentId, int shift, int reportType, long autoId)
    {
        // The same date is both bounds, so each query covers one day; the level list comes from
        // the group's rights.
        ViewerFilter f = Filter(date, date, "", "", Levels(parentId, group), group, "", "", 0, "", shift, autoId);
        // Total counts the rows, i.e. the employees with a processed row that day.
        string counts = Counts + ", COUNT(*) AS Total";
        // l.LevelName is the grouping key, so two levels with the same name fall into one row.
        DataSet ds = Days("l.LevelName AS Department, " + counts, "GROUP BY l.LevelName", "l.LevelName", f);
        // Shift times are part of the key next to the id, so one shift id whose stored times
        // differ between days can give two rows. Copy() makes a table that belongs to no DataSet,
        // which a DataTable must be before it can be added to another.
        DataTable shifts = Days("p.Shift_Id AS ShiftId, CONCAT(IFNULL(p.Shift_StartTime, ''), '-', IFNULL(p.Shift_EndTime, '')) AS Shift, " + counts,
            "GROUP BY p.Shift_Id, p.Shift_StartTime, p.Shift_EndTime", "p.Shift_Id", f).Tables[0].Copy();
        shifts.TableName = "Table1";
        ds.Tables.Add(shifts);
        // reportType 0 gives the graph of the department counts only, each attendance kind summed
        // over all departments.
        return reportType == 0 ? GraphOfCounts(ds) : ds;
    }

    public DataSet SelectDetailsReport(string date, string group, int parentId, int shift, long autoId)
    {
        // The same one-day, rights-based selection as the summary, a row an employee.
        return Days(DayColumns + ", p.Attendance AS Attendance, p.HrsWork AS HrsWork", "", null, Filter(date, date, "", "", Levels(parentId, group), group, "", "", 0, "", shift, autoId));
    }

    #endregion

    #region Punches (raw data)

    private static DataSet Punches(string from, string to, string empId, string name, string group, int parentId, int category, int type, int designation,
        string gender, long autoId, string terminal)
    {
        // Grade and card filters are off, and shift is 0 since raw punches carry no processed
        // shift.
        ViewerFilter f = Filter(from, to, empId, name, Levels(parentId, group), group, "", "", designation, gender, 0, autoId, category, type);
        // Raw punches join employees by card (Clk_EmpId = SwipeCard), so a punch whose card no
        // live employee has is left out; voided punches are skipped. @Terminal "" means every
        // terminal and is bound after the filter's parameters.
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", c.Clk_Date AS PunchDate, c.Clk_InTime AS InTime, c.Clk_OutTime AS OutTime, " +
            "c.Clk_InPunchType AS InPunchType, c.Clk_OutPunchType AS OutPunchType, c.Clk_TerminalId AS TerminalId FROM TA_Tbl_ClockDetails c " +
            "JOIN TA_Tbl_Employee e ON e.SwipeCard = c.Clk_EmpId" + EmpJoins + "WHERE c.IsVoid = 0 AND " + EmpWhere +
            "AND (@From = '' OR c.Clk_Date >= @From) AND (@To = '' OR c.Clk_Date <= @To) AND (@Terminal = '' OR c.Clk_TerminalId = @Terminal) " +
            "ORDER BY e.Employee_Code_Id, c.Clk_Date, c.Clk_InTime", f.Parameters("@Terminal", terminal ?? ""));
    }

    public DataSet RawData(string from, string to, string empId, string name, string group, int parentId, int category, int type, int designation,
        string gender, int processType, long autoId, string deviceId)
    {
        // The device id becomes the terminal filter.
        return Punches(from, to, empId, name, group, parentId, category, type, designation, gender, autoId, deviceId);
    }

    public DataSet RawDataDashBoard(string from, string to, string empId, string name, string group, int parentId, int category, int type, int designation,
        string gender, long autoId)
    {
        // The dashboard form has no terminal filter.
        return Punches(from, to, empId, name, group, parentId, category, type, designation, gender, autoId, "");
    }

    #endregion

    #region Month grids: muster roll, monthly attendance, general monthly

    /// <summary>One row an employee with Day1..Day31 (the day's code, or in-out times when detailed) and the month's totals;
    /// "Table1" lists the days of the range.</summary>
    private static DataSet Grid(ViewerFilter f, bool details)
    {
        // One query in employee-code and date order; the loop depends on that order to start a new
        // grid row each time the code changes.
        DataTable days = Days(EmpColumns + ", p.PDate AS PDate, p.Attendance AS Attendance, p.InTime AS InTime, p.OutTime AS OutTime, p.OtMins AS OtMins",
            "", null, f).Tables[0];
        DataTable grid = new DataTable("Table");
        // Text columns first, then the totals as double (half days make them fractional), then
        // Day1..Day31 keyed by day of month.
        foreach (string c in new[] { "EmployeeId", "EmployeeName", "Department", "Designation", "Gender" }) grid.Columns.Add(c);
        foreach (string c in new[] { "Present", "Absent", "Leave", "WeeklyOff", "Holiday", "TotalOT" }) grid.Columns.Add(c, typeof(double));
        for (int i = 1; i <= 31; i++) grid.Columns.Add("Day" + i);
        DataRow row = null;
        foreach (DataRow d in days.Rows)
        {
            // A new row when the code differs from the previous day's; Equals compares the boxed
            // values of the same column.
            if (row == null || !row["EmployeeId"].Equals(d["EmployeeId"]))
            {
                row = grid.NewRow();
                foreach (string c in new[] { "EmployeeId", "EmployeeName", "Department", "Designation", "Gender" }) row[c] = d[c];
                foreach (string c in new[] { "Present", "Absent", "Leave", "WeeklyOff", "Holiday", "TotalOT" }) row[c] = 0;
                grid.Rows.Add(row);
            }
            string attendance = Convert.ToString(d["Attendance"]);
            // Present and half day both count towards Present; anything that isn't present,
            // absent, weekly off or holiday counts as Leave.
            string total = attendance == "Present" || attendance == "Half Day" ? "Present" : attendance == "Absent" ? "Absent" : attendance == "Weekly Off" ? "WeeklyOff" : attendance == "Holiday" ? "Holiday" : "Leave";
            // A half day adds 0.5 here and another 0.5 to Absent on the next line: 20 present days
            // and one half day give Present 20.5 and Absent 0.5.
            row[total] = (double)row[total] + (attendance == "Half Day" ? 0.5 : 1);
            if (attendance == "Half Day") row["Absent"] = (double)row["Absent"] + 0.5;
            // TotalOT is the sum of OtMins, i.e. minutes, not hours; a NULL adds 0.
            row["TotalOT"] = (double)row["TotalOT"] + (d["OtMins"] == DBNull.Value ? 0 : Convert.ToInt32(d["OtMins"]));
            // Leave and half-day cells keep the service's full attendance text, which MusterRoll
            // later compares with "Half Day".
            string code = attendance == "Present" ? "P" : attendance == "Absent" ? "A" : attendance == "Weekly Off" ? "WO" : attendance == "Holiday" ? "H" : attendance;
            // The column is the day of month of PDate: a row of day 15 goes to Day15. In detailed
            // mode a present day shows "in-out" in place of P.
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
            // At most 31 days from the start: day number, date and the first three letters of the
            // DayOfWeek name, e.g. "Mon". Without both dates Table1 has no rows.
            for (DateTime d = DateTime.Parse(f.From); d <= DateTime.Parse(f.To) && list.Rows.Count < 31; d = d.AddDays(1)) list.Rows.Add(d.Day, d, d.DayOfWeek.ToString().Substring(0, 3));
        }
        ds.Tables.Add(list);
        return ds;
    }

    public DataSet SelectInOutEmployeeSummary(string empId, string name, string level, string category, string type, string group, string grade, string card,
        int parentId, string from, string to, int designation, string gender, long autoId)
    {
        // Category and type arrive as text and go through Id (non-numeric gives 0, all);
        // MusterRoll then reshapes the grid into the muster roll's layout.
        return MusterRoll(Grid(Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, Id(category), Id(type)), false), from, to);
    }

    public DataSet SelectInOutEmployeeNew(string empId, string name, string level, string category, string type, string group, string grade, string card,
        int parentId, string from, string to, int designation, string gender, long autoId)
    {
        // Same, with in-out times in the present days' cells.
        return MusterRoll(Grid(Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, Id(category), Id(type)), true), from, to);
    }

    public DataSet SelectGeneralMonthlyAttendanceReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        // The general monthly report returns the grid as it is, with the shift filter applied.
        return Grid(Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), false);
    }

    /// <summary>Monthly attendance: the days of each employee ("Table") and each employee's totals ("Table1").
    /// The procedure name that the callers pass (plain, labour, break hours) selects nothing more: break hours are always listed.</summary>
    public DataSet SelectMonthlyAttendanceReport(string procedure, string minWorkHours, string from, string to, string name, string level, string empId,
        int category, int type, string group, string grade, string card, int parentId, int designation, string gender, int shift, int loadingVersion,
        long autoId, int dashboard)
    {
        ViewerFilter f = Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type);
        // BelowMinHours is 1 on days whose worked minutes are under the minimum (Minutes of the
        // text: "8" gives 480) and 0 otherwise; with no minimum it is 0, since no count of minutes
        // is below 0. A NULL HoursWorkInMins counts as 0.
        DataSet ds = Days(DayColumns + ", p.Attendance AS Attendance, p.LateIn AS LateIn, p.EarlyOut AS EarlyOut, p.HrsWork AS HrsWork, p.HrsOT AS HrsOT, " +
            "p.BreakHrs AS BreakHrs, (IFNULL(p.HoursWorkInMins, 0) < @MinWork) AS BelowMinHours", "", null, f, "@MinWork", Minutes(minWorkHours));
        // The totals use the same filter object, so Table1 holds exactly the employees of Table.
        DataTable totals = Days(TotalsColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", f).Tables[0].Copy();
        totals.TableName = "Table1";
        ds.Tables.Add(totals);
        return ds;
    }

    public DataSet SelectMonthlyAttendanceReportDashboard(string minWorkHours, string from, string to, string name, string level, string empId, int category,
        int type, string group, string grade, string card, int parentId, int designation, string gender, int shift, int loadingVersion, long autoId)
    {
        // Dashboard form: no procedure name and dashboard 1.
        return SelectMonthlyAttendanceReport("", minWorkHours, from, to, name, level, empId, category, type, group, grade, card, parentId, designation, gender, shift, loadingVersion, autoId, 1);
    }

    public DataSet SelectMonthlyAttendance_Torveza(string minWorkHours, string from, string to, string name, string level, string empId, int category,
        int type, string group, string grade, string card, int parentId, int designation, string gender, int shift, int loadingVersion, long autoId, int dashboard)
    {
        // Forwards with an empty procedure name and the caller's dashboard flag.
        return SelectMonthlyAttendanceReport("", minWorkHours, from, to, name, level, empId, category, type, group, grade, card, parentId, designation, gender, shift, loadingVersion, autoId, dashboard);
    }

    #endregion

    #region Totals: total days, less hours, count factor, worked days, deviations

    /// <summary>Employees whose worked days compare with the number given ("TotalDays" is the comparison: &gt;, &lt;, =, &gt;=, &lt;=; default &gt;=).</summary>
    public DataSet SelectTotalDaysWorkedReport(string from, string to, string name, string level, string empId, int category, int type, int noOfDays,
        string group, string grade, string card, int parentId, int designation, string gender, string totalDays, long autoId)
    {
        // The operator goes into the SQL text, so only the five listed ones are accepted; anything
        // else, null included, becomes ">=". Example: " < " is trimmed to "<" and gives HAVING
        // WorkedDays < @Days.
        string op = Array.IndexOf(new[] { ">", "<", "=", ">=", "<=" }, (totalDays ?? "").Trim()) >= 0 ? totalDays.Trim() : ">=";
        // HAVING filters the per-employee totals; WorkedDays counts a half day as 0.5, so with
        // @Days 20 an employee at 19.5 fails ">=".
        return Days(TotalsColumns, "GROUP BY e.Employee_Id HAVING WorkedDays " + op + " @Days", "e.Employee_Code_Id",
            Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), "@Days", noOfDays);
    }

    public DataSet SelectLessHoursWorkedReport(string empId, string from, string to, string name, int shift, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, string summaryOrDetail, long autoId)
    {
        // The level list comes from the group's rights (Levels).
        ViewerFilter f = Filter(from, to, empId, name, Levels(parentId, group), group, grade, card, designation, gender, shift, autoId, category, type);
        // "D" gives a row for each short day; any other value (the schedule run sends "s") a row
        // for each employee.
        if (summaryOrDetail == "D")
        {
            // ShiftHrs is the day's scheduled time (p.WorkHrs) and HrsLess the shortfall; only
            // days the service recorded as short are listed.
            return Days(DayColumns + ", p.HrsWork AS HrsWork, p.WorkHrs AS ShiftHrs, p.HrsLess AS HrsLess, p.LessHoursInMins AS LessMins", "AND p.LessHoursInMins > 0", null, f);
        }
        // Summary: short days counted and their minutes summed, e.g. days 30, 45 and 15 minutes
        // short give LessDays 3, LessMins 90, HrsLess '01:30'.
        return Days(EmpColumns + ", COUNT(*) AS LessDays, SUM(p.LessHoursInMins) AS LessMins, TIME_FORMAT(SEC_TO_TIME(60 * SUM(p.LessHoursInMins)), '%H:%i') AS HrsLess",
            "AND p.LessHoursInMins > 0 GROUP BY e.Employee_Id", "e.Employee_Code_Id", f);
    }

    public DataSet SelectCountfactorWorkingdays(string name, string empId, string from, string to, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        // The same totals as the detailed summary, with the card filter as well.
        return Days(TotalsColumns, "GROUP BY e.Employee_Id", "e.Employee_Code_Id", Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectWorkedDaysDetailsWithDeviations_Angler(string empId, string level, string from, string to, string name, int category, int type,
        string group, string grade, string card, long autoId, int designation, int parentId, string gender)
    {
        // DeviationHrs adds the summed short minutes as HH:mm.
        return Days(TotalsColumns + ", TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.LessHoursInMins, 0))), '%H:%i') AS DeviationHrs", "GROUP BY e.Employee_Id",
            "e.Employee_Code_Id", Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectMonthlyDeviationHrs(string empId, string level, string from, string to, string name, int category, int type, string group,
        string grade, string card, long autoId, int link, int parentId)
    {
        // Only present days count. ShiftHrs sums each day's scheduled time (TIME_TO_SEC/60 gives
        // minutes) and WorkHrs the worked minutes, both back to HH:mm; @Link is returned unchanged
        // on every row. Designation, gender and shift filters are off.
        return Days(EmpColumns + ", COUNT(*) AS WorkedDays, TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(TIME_TO_SEC(p.WorkHrs) / 60, 0))), '%H:%i') AS ShiftHrs, " +
            "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.HoursWorkInMins, 0))), '%H:%i') AS WorkHrs, SUM(IFNULL(p.LessHoursInMins, 0)) AS DeviationMins, " +
            "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.LessHoursInMins, 0))), '%H:%i') AS DeviationHrs, @Link AS Link",
            "AND p.Attendance = 'Present' GROUP BY e.Employee_Id", "e.Employee_Code_Id", Filter(from, to, empId, name, level, group, grade, card, 0, "", 0, autoId, category, type), "@Link", link);
    }

    public DataSet SelectDailyDeviationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, long autoId, int parentId, int designation, string gender, int size)
    {
        // A row for each short day, with the shortfall as HrsLess text and in minutes.
        return Days(DayColumns + ", p.WorkHrs AS ShiftHrs, p.HrsWork AS HrsWork, p.HrsLess AS DeviationHrs, p.LessHoursInMins AS DeviationMins",
            "AND p.LessHoursInMins > 0", null, Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    /// <summary>First in punch against the shift start, in minutes (positive: after the start); only days deviating by at least the given hours.</summary>
    public DataSet GetFirstInPunchDifference(string empId, string level, string from, string to, string name, int category, int type, string group,
        string grade, long autoId, string maxDeviationHrs, string punchType, int parentId)
    {
        // Deviation is the in punch's seconds less the shift start's, DIV 60 to whole minutes:
        // shift "09:00 AM" and in 09:17:40 give 1060 seconds and 17, in 08:50 gives -10. The
        // filter takes the absolute value, so early and late punches both count when at least @Max
        // minutes (Minutes of the hours text). Card, designation and gender filters are off.
        return Days(DayColumns + ", (TIME_TO_SEC(p.InTime) - TIME_TO_SEC(" + ShiftStart + ")) DIV 60 AS DeviationMins",
            "AND p.InTime " + NotZero + " AND ABS(TIME_TO_SEC(p.InTime) - TIME_TO_SEC(" + ShiftStart + ")) DIV 60 >= @Max", null,
            Filter(from, to, empId, name, level, group, grade, "", 0, "", 0, autoId, category, type), "@Max", Minutes(maxDeviationHrs));
    }

    #endregion

    #region Weekly work hours, over time

    /// <summary>"Table": the days with their week; "Table1": each employee's hours a week.</summary>
    private static DataSet Weekly(ViewerFilter f)
    {
        // YEARWEEK mode 3 numbers ISO weeks (Monday first, week 1 the first with four days of the
        // year) as yyyyww, so weeks sort correctly across a year end.
        DataSet ds = Days(DayColumns + ", YEARWEEK(p.PDate, 3) AS WeekNo, DAYNAME(p.PDate) AS WeekDay, p.HrsWork AS HrsWork, p.Attendance AS Attendance", "", null, f);
        // WeekFrom and WeekTo are the first and last processed days of that week inside the range,
        // not the calendar week's bounds: a range starting on a Wednesday gives that Wednesday.
        // WorkMins sums the minutes and WorkHrs shows the same sum as HH:mm.
        DataTable weeks = Days(EmpColumns + ", YEARWEEK(p.PDate, 3) AS WeekNo, MIN(p.PDate) AS WeekFrom, MAX(p.PDate) AS WeekTo, " +
            "TIME_FORMAT(SEC_TO_TIME(60 * SUM(IFNULL(p.HoursWorkInMins, 0))), '%H:%i') AS WorkHrs, SUM(IFNULL(p.HoursWorkInMins, 0)) AS WorkMins",
            "GROUP BY e.Employee_Id, YEARWEEK(p.PDate, 3)", "e.Employee_Code_Id, WeekNo", f).Tables[0].Copy();
        // Renamed so the viewer finds the weekly totals as the second table.
        weeks.TableName = "Table1";
        ds.Tables.Add(weeks);
        return ds;
    }

    public DataSet SelectWeeklyWorkHours(string empId, string level, string from, string to, string name, int category, int type, string group, string grade,
        string card, int parentId, int shift, int designation, string gender, long autoId)
    {
        // All filters, shift included, go to the shared weekly query.
        return Weekly(Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
    }

    public DataSet SelectWeeklyWorkHours_Angler(string empId, string level, string from, string to, string name, int category, int type, string group,
        string grade, string card, long autoId, int parentId, int shift)
    {
        // Designation and gender filters are off in this form.
        return Weekly(Filter(from, to, empId, name, level, group, grade, card, 0, "", shift, autoId, category, type));
    }

    /// <summary>
    /// Day columns plus the overtime figures and the sanction state of each day.
    /// </summary>
    private const string OverTimeColumns = DayColumns + ", p.HrsWork AS HrsWork, p.HrsOT AS HrsOT, p.OtMins AS OtMins, p.OvertimeStatus AS OvertimeStatus";
    /// <summary>
    /// Only days with overtime minutes; status '', 'All' or '0' means any, otherwise OvertimeStatus
    /// must equal it, a NULL status comparing as ''.
    /// </summary>
    private const string OverTimeWhere = "AND p.OtMins > 0 AND (@Status IN ('', 'All', '0') OR IFNULL(p.OvertimeStatus, '') = @Status)";

    private static ViewerFilter WithStatus(ViewerFilter f, string status)
    {
        // Returns the same object, so the call can wrap a Filter call inline; null becomes "".
        f.Status = status ?? "";
        return f;
    }

    public DataSet SelectOverTime(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, string sanctionType, long autoId)
    {
        // The status reaches @Status through WithStatus, which OverTimeWhere reads.
        return Days(OverTimeColumns, OverTimeWhere, null, WithStatus(Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), status));
    }

    public DataSet SelectOverTimeCompOff(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        // Forwards with sanctionType "OTCompOff".
        return SelectOverTime(from, to, empId, shift, name, level, category, type, group, grade, status, card, parentId, designation, gender, "OTCompOff", autoId);
    }

    public DataSet SelectOverTimewithAmountDetails(string from, string to, string empId, int shift, string name, string level, int category, int type,
        string group, string grade, string status, string card, int parentId, int designation, string gender, decimal ratePerHour, long autoId)
    {
        // Amount is overtime minutes × rate ÷ 60, rounded to 2 places: 90 minutes at 12.50 an hour
        // give 18.75.
        return Days(OverTimeColumns + ", ROUND(p.OtMins * @Rate / 60, 2) AS Amount", OverTimeWhere, null,
            WithStatus(Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type), status), "@Rate", ratePerHour);
    }

    /// <summary>Every employee's over time of all processed days.</summary>
    public DataSet SelectOverTimewithAmountSummary()
    {
        // An all-empty filter (no dates, every id 0) lifts every employee and date condition, so
        // only deleted employees and days without overtime are left out.
        return Days(EmpColumns + ", COUNT(*) AS OTDays, SUM(p.OtMins) AS OtMins, TIME_FORMAT(SEC_TO_TIME(60 * SUM(p.OtMins)), '%H:%i') AS HrsOT",
            "AND p.OtMins > 0 GROUP BY e.Employee_Id", "e.Employee_Code_Id", Filter("", "", "", "", "", "", "", "", 0, "", 0, 0));
    }

    #endregion

    #region Scheduled run

    /// <summary>The scheduled (e-mailed) run of a report: its filters as the schedule dialog wrote them ("@Name=value,@Name=value",
    /// dates already put in), run through the same query as the report page.</summary>
    public DataSet SelectReportData(string filters, string reportName, string reportType)
    {
        // The saved string is split on ",@" so that commas inside a value survive:
        // "@Gender=M,@EmpId=E1,E2" gives Gender "M" and EmpId "E1,E2". s returns the value of the
        // first of several spellings the dialogs use, "" when none is there.
        Func<string[], string> s = ScheduleFilters(filters, ",@");
        // Numeric filters read as int, 0 when missing or not a number, the value that switches
        // them off.
        Func<string[], int> n = keys => { int i; return int.TryParse(s(keys), out i) ? i : 0; };
        // A LevelID of "0" means no level filter and becomes ""; category and type are not read
        // from the schedule and keep Filter's default 0.
        ViewerFilter f = Filter(s(new[] { "FromDate", "fromDat", "dtFrom", "FromDt" }), s(new[] { "ToDate", "ToDat", "dtTo", "ToDt" }),
            s(new[] { "EmployeeID", "empId", "EmpCode" }), s(new[] { "EmployeeName", "EmpName" }), s(new[] { "LevelID", "Level" }).Trim() == "0" ? "" : s(new[] { "LevelID", "Level" }),
            s(new[] { "UserGroupName" }), s(new[] { "GradeLevel" }), s(new[] { "EmpSwipeCard", "SwipeCard" }), n(new[] { "DesignationID", "Designation" }),
            s(new[] { "Gender" }), n(new[] { "shift", "ShiftId" }), n(new[] { "EmpAutoId" }));
        // The minimum exception time stays text and is read by Minutes inside each exception
        // report.
        string min = s(new[] { "MINExceptionHOURS", "MinExceptHours" });
        // Each name runs the method the report page calls, with the graph flags set to the row
        // form (1 for most exception reports; 0 for the absent report, whose graph is 2).
        // Category, type and parentId go in as 0.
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
            case "Exception":
                return SelectExceptionReport(f.EmpId, f.Level, f.From, f.To, f.Name, f.Shift, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, min, f.AutoId);
            case "Report_Absent":
                // ContAbsentDays sets the run length; a missing one gives 0, which lists every
                // absence.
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
                // The schedule's report type goes in as the sanction type.
                return SelectOverTime(f.From, f.To, f.EmpId, f.Shift, f.Name, f.Level, 0, 0, f.Group, f.Grade, s(new[] { "Status" }), f.Card, 0, f.Designation, f.Gender, reportType, f.AutoId);
            case "Report_SummaryReport":
                // The summary covers the from date only, and reportType 1 keeps the tables rather
                // than the graph.
                return SelectSummaryReport(f.From, f.Group, 0, f.Shift, 1, f.AutoId);
            case "RawDataDetailed":
            case "Report_RawData":
                // Raw punches here have no terminal filter, as on the dashboard.
                return Punches(f.From, f.To, f.EmpId, f.Name, f.Group, 0, 0, 0, f.Designation, f.Gender, f.AutoId, "");
            case "Report_Monthly_Attendance":
            case "MonthlyAttendance":
                return SelectMonthlyAttendanceReport("", s(new[] { "MinWorkHours" }), f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.Shift, 0, f.AutoId, 0);
            case "Report_GeneralMonthly_Attendance":
                // The general monthly grid comes straight from Grid, without the muster-roll
                // reshaping.
                return Grid(f, false);
            case "Report_LessHoursWorked":
                // "0" is the detailed form ("D"); anything else the per-employee summary.
                return SelectLessHoursWorkedReport(f.EmpId, f.From, f.To, f.Name, f.Shift, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, reportType == "0" ? "D" : "s", f.AutoId);
            case "Report_CountFactor_WorkingDays":
                return SelectCountfactorWorkingdays(f.Name, f.EmpId, f.From, f.To, f.Level, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId);
            case "Report_WeeklyWorkHours":
                // Weekly hours with the schedule's shift, designation and gender filters.
                return Weekly(f);
            case "EmployeeInOut":
            case "MustoRollReport":
                // reportType "1" writes in-out times into the present days' cells; these return
                // Grid's layout, not MusterRoll's.
                return Grid(f, reportType == "1");
            case "Report_Permission":
                return SelectPermissionReport(f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, s(new[] { "Status" }), f.Card, 0, f.Designation, f.Gender, f.AutoId);
            case "Report_Leave":
                // reportType "0" lists the applications; anything else gives the per-type totals,
                // for leave year YrSettingID when one is saved.
                return reportType == "0" ? SelectLeave(f.From, f.To, f.EmpId, f.Shift, f.Name, f.Level, s(new[] { "LeaveType" }), s(new[] { "Status" }), 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId)
                    : SelectLeaveSummary(f.From, f.To, f.EmpId, f.Shift, f.Name, s(new[] { "LeaveType" }), s(new[] { "Status" }), 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId, n(new[] { "YrSettingID" }));
            case "Report_ManualTimeEntry":
                return SelectManualTimeEntryReport(f.Name, f.EmpId, f.From, f.To, f.Level, 0, 0, f.Group, f.Grade, s(new[] { "Status" }), f.Card, 0, f.Designation, f.Gender, f.AutoId);
            case "Report_OnDutyEntry":
                return SelectOnDutyEntryReport(f.Name, f.EmpId, f.From, f.To, f.Level, 0, 0, f.Group, f.Grade, s(new[] { "Status" }), f.Card, 0, f.Designation, f.Gender, f.AutoId);
            case "Report_Employee_Shift_Allocation":
                // reportType "1" lists employees without a permanent shift; anything else gives
                // the permanent shift grid with exportType 0.
                return reportType == "1" ? SelectNotAllocationReport(f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.AutoId)
                    : SelectShiftAllocationReport(f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, 0, f.AutoId);
            case "ContractorAttendanceReport":
                return GetContractorAttendanceReport(f.From, f.To, f.Name, f.Level, f.EmpId, 0, 0, f.Group, f.Grade, f.Card, 0, f.Designation, f.Gender, f.Shift, f.AutoId);
        }
        // An unknown report name gives an empty table, not an error.
        return Empty();
    }

    #endregion

    /// <summary>
    /// Ends with WHERE so EmpWhere can follow directly.
    /// </summary>
    private const string EmployeeSelect = "SELECT e.Employee_Id AS EmpAutoId, e.Employee_Code_Id AS EmployeeId, e.Employee_Name AS EmployeeName, " +
        "l.LevelName AS Department, d.DesignationName AS Designation, e.Gender AS Gender, e.Category AS EmployeeCategory, e.EmployeeType AS EmployeeType, " +
        "e.GradeLevel AS GradeLevel, e.SwipeCard AS SwipeCardNo, e.Email AS Email, e.DateOfJoining AS DateOfJoining " +
        "FROM TA_Tbl_Employee e" + EmpJoins + "WHERE ";

    private static DataSet Employees(ViewerFilter f)
    {
        // Only EmpWhere applies; @From and @To are bound like every parameter, but no condition of
        // this query reads them.
        return DBHelper.ExecuteDataSet(EmployeeSelect + EmpWhere + "ORDER BY e.Employee_Code_Id", f.Parameters());
    }

    public DataSet SelectEmployee(string from, string to, string empId, int shift, string name, string level, int category, int type, string empStatus,
        string group, string grade, string swipeOption, string card, int parentId, int designation, string gender, long autoId, int expiryDays)
    {
        // Shift 0 and the employee filters go to the shared employee list.
        return Employees(Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectEmployeeHistory(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        // The history report returns the same employee list as SelectEmployee.
        return Employees(Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    public DataSet SelectEmployeeHistory_Arabic(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        // Forwards every argument unchanged.
        return SelectEmployeeHistory(from, to, empId, shift, name, level, category, type, group, grade, card, parentId, designation, gender, autoId);
    }

    /// <summary>Rows of a table (alias x, with Employee_Id) of the selected employees: "SELECT columns FROM table x" + employee joins + where.</summary>
    private static DataSet Rows(string columns, string table, string where, string order, ViewerFilter f, params object[] extra)
    {
        // The table text may carry its own joins (leave type t, shift s) as long as alias x has
        // Employee_Id. 'where' starts with AND or is "" for none, and an order is required because
        // ORDER BY is always written.
        return DBHelper.ExecuteDataSet("SELECT " + columns + " FROM " + table + " JOIN TA_Tbl_Employee e ON e.Employee_Id = x.Employee_Id" + EmpJoins +
            "WHERE " + EmpWhere + where + " ORDER BY " + order, f.Parameters(extra));
    }

    /// <summary>A status (or list) as the filter pages send it ("All", "-Select Status-", "A','B" or "A,B"); "" for all.</summary>
    private static ViewerFilter StatusList(ViewerFilter f, string status)
    {
        // Quotes are stripped and ", " tightened, so "'Approved','Pending'" and "Approved,
        // Pending" both become "Approved,Pending", the FIND_IN_SET list of StatusWhere.
        string s = (status ?? "").Replace("'", "").Replace(", ", ",").Trim();
        // "All", "0" and any prompt starting with "-" (such as "-Select Status-") mean every
        // status.
        f.Status = s == "All" || s == "0" || s.StartsWith("-") ? "" : s;
        return f;
    }

    /// <summary>
    /// Alias x must be the row with a Status column.
    /// </summary>
    private const string StatusWhere = "AND (@Status = '' OR FIND_IN_SET(x.Status, @Status) > 0) ";

    /// <summary>Leave applications that overlap the dates, of the leave types (ids or codes) and statuses asked for.</summary>
    private const string LeaveColumns = EmpColumns + ", t.LeaveType AS LeaveType, t.LeaveTypeName AS LeaveTypeName, x.Leave_FromDate AS FromDate, " +
        "x.Leave_ToDate AS ToDate, x.Leave_SessionFrom AS SessionFrom, x.Leave_SessionTo AS SessionTo, x.NoOfDays AS NoOfDays, x.Reason AS Reason, " +
        "x.Status AS Status, x.AppliedDate AS AppliedDate";

    /// <summary>
    /// The leave type join gives the code (LeaveType) and the name, and LeaveWhere filters on both.
    /// </summary>
    private const string LeaveTable = "TA_Tbl_LeaveApplication x JOIN TA_Tbl_LeaveType t ON t.LeaveType_Id = x.LeaveType_Id";

    /// <summary>
    /// Overlap test: a leave is kept when it starts on or before the range end and ends on or after
    /// its start, so a leave from day 28 to day 3 of the next month shows in both months. Types
    /// match by id or code: "2,CL" picks id 2 and code CL; '', '0' or 'All' means every type.
    /// </summary>
    private const string LeaveWhere = "AND (@To = '' OR x.Leave_FromDate <= @To) AND (@From = '' OR x.Leave_ToDate >= @From) " + StatusWhere +
        "AND (@LeaveType IN ('', '0', 'All') OR FIND_IN_SET(t.LeaveType_Id, @LeaveType) > 0 OR FIND_IN_SET(t.LeaveType, @LeaveType) > 0) ";

    /// <summary>'Planned' (applied before the leave), 'WI' (with intimation: applied on its first day) or 'WOI' (without: applied later).</summary>
    private static readonly string LeaveKind = Intimation("x", "x.Leave_FromDate");

    public DataSet SelectLeave(string from, string to, string empId, int shift, string name, string level, string leaveType, string status, int category,
        int type, string group, string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        // @LeaveType follows the filter's parameters; null becomes "", every type.
        return Rows(LeaveColumns, LeaveTable, LeaveWhere, "e.Employee_Code_Id, x.Leave_FromDate",
            StatusList(Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), status), "@LeaveType", leaveType ?? "");
    }

    /// <summary>Days taken of each leave type by each employee in the dates (and leave year).</summary>
    public DataSet SelectLeaveSummary(string from, string to, string empId, int shift, string name, string leaveType, string status, int category, int type,
        string group, string grade, string card, int parentId, int designation, string gender, long autoId, int yearSettingId)
    {
        // One row an employee and leave type: COUNT of the applications and SUM of their days, the
        // whole NoOfDays even when only part of a leave falls in the dates. The level list comes
        // from the group's rights; @Year 0 or less means every leave year.
        return Rows(EmpColumns + ", t.LeaveType AS LeaveType, t.LeaveTypeName AS LeaveTypeName, COUNT(*) AS Applications, SUM(x.NoOfDays) AS NoOfDays",
            LeaveTable, LeaveWhere + "AND (@Year <= 0 OR x.YearSettings_Id = @Year) GROUP BY e.Employee_Id, t.LeaveType_Id", "e.Employee_Code_Id, t.LeaveType",
            StatusList(Filter(from, to, empId, name, Levels(parentId, group), group, grade, card, designation, gender, 0, autoId, category, type), status), "@LeaveType", leaveType ?? "", "@Year", yearSettingId);
    }

    /// <summary>The leaves ("Table"; unplanned = 1: only those applied on or after their first day) and the months of the dates ("Table1").</summary>
    public DataSet SelectLeave_Angler(string from, string to, string empId, int shift, string name, string level, string leaveType, string status,
        int category, int type, string group, string grade, string card, long autoId, int unplanned, int parentId, int designation, string gender)
    {
        ViewerFilter f = StatusList(Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), status);
        // @Unplanned 1 drops planned leaves and keeps WI and WOI; LeaveKind is repeated as a
        // column, and MonthNo is the month the leave starts in.
        DataSet ds = Rows(LeaveColumns + ", " + LeaveKind + " AS LeaveKind, MONTH(x.Leave_FromDate) AS MonthNo", LeaveTable,
            LeaveWhere + "AND (@Unplanned = 0 OR " + LeaveKind + " <> 'Planned')", "e.Employee_Code_Id, x.Leave_FromDate", f, "@LeaveType", leaveType ?? "", "@Unplanned", unplanned);
        DataTable months = new DataTable("Table1");
        months.Columns.Add("MonthNo", typeof(int));
        months.Columns.Add("MonthName");
        if (f.From != "" && f.To != "")
        {
            // Starts at the first of the from month and steps a month while not past the to date:
            // from day 15 of one month to day 2 of the month after next gives three rows.
            for (DateTime m = DateTime.Parse(f.From).AddDays(1 - DateTime.Parse(f.From).Day); m <= DateTime.Parse(f.To); m = m.AddMonths(1))
            {
                // Month name and year in English (invariant culture).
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
        // The checked kinds are joined and trimmed of commas only at the ends: ("Planned", "", "")
        // gives "Planned", none checked gives "" (every kind), and ("Planned", "", "WOI") gives
        // "Planned,,WOI", whose empty item matches no kind.
        string kinds = string.Join(",", new[] { planned, withIntimation, withoutIntimation }).Trim(',');
        // {0} is the date column; an empty bound is open, as elsewhere.
        const string Range = "(@From = '' OR {0} >= @From) AND (@To = '' OR {0} <= @To)";
        // Only approved permissions, matched by employee code rather than by id.
        string permissions = "(SELECT GROUP_CONCAT(CONCAT(DATE_FORMAT(x.Permission_Date, '%d-%b-%Y'), ' (', x.Permission_FromTime, '-', x.Permission_ToTime, ')') " +
            "ORDER BY x.Permission_Date) FROM TA_Tbl_Permission x WHERE x.Employee_Code_Id = e.Employee_Code_Id AND x.Status = 'Approved' AND " + string.Format(Range, "x.Permission_Date") + ")";
        // Approved leaves overlapping the dates; a kind list filters them by LeaveKind, which
        // reads this subquery's alias x.
        string leaves = "(SELECT GROUP_CONCAT(CONCAT(DATE_FORMAT(x.Leave_FromDate, '%d-%b-%Y'), IF(x.Leave_ToDate > x.Leave_FromDate, " +
            "CONCAT(' - ', DATE_FORMAT(x.Leave_ToDate, '%d-%b-%Y')), ''), '(', t.LeaveType, ')') ORDER BY x.Leave_FromDate) FROM " + LeaveTable +
            " WHERE x.Employee_Id = e.Employee_Id AND x.Status = 'Approved' AND (@To = '' OR x.Leave_FromDate <= @To) AND (@From = '' OR x.Leave_ToDate >= @From) " +
            "AND (@Kinds = '' OR FIND_IN_SET(" + LeaveKind + ", @Kinds) > 0))";
        // Only the absent days inside the dates.
        string absences = "(SELECT GROUP_CONCAT(DATE_FORMAT(p.PDate, '%d-%b-%Y') ORDER BY p.PDate) FROM TA_Tbl_ProcessedData p WHERE p.Employee_Id = e.Employee_Id " +
            "AND p.Attendance = 'Absent' AND " + string.Format(Range, "p.PDate") + ")";
        // Card, designation, gender and shift are off; @Kinds follows the filter's parameters.
        object[] args = Filter(from, to, empId, name, level, group, grade, "", 0, "", 0, autoId).Parameters("@Kinds", kinds);
        // GROUP_CONCAT gives NULL when nothing matched, and the outer select drops employees with
        // all three lists NULL. The lists are cut at the server's group_concat_max_len.
        return DBHelper.ExecuteDataSet("SELECT * FROM (SELECT " + EmpColumns + ", " + permissions + " AS PermiDate, " + leaves + " AS LeaveDate, " + absences +
            " AS AbsentDate FROM TA_Tbl_Employee e" + EmpJoins + "WHERE " + EmpWhere + ") a WHERE PermiDate IS NOT NULL OR LeaveDate IS NOT NULL OR AbsentDate IS NOT NULL ORDER BY EmployeeId", args);
    }

    /// <summary>Permissions (hours off in a day) of the dates and statuses asked for.</summary>
    public DataSet SelectPermissionReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        // The status list goes to StatusWhere through StatusList.
        ViewerFilter f = StatusList(Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), status);
        // Permissions join employees by code, not by Employee_Id, and StatusWhere reads x.Status.
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", x.Permission_Date AS PermissionDate, x.Permission_FromTime AS FromTime, x.Permission_ToTime AS ToTime, " +
            "x.No_Of_Hours AS NoOfHours, x.Reason AS Reason, x.Status AS Status FROM TA_Tbl_Permission x JOIN TA_Tbl_Employee e ON e.Employee_Code_Id = x.Employee_Code_Id" +
            EmpJoins + "WHERE " + EmpWhere +
            "AND (@From = '' OR x.Permission_Date >= @From) AND (@To = '' OR x.Permission_Date <= @To) " + StatusWhere + "ORDER BY e.Employee_Code_Id, x.Permission_Date", f.Parameters());
    }

    /// <summary>Manual time entries (times entered for a day without punches) of the dates and statuses asked for.</summary>
    public DataSet SelectManualTimeEntryReport(string name, string empId, string from, string to, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        // Entries by EntryDate within the dates, with the status list as StatusList reads it.
        return Rows(EmpColumns + ", x.EntryDate AS EntryDate, x.InTime AS InTime, x.OutTime AS OutTime, x.Reason AS Reason, x.Status AS Status", "TA_Tbl_ManualTimeEntry x",
            "AND (@From = '' OR x.EntryDate >= @From) AND (@To = '' OR x.EntryDate <= @To) " + StatusWhere, "e.Employee_Code_Id, x.EntryDate",
            StatusList(Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), status));
    }

    /// <summary>On-duty entries as the service's CalculateOnDutyWorkHours reads them: an 'In Duty' out punch (start of the duty) with the next 'Out Duty'
    /// in punch of the day (its end), and the reason.</summary>
    public DataSet SelectOnDutyEntryReport(string name, string empId, string from, string to, string level, int category, int type, string group,
        string grade, string status, string card, int parentId, int designation, string gender, long autoId)
    {
        // The end is the non-void punch of the same card and day with the lowest Clk_Id above the
        // start's whose in type is 'Out Duty'; without one, the end columns are NULL (LEFT JOIN).
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", s.Clk_Date AS DutyDate, s.Clk_OutDate AS FromDate, s.Clk_OutTime AS FromTime, x.Clk_InDate AS ToDate, " +
            "x.Clk_InTime AS ToTime, s.Reason AS Reason FROM TA_Tbl_ClockDetails s JOIN TA_Tbl_Employee e ON e.SwipeCard = s.Clk_EmpId" + EmpJoins +
            "LEFT JOIN TA_Tbl_ClockDetails x ON x.Clk_Id = (SELECT MIN(o.Clk_Id) FROM TA_Tbl_ClockDetails o WHERE o.Clk_EmpId = s.Clk_EmpId " +
            "AND o.Clk_Date = s.Clk_Date AND o.Clk_InPunchType = 'Out Duty' AND o.Clk_Id > s.Clk_Id AND o.IsVoid = 0) " +
            "WHERE s.Clk_OutPunchType = 'In Duty' AND s.IsVoid = 0 AND " + EmpWhere + "AND (@From = '' OR s.Clk_Date >= @From) AND (@To = '' OR s.Clk_Date <= @To) " +
            "ORDER BY e.Employee_Code_Id, s.Clk_Date, s.Clk_OutTime", Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type).Parameters());
    }

    /// <summary>The active employees (and whether a report leaves them out: none here) whose shift the shift report checks.</summary>
    public DataSet SelectEmployeeShiftNotAlloc(string shiftName, string date, string empId, int shift, string name, string level, int category, int type,
        string status, string group, string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        // The employee table is joined to itself through Rows, so the rows are the filtered
        // employees with no dates; the aliases are the names the shift report reads.
        DataSet ds = Rows("e.Employee_Id AS empAutoId, e.Employee_Code_Id AS Employee_Id, e.Employee_Name AS empname, l.LevelName AS name, " +
            "d.DesignationName AS TitleName, e.Gender AS Gender", "TA_Tbl_Employee x", "", "e.Employee_Code_Id",
            Filter("", "", empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
        // Report_Exclude is false on every row: a column added with a DefaultValue fills the rows
        // already in the table.
        ds.Tables[0].Columns.Add(new DataColumn("Report_Exclude", typeof(bool)) { DefaultValue = false });
        return ds;
    }

    /// <summary>How many shift allocations (permanent from a date on, temporary for a period) cover day N ("DayNShift") of the month.</summary>
    public int SelectShiftNotAllocatedEmployees(string dayColumn, int empAutoId, int year, int month)
    {
        // "Day12Shift" gives 12, the 12th of the month; a day past the month's end makes the
        // DateTime constructor throw.
        DateTime day = new DateTime(year, month, int.Parse(dayColumn.Replace("Day", "").Replace("Shift", "")));
        // A permanent allocation counts when it starts on or before the day (every earlier one
        // counts too), a temporary one when the day lies in it; 0 means no shift covers the day.
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT (SELECT COUNT(*) FROM TA_Tbl_EmployeeShift WHERE Employee_Id = @E AND FromDate <= @D) + " +
            "(SELECT COUNT(*) FROM TA_Tbl_TempShift WHERE Employee_Id = @E AND @D BETWEEN FromDate AND ToDate)", "@E", empAutoId, "@D", day.ToString("yyyy-MM-dd")));
    }

    /// <summary>
    /// Aliases the shift reports read: EmployeeId is the numeric key here and Employee_Code_Id the
    /// code.
    /// </summary>
    private const string ShiftDayColumns = "e.Employee_Id AS EmployeeId, e.Employee_Code_Id AS Employee_Code_Id, s.Shift_Name AS Shift_ShortName, " +
        "e.Employee_Name AS empname, l.LevelName AS name, d.DesignationName AS TitleName, e.Gender AS Gender";

    /// <summary>Each employee's permanent shift on the day (ShiftId -1 on his weekly off), of the shift asked for.</summary>
    public DataSet SelectPermanentShiftReport(string from, string level, string empId, string name, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        // The employee's latest permanent allocation starting on or before the day (FromDate equal
        // to that MAX); the day's name matching WeeklyOff1 or WeeklyOff2 gives -1. The shift
        // filter is on the allocated shift.
        return Rows("IF(DAYNAME(@From) IN (IFNULL(x.WeeklyOff1, ''), IFNULL(x.WeeklyOff2, '')), -1, x.Shift_Id) AS ShiftId, " + ShiftDayColumns,
            "TA_Tbl_EmployeeShift x JOIN TA_Tbl_Shift s ON s.Shift_Id = x.Shift_Id", "AND (@Shift <= 0 OR x.Shift_Id = @Shift) AND x.FromDate = " +
            "(SELECT MAX(y.FromDate) FROM TA_Tbl_EmployeeShift y WHERE y.Employee_Id = x.Employee_Id AND y.FromDate <= @From)", "e.Employee_Code_Id",
            Filter(from, from, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
    }

    /// <summary>Each employee's temporary shift on the day, of the shift asked for.</summary>
    public DataSet SelectTempShiftReport(string from, string level, string empId, string name, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        // Temporary allocations covering the day; an employee with several covering ones gets a
        // row for each.
        return Rows("x.Shift_Id AS ShiftId, " + ShiftDayColumns, "TA_Tbl_TempShift x JOIN TA_Tbl_Shift s ON s.Shift_Id = x.Shift_Id",
            "AND (@Shift <= 0 OR x.Shift_Id = @Shift) AND @From BETWEEN x.FromDate AND x.ToDate", "e.Employee_Code_Id",
            Filter(from, from, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type));
    }

    /// <summary>The processed attendance of a day on a shift (0: every shift) in the levels.</summary>
    public DataSet SelectEmployeeShiftwiseReport(int shiftId, string date, string level)
    {
        // Group and auto id are empty, so no own-employees limit applies; shift 0 means every
        // shift.
        return Days(DayColumns + ", (SELECT s.Shift_Name FROM TA_Tbl_Shift s WHERE s.Shift_Id = p.Shift_Id) AS ShiftName, p.Attendance AS Attendance, p.HrsWork AS HrsWork", "", null,
            Filter(date, date, "", "", level, "", "", "", 0, "", shiftId, 0));
    }

    /// <summary>A month a row for each employee: day columns 1..31 with the shift id of that day (-1: weekly off) from the allocations
    /// (permanent or temporary) that cover the dates, then Gender and four more employee columns, as the viewer's grid reads them.</summary>
    private static DataSet ShiftGrid(string from, string to, string name, string level, string empId, string group, string grade, string card,
        int designation, string gender, long autoId, bool temporary, int category, int type)
    {
        // Card, designation and gender come from the caller; shift is 0 here.
        ViewerFilter f = Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type);
        // The recursive day list needs both ends.
        if (f.From == "" || f.To == "")
        {
            return Empty();
        }
        // Permanent: -1 on the allocation's weekly off days, else its shift.
        string cell = temporary ? "x.Shift_Id" : "IF(DAYNAME(days.dy) IN (IFNULL(x.WeeklyOff1, ''), IFNULL(x.WeeklyOff2, '')), -1, x.Shift_Id)";
        // Temporary allocations join on the dates they cover; permanent ones on the latest
        // allocation starting on or before each day, so a change mid-month switches the cells from
        // that day on.
        string join = temporary ? "JOIN TA_Tbl_TempShift x ON x.Employee_Id = e.Employee_Id AND days.dy BETWEEN x.FromDate AND x.ToDate "
            : "JOIN TA_Tbl_EmployeeShift x ON x.Employee_Id = e.Employee_Id AND x.FromDate = (SELECT MAX(y.FromDate) FROM TA_Tbl_EmployeeShift y " +
              "WHERE y.Employee_Id = e.Employee_Id AND y.FromDate <= days.dy) ";
        string columns = "";
        // 31 pivot columns: MAX over the group picks day i's one value, NULL where no allocation
        // covers it or the month is shorter. An allocation to shift 4 from day 10 gives D1..D9
        // NULL and D10 onwards 4, or -1 on weekly offs.
        for (int i = 1; i <= 31; i++)
        {
            columns += ", MAX(CASE WHEN DAY(days.dy) = " + i + " THEN " + cell + " END) AS D" + i;
        }
        // WITH RECURSIVE lists every date from @From to @To; grouping by year and month gives one
        // row an employee a month, so a range over two months gives two rows each. Employees are
        // joined to the days through their allocations, so one without any covering allocation
        // gets no row.
        return DBHelper.ExecuteDataSet("WITH RECURSIVE days (dy) AS (SELECT CAST(@From AS DATE) UNION ALL SELECT dy + INTERVAL 1 DAY FROM days WHERE dy < @To) " +
            "SELECT e.Employee_Name AS EmployeeName, e.Employee_Code_Id AS EmployeeId, YEAR(days.dy) AS Year, MONTH(days.dy) AS Month" + columns +
            ", e.Gender AS Gender, e.Employee_Id AS EmpAutoId, l.LevelName AS Department, d.DesignationName AS Designation, e.DateOfJoining AS DateOfJoining " +
            "FROM days JOIN TA_Tbl_Employee e " + join + EmpJoins +
            "WHERE " + EmpWhere + "GROUP BY e.Employee_Id, YEAR(days.dy), MONTH(days.dy) ORDER BY e.Employee_Code_Id, Year, Month", f.Parameters());
    }

    public DataSet SelectShiftAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, long autoId)
    {
        // Permanent allocations, with weekly offs shown as -1.
        return ShiftGrid(from, to, name, level, empId, group, grade, card, designation, gender, autoId, false, category, type);
    }

    /// <summary>The grid and, as "Table1", the shifts (the package 158 form reads both).</summary>
    public DataSet SelectShiftAllocationReport_Solvimex(string from, string to, string name, string level, string empId, int category, int type,
        string group, string grade, string card, int parentId, int designation, string gender, int exportType, long autoId)
    {
        DataSet ds = ShiftGrid(from, to, name, level, empId, group, grade, card, designation, gender, autoId, false, category, type);
        // Table1 is a copy of the shift list, so the form can name the ids in the grid.
        DataTable shifts = GetShiftShortNameWithOutTime().Copy();
        shifts.TableName = "Table1";
        ds.Tables.Add(shifts);
        return ds;
    }

    public DataSet SelectTempShiftAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int exportType, long autoId)
    {
        // Temporary allocations, their shift ids with no weekly-off mark.
        return ShiftGrid(from, to, name, level, empId, group, grade, card, designation, gender, autoId, true, category, type);
    }

    public DataTable GetShiftShortNameWithOutTime()
    {
        // Shift_Name is returned as Shift_ShortName, the name the grid readers use.
        return DBHelper.ExecuteDataTable("SELECT Shift_Id, Shift_Name AS Shift_ShortName FROM TA_Tbl_Shift ORDER BY Shift_Id");
    }

    /// <summary>Employees (joined by the end date) without a permanent shift at the start of the dates (or their joining): from when until the day before their first allocation.</summary>
    public DataSet SelectNotAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        ViewerFilter f = Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type);
        // The start date and the cap both need the two dates.
        if (f.From == "" || f.To == "")
        {
            return Empty();
        }
        // Start is the later of the range start and the joining date; an employee who joins after
        // @To fails "Start <= @To" and is left out.
        const string Start = "GREATEST(CAST(@From AS DATE), IFNULL(e.DateOfJoining, CAST(@From AS DATE)))";
        // Kept when no permanent allocation starts on or before Start. ToDate is the day before
        // the first allocation, capped at @To: range days 1 to 30, joining on day 5 and first
        // allocation on day 12 give FromDate day 5 and ToDate day 11; no allocation at all gives
        // ToDate day 30.
        return Rows(EmpColumns + ", " + Start + " AS FromDate, LEAST(CAST(@To AS DATE), IFNULL((SELECT MIN(y.FromDate) - INTERVAL 1 DAY FROM TA_Tbl_EmployeeShift y " +
            "WHERE y.Employee_Id = e.Employee_Id), CAST(@To AS DATE))) AS ToDate", "TA_Tbl_Employee x", "AND " + Start + " <= @To AND NOT EXISTS (SELECT 1 FROM " +
            "TA_Tbl_EmployeeShift y WHERE y.Employee_Id = e.Employee_Id AND y.FromDate <= " + Start + ")", "e.Employee_Code_Id", f);
    }

    /// <summary>Employees with no leave policy for any part of the dates.</summary>
    public DataSet LeavePolicyNotAllocationReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        // Any policy period that overlaps the dates excludes the employee; with both dates empty,
        // any policy at all does.
        return Rows(EmpColumns + ", e.DateOfJoining AS DateOfJoining", "TA_Tbl_Employee x", "AND NOT EXISTS (SELECT 1 FROM TA_Tbl_Emp_LeavePolicy y " +
            "WHERE y.Employee_Id = e.Employee_Id AND (@To = '' OR y.FromDate <= @To) AND (@From = '' OR y.ToDate >= @From))", "e.Employee_Code_Id",
            Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    /// <summary>Employee documents that expire within the dates.</summary>
    public DataSet SelectDocumentExpiry(string from, string to, string empId, int shift, string name, string level, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        // Sorted by expiry first, so the soonest expiring documents lead whatever the employee.
        return Rows(EmpColumns + ", x.DocumentName AS DocumentName, x.DocumentNo AS DocumentNo, x.IssueDate AS IssueDate, x.ExpiryDate AS ExpiryDate",
            "TA_Tbl_EmployeeDocument x", "AND (@From = '' OR x.ExpiryDate >= @From) AND (@To = '' OR x.ExpiryDate <= @To)", "x.ExpiryDate, e.Employee_Code_Id",
            Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type));
    }

    /// <summary>Audit trail rows of the dates, of one table ("" or "All": every table) and operation.</summary>
    public DataSet SelectAuditTrailReport(string from, string to, string tableDescription, string operation)
    {
        // Dates compare on DATE(AuditDate), so the to date includes that whole day; '', '0' and
        // 'All' switch the table and operation filters off. This report has no employee filter.
        return DBHelper.ExecuteDataSet("SELECT Audit_Id AS AuditId, AuditDate, TableDescription, Operation, Description, UserName FROM TA_Tbl_AuditTrail " +
            "WHERE (@From = '' OR DATE(AuditDate) >= @From) AND (@To = '' OR DATE(AuditDate) <= @To) AND (IFNULL(@Tab, '') IN ('', '0', 'All') OR TableDescription = @Tab) " +
            "AND (IFNULL(@Op, '') IN ('', '0', 'All') OR Operation = @Op) ORDER BY AuditDate", "@From", Day(from), "@To", Day(to), "@Tab", tableDescription ?? "", "@Op", operation ?? "");
    }

    /// <summary>An employee's pay of a closed month: its earnings, deductions and net pay from the payroll lines.</summary>
    private const string PayColumns = EmpColumns + ", m.MonthClosure_Id AS MonthClosureId, m.MonthName AS MonthName, m.FromDate AS FromDate, m.ToDate AS ToDate, " +
        "SUM(IF(x.ComponentType = 'Earning', x.Amount, 0)) AS Earnings, SUM(IF(x.ComponentType = 'Deduction', x.Amount, 0)) AS Deductions, " +
        "SUM(IF(x.ComponentType = 'Earning', x.Amount, -x.Amount)) AS NetPay";

    /// <summary>
    /// Each payroll line belongs to one month closure; grouping by employee and closure gives one
    /// pay row a month.
    /// </summary>
    private const string PayTable = "TA_Tbl_PayrollLine x JOIN TA_Tbl_MonthClosure m ON m.MonthClosure_Id = x.MonthClosure_Id";

    /// <summary>
    /// Closures overlapping the dates.
    /// </summary>
    private const string PayDates = "AND (@To = '' OR m.FromDate <= @To) AND (@From = '' OR m.ToDate >= @From) ";

    /// <summary>Month closure: the pay of each employee in the closed month asked for ("" or 0: every one).</summary>
    public DataSet SelectPayrollReport(string level, string name, string monthClosureId, string empId, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, long autoId)
    {
        // NetPay adds earnings and subtracts every other line type: earnings 1000 and deductions
        // 150 give 850. '' or '0' means every closure, and the filter carries no dates.
        return Rows(PayColumns, PayTable, "AND (IFNULL(@Closure, '') IN ('', '0') OR x.MonthClosure_Id = @Closure) GROUP BY e.Employee_Id, m.MonthClosure_Id",
            "m.FromDate, e.Employee_Code_Id", Filter("", "", empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), "@Closure", monthClosureId ?? "");
    }

    /// <summary>Leave balances of the leave year asked for ("" or 0: every year).</summary>
    public DataSet SelectYearClosureReport(string level, string name, string yearSettingsId, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, long autoId)
    {
        // One row for each balance line of the leave year(s), ordered by year start, code and
        // leave type.
        return Rows(EmpColumns + ", y.YearName AS YearName, t.LeaveType AS LeaveType, t.LeaveTypeName AS LeaveTypeName, x.OpeningBalance AS OpeningBalance, " +
            "x.LeavesTaken AS LeavesTaken, x.EncashedDays AS EncashedDays, x.RemainingNoOfLeaves AS RemainingNoOfLeaves", "TA_Tbl_YearClosure x JOIN TA_Tbl_LeaveType t " +
            "ON t.LeaveType_Id = x.LeaveType_Id JOIN TA_Tbl_YearSettings y ON y.YearSettings_Id = x.YearSettings_Id", "AND (IFNULL(@Year, '') IN ('', '0') OR x.YearSettings_Id = @Year)",
            "y.FromDate, e.Employee_Code_Id, t.LeaveType", Filter("", "", empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type), "@Year", yearSettingsId ?? "");
    }

    /// <summary>Payslips of the closed months within the dates: the pay ("Table") and its lines ("Table1", which the payslip shows).</summary>
    public DataSet SelectPayslipReport(string from, string to, string name, string level, string empId, int category, int type, string group, string grade,
        string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        ViewerFilter f = Filter(from, to, empId, name, level, group, grade, card, designation, gender, 0, autoId, category, type);
        // Both tables use the same filter, so Table1 holds exactly the lines of Table's pay rows.
        DataSet ds = Rows(PayColumns, PayTable, PayDates + "GROUP BY e.Employee_Id, m.MonthClosure_Id", "m.FromDate, e.Employee_Code_Id", f);
        // ComponentType DESC puts 'Earning' before 'Deduction' within each month and employee.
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
        // Counted over each closure's own dates, not the report's; {0} is the attendance text.
        const string Count = "(SELECT COUNT(*) FROM TA_Tbl_ProcessedData p WHERE p.Employee_Id = e.Employee_Id AND p.PDate BETWEEN m.FromDate AND m.ToDate AND p.Attendance = '{0}')";
        // Half days count in neither column; the level list comes from the group's rights.
        return Rows(PayColumns + ", " + string.Format(Count, "Present") + " AS PresentDays, " + string.Format(Count, "Absent") + " AS AbsentDays", PayTable,
            PayDates + "GROUP BY e.Employee_Id, m.MonthClosure_Id", "m.FromDate, e.Employee_Code_Id", Filter(from, to, empId, name, Levels(parentId, group), group, grade, "", designation, gender, 0, autoId, category, type));
    }

    /// <summary>Daily wagers' (employees with a daily wage) pay for their processed days: the wage of a present (half for a half) day less a penalty of the
    /// wage per minute (of 8 hours) for each minute late in or early out; detailed = 1 a row a day, else a row an employee.</summary>
    public DataSet GetDailyWagesDetails(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, int parentId, int designation, string gender, int shift, long autoId, int detailed)
    {
        // A half day earns half the wage; anything but present or half day earns nothing.
        const string Wage = "ROUND(e.DailyWage * CASE p.Attendance WHEN 'Present' THEN 1 WHEN 'Half Day' THEN 0.5 ELSE 0 END, 2)";
        // 480 is 8 hours in minutes: wage 400, 15 minutes late and 5 early give 400 / 480 × 20 =
        // 16.67.
        const string Penalty = "ROUND(e.DailyWage / 480 * (IFNULL(p.LateInMins, 0) + IFNULL(p.EarlyOutMins, 0)), 2)";
        ViewerFilter f = Filter(from, to, empId, name, level, group, grade, "", designation, gender, shift, autoId, category, type);
        // detailed 1 gives a row a day with wage, penalty and net; anything else sums them for
        // each employee.
        if (detailed == 1)
        {
            return Days(DayColumns + ", p.Attendance AS Attendance, p.LateInMins AS LateInMins, p.EarlyOutMins AS EarlyOutMins, e.DailyWage AS DailyWage, " + Wage +
                " AS Wage, " + Penalty + " AS Penalty, " + Wage + " - " + Penalty + " AS NetWage", "AND e.DailyWage IS NOT NULL", null, f);
        }
        // Only employees with a daily wage are listed; NetWage is each day's wage less its
        // penalty, summed.
        return Days(EmpColumns + ", e.DailyWage AS DailyWage, SUM(p.Attendance = 'Present') AS PresentDays, SUM(" + Wage + ") AS Wage, SUM(" + Penalty + ") AS Penalty, SUM(" +
            Wage + " - " + Penalty + ") AS NetWage", "AND e.DailyWage IS NOT NULL GROUP BY e.Employee_Id", "e.Employee_Code_Id", f);
    }

    /// <summary>The attendance of the contract employees: their days ("Table") and totals ("Table1").</summary>
    public DataSet GetContractorAttendanceReport(string from, string to, string name, string level, string empId, int category, int type, string group,
        string grade, string card, int parentId, int designation, string gender, int shift, long autoId)
    {
        ViewerFilter f = Filter(from, to, empId, name, level, group, grade, card, designation, gender, shift, autoId, category, type);
        // Contract means e.EmployeeType equal to 'Contract'; the type filter still applies on top.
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
        // Bad month or year text returns an empty table instead of throwing.
        if (!int.TryParse(month, out m) || !int.TryParse(year, out y) || m < 1 || m > 12)
        {
            return Empty();
        }
        // Counts the month's dates that are not holidays, not an additional weekly off and not any
        // allocation's weekly off day. (DAY + 6) DIV 7 is the week of the month, days 1–7 giving
        // 1, 8–14 giving 2 and 29–31 giving 5, matched against FIELD's position of 'First
        // Week'..'Fifth Week'. A weekday that is a weekly off in any allocation is dropped for
        // everyone.
        return DBHelper.ExecuteDataSet("WITH RECURSIVE days (dy) AS (SELECT CAST(@Start AS DATE) UNION ALL SELECT dy + INTERVAL 1 DAY FROM days WHERE dy < LAST_DAY(@Start)) " +
            "SELECT COUNT(*) AS TotalWokingDays FROM days WHERE NOT EXISTS (SELECT 1 FROM TA_Tbl_Holiday h WHERE h.HolidayDate = days.dy) " +
            "AND NOT EXISTS (SELECT 1 FROM TA_Tbl_AdditionalWeekOff a WHERE a.Addl_WeekOff_Day = DAYNAME(days.dy) AND (DAY(days.dy) + 6) DIV 7 = " +
            "FIELD(a.Addl_WeekOff_Week, 'First Week', 'Second Week', 'Third Week', 'Fourth Week', 'Fifth Week')) " +
            "AND DAYNAME(days.dy) NOT IN (SELECT IFNULL(WeeklyOff1, '') FROM TA_Tbl_EmployeeShift UNION SELECT IFNULL(WeeklyOff2, '') FROM TA_Tbl_EmployeeShift)",
            "@Start", new DateTime(y, m, 1).ToString("yyyy-MM-dd"));
    }

    /// <summary>The employee joins with his reporting person (r) and leave sanctioning authority (s).</summary>
    private const string EmpApproverJoins = EmpJoins +
        "LEFT JOIN TA_Tbl_Employee r ON r.Employee_Id = e.ReportingTo LEFT JOIN TA_Tbl_Employee s ON s.Employee_Id = e.SanctioningAuthority ";

    /// <summary>Planned ("P": applied before the day, or no date known) or unplanned ("U": applied on the day, with intimation 'WI', or after it, 'WOI') leaves that cover the day, of the employees that the
    /// levels, the user and the reporting person / sanctioning authority (0: any) select.</summary>
    public DataSet SelectLeavePermissionDailyReport_Leaves_Angler(string date, string level, string intimation, long empAutoId, long reportingTo,
        long sanctioning, int parentId, string userGroupName)
    {
        // Leaves covering the day and not rejected. The planned test compares (kind = 'Planned')
        // with (@Int = 'P'), so "P" keeps planned leaves only and any other value keeps WI and
        // WOI. The text ends in "AND ", which Daily completes with EmpWhere.
        return Daily("t.LeaveType AS LeaveType, t.LeaveTypeName AS LeaveTypeName, DATE_FORMAT(a.Leave_FromDate, '%d-%b-%Y') AS FromDate, " +
            "DATE_FORMAT(a.Leave_ToDate, '%d-%b-%Y') AS ToDate, a.Leave_SessionFrom AS SessionFrom, a.Leave_SessionTo AS SessionTo, a.NoOfDays AS NoOfDays, " +
            "a.Reason AS Reason, " + Intimation("a", "a.Leave_FromDate") + " AS IntimationType, a.Status AS Status FROM TA_Tbl_LeaveApplication a " +
            "JOIN TA_Tbl_LeaveType t ON t.LeaveType_Id = a.LeaveType_Id JOIN TA_Tbl_Employee e ON e.Employee_Id = a.Employee_Id" + EmpApproverJoins +
            "WHERE @From BETWEEN a.Leave_FromDate AND a.Leave_ToDate AND a.Status <> 'Rejected' AND (" + Intimation("a", "a.Leave_FromDate") + " = 'Planned') = (@Int = 'P') AND ",
            "a.Leave_FromDate", date, level, intimation, empAutoId, reportingTo, sanctioning, userGroupName);
    }

    /// <summary>The day's planned ("P") or unplanned ("U") permissions, filtered as the leaves.</summary>
    public DataSet SelectLeavePermissionDailyReport_Permission_Angler(string date, string level, string intimation, long empAutoId, long reportingTo,
        long sanctioning, int parentId, string userGroupName)
    {
        // Permissions of that exact date, with the same planned test on the permission date.
        return Daily("DATE_FORMAT(a.Permission_Date, '%d-%b-%Y') AS PermissionDate, a.Permission_FromTime AS FromTime, a.Permission_ToTime AS ToTime, " +
            "a.No_Of_Hours AS NoOfHours, a.Reason AS Reason, " + Intimation("a", "a.Permission_Date") + " AS IntimationType, a.Status AS Status FROM TA_Tbl_Permission a " +
            "JOIN TA_Tbl_Employee e ON e.Employee_Code_Id = a.Employee_Code_Id" + EmpApproverJoins +
            "WHERE a.Permission_Date = @From AND a.Status <> 'Rejected' AND (" + Intimation("a", "a.Permission_Date") + " = 'Planned') = (@Int = 'P') AND ",
            "a.Permission_FromTime", date, level, intimation, empAutoId, reportingTo, sanctioning, userGroupName);
    }

    /// <summary>Planned (applied before the first day, or no date known), WI (applied on it) or WOI (after it): the application of alias a.</summary>
    private static string Intimation(string alias, string day)
    {
        string applied = alias + ".AppliedDate";
        // With the day as the first day: applied two days before gives 'Planned', on it 'WI', the
        // day after 'WOI', and no applied date 'Planned'.
        return "CASE WHEN " + applied + " IS NULL OR " + applied + " < " + day + " THEN 'Planned' WHEN " + applied + " = " + day + " THEN 'WI' ELSE 'WOI' END";
    }

    private static DataSet Daily(string select, string order, string date, string level, string intimation, long empAutoId, long reportingTo,
        long sanctioning, string userGroupName)
    {
        // The date is both bounds; the user's group and auto id drive EmpWhere's own-employees
        // limit.
        ViewerFilter f = Filter(date, date, "", "", level, userGroupName, "", "", 0, "", 0, empAutoId);
        // @Int, @Rep and @San follow the filter's parameters.
        object[] all = f.Parameters("@Int", intimation ?? "", "@Rep", reportingTo, "@San", sanctioning);
        // 'select' carries the rest of the column list, the FROM, its joins and a WHERE ending in
        // AND; 0 for the reporting person or the sanctioning authority means any.
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", r.Employee_Name AS ReportingTo, s.Employee_Name AS SanctioningAuthority, " + select +
            EmpWhere + "AND (@Rep = 0 OR e.ReportingTo = @Rep) AND (@San = 0 OR e.SanctioningAuthority = @San) ORDER BY e.Employee_Code_Id, " + order, all);
    }

    /// <summary>Every swipe (in and out punches) of the selected employees in the date range whose time lies in the time window.</summary>
    public DataSet SelectMovementsEntryReport(string empId, string level, string from, string to, string name, int shift, int category, int type,
        string userGroupName, string grade, string card, int parentId, int designation, string gender, string inTime, string outTime,
        int reserved1, string reserved2, int reserved3, int reserved4)
    {
        // Auto id 0: no own-employees limit.
        ViewerFilter f = Filter(from, to, empId, name, level, userGroupName, grade, card, designation, gender, 0, 0, category, type);
        // A missing or unreadable end of the window becomes the whole day, 00:00:00 and 23:59:59.
        object[] all = f.Parameters("@InT", Clock(inTime, "00:00:00"), "@OutT", Clock(outTime, "23:59:59"));
        // UNION ALL turns in and out punches into one swipe list, each with its own date, time and
        // type, so a punch row with both times gives two swipes. The window is tested on
        // TIME(SwipeTime) with BETWEEN, so a window whose start is after its end, such as 22:00 to
        // 06:00, selects nothing.
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", e.SwipeCard AS SwipeCard, DATE_FORMAT(m.SwipeDate, '%d-%b-%Y') AS SwipeDate, " +
            "m.SwipeTime AS SwipeTime, m.PunchType AS PunchType, t.Terminal_Name AS Terminal FROM (" +
            "SELECT Clk_EmpId, Clk_InDate AS SwipeDate, Clk_InTime AS SwipeTime, Clk_InPunchType AS PunchType, Clk_TerminalId FROM TA_Tbl_ClockDetails " +
            "WHERE IsVoid = 0 AND IFNULL(Clk_InTime, '') <> '' UNION ALL SELECT Clk_EmpId, Clk_OutDate, Clk_OutTime, Clk_OutPunchType, Clk_TerminalId " +
            "FROM TA_Tbl_ClockDetails WHERE IsVoid = 0 AND IFNULL(Clk_OutTime, '') <> '') m JOIN TA_Tbl_Employee e ON e.SwipeCard = m.Clk_EmpId " +
            EmpJoins + "LEFT JOIN TA_Tbl_Terminal t ON t.Terminal_Id = m.Clk_TerminalId WHERE " + EmpWhere + "AND (@From = '' OR m.SwipeDate >= @From) " +
            "AND (@To = '' OR m.SwipeDate <= @To) AND TIME(m.SwipeTime) BETWEEN @InT AND @OutT ORDER BY e.Employee_Code_Id, m.SwipeDate, TIME(m.SwipeTime)", all);
    }

    /// <summary>A time as typed ("09:00", "9:00 AM", "11:59:59 PM") as HH:mm:ss.</summary>
    private static string Clock(string time, string fallback)
    {
        DateTime t;
        // Invariant parse, then 24-hour output: "9:00 PM" gives "21:00:00".
        return DateTime.TryParse(Convert.ToString(time).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out t) ? t.ToString("HH:mm:ss") : fallback;
    }

    /// <summary>The leave analysis notes of the month of a date ("M/d/yyyy" as the page keeps it, or yyyy-MM-dd).</summary>
    public DataSet SelectLeaveAnalysisNotes_Angler(string Date)
    {
        DateTime d;
        // An unreadable or null date falls back to today's month.
        if (!DateTime.TryParse(Convert.ToString(Date), CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
        {
            d = DateTime.Today;
        }
        // The month is half-open, from the 1st up to but not including the next month's 1st, so
        // entries with a time on the last day are kept.
        return DBHelper.ExecuteDataSet("SELECT NotesId, EntryDate, Notes FROM TA_Tbl_LeaveAnalysisNotes WHERE EntryDate >= @Start AND EntryDate < @End " +
            "ORDER BY EntryDate, NotesId", "@Start", new DateTime(d.Year, d.Month, 1), "@End", new DateTime(d.Year, d.Month, 1).AddMonths(1));
    }

    /// <summary>Adds a note for a day (yyyy-MM-dd; today when none); the page doubles quotes for SQL text, undone here.</summary>
    public int InsertLeaveAnalysisNotes_Angler(string notes, string date, string empAutoId)
    {
        // An empty date becomes CURDATE() through NULLIF and COALESCE; "it''s" is stored as
        // "it's".
        return DBHelper.ExecuteNonQuery("INSERT INTO TA_Tbl_LeaveAnalysisNotes (EntryDate, Notes, CreatedBy) VALUES (COALESCE(NULLIF(@Date, ''), CURDATE()), @Notes, @By)",
            "@Date", date ?? "", "@Notes", Convert.ToString(notes).Replace("''", "'"), "@By", empAutoId);
    }

    /// <summary>Flag "D" deletes the note; any other flag updates its text (and its day when one is given).</summary>
    public int UpdateLeaveAnalysisNotes_Angler(string Flag, int NotesId, string Notes, string ModifiedBy, string EntryDate)
    {
        if (Flag == "D")
        {
            return DBHelper.ExecuteNonQuery("DELETE FROM TA_Tbl_LeaveAnalysisNotes WHERE NotesId = @Id", "@Id", NotesId);
        }
        // An empty date keeps the stored EntryDate; null notes are stored as "".
        return DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_LeaveAnalysisNotes SET Notes = @Notes, ModifiedBy = @By, EntryDate = COALESCE(NULLIF(@Date, ''), EntryDate) " +
            "WHERE NotesId = @Id", "@Notes", Notes ?? "", "@By", ModifiedBy, "@Date", EntryDate ?? "", "@Id", NotesId);
    }

    #region Schedule filters

    /// <summary>The filters of an e-mail schedule as one row ("Table": one column a filter, under the names the dialogs read)
    /// and its report type ("Table1").</summary>
    public DataSet GetEmailSchedulerFilterDetails(int scheduleId)
    {
        DataSet ds = new DataSet();
        DataTable filters = ds.Tables.Add("Table");
        DataTable type = ds.Tables.Add("Table1");
        type.Columns.Add("ReportType");
        // Without a schedule row both tables come back empty, Table with no columns.
        DataTable schedule = DBHelper.ExecuteDataTable("SELECT ReportType, Filters, CompanyId FROM TA_Tbl_EmailSchedule WHERE ScheduleId = @Id", "@Id", scheduleId);
        if (schedule.Rows.Count == 0)
        {
            return ds;
        }
        // These saved filters are split on plain commas, unlike SelectReportData's ",@", and list
        // values keep "~" for their commas, restored below.
        Func<string[], string> get = ScheduleFilters(Convert.ToString(schedule.Rows[0]["Filters"]), ",");
        // Each pair is the column the dialog reads and a second spelling tried when the first
        // isn't there. The look-up ignores case, so "EmployeeId" and "EmployeeID" name one key.
        string[,] names = { { "EmployeeId", "EmployeeID" }, { "empId", "EmployeeId" }, { "EmployeeName", "EmpName" }, { "EmployeeCategory", "Category" },
            { "EmployeeType", "Type" }, { "EmpSwipeCard", "SwipeCard" }, { "DesignationID", "Designation" }, { "Gender", "Gender" }, { "shift", "ShiftId" },
            { "MINExceptionHOURS", "MinExceptHours" }, { "ParentID", "ParentId" } };
        DataRow row = filters.NewRow();
        for (int i = 0; i < names.GetLength(0); i++)
        {
            filters.Columns.Add(names[i, 0]);
            // "~" back to commas: "E1~E2" gives "E1,E2".
            row[names[i, 0]] = get(new[] { names[i, 0], names[i, 1] }).Replace("~", ",");
        }
        foreach (string c in new[] { "EmployeeCategory", "EmployeeType", "DesignationID", "shift" })
        {
            // Empty id filters become "0", the value the report methods read as no filter.
            if (Convert.ToString(row[c]) == "") row[c] = "0";
        }
        // With no saved ParentID, the schedule's company id is used.
        if (Convert.ToString(row["ParentID"]) == "") row["ParentID"] = Convert.ToString(schedule.Rows[0]["CompanyId"]);
        filters.Rows.Add(row);
        type.Rows.Add(Convert.ToString(schedule.Rows[0]["ReportType"]));
        return ds;
    }

    /// <summary>A schedule's saved filters ("@Name=value" parts joined by the separator) as a look-up: the value of the first of the
    /// names that is set, else "".</summary>
    private static Func<string[], string> ScheduleFilters(string filters, string separator)
    {
        // Keys ignore case, so "FromDate" and "fromdate" are one filter; a repeated name keeps its
        // last value.
        Dictionary<string, string> v = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // The separator is put in front so the first part is split like the others; empty parts
        // are dropped.
        foreach (string part in (separator + filters).Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            // Parts without '=', or starting with it, are skipped; the name loses its spaces and
            // leading '@': "@Gender = M" gives key "Gender" and value "M".
            if (eq > 0) v[part.Substring(0, eq).Trim().TrimStart('@')] = part.Substring(eq + 1).Trim();
        }
        // A key that is there with an empty value still wins over the spellings after it.
        return keys => { foreach (string k in keys) { if (v.ContainsKey(k)) return v[k]; } return ""; };
    }

    /// <summary>WhatsApp schedules are kept with the e-mail schedules (TA_Tbl_EmailSchedule).</summary>
    public DataSet GetWhatsAppSchedulerFilterDetails(int scheduleId)
    {
        return GetEmailSchedulerFilterDetails(scheduleId);
    }

    #endregion

    #region Graph form

    /// <summary>The graph form of a report (its graph-mode flag): one cell of "label:count" pairs, joined by commas
    /// (with a trailing comma when asked), in "Table"; the total in "Table1".</summary>
    private static DataSet Graph(DataSet rows, string labelColumn, string valueColumn, bool trailingComma)
    {
        List<string> labels = new List<string>();
        Dictionary<string, decimal> values = new Dictionary<string, decimal>();
        // Date labels keep their date for sorting, since "dd-MMM" text doesn't sort by date.
        Dictionary<string, DateTime> dates = new Dictionary<string, DateTime>();
        decimal total = 0;
        foreach (DataRow r in rows.Tables[0].Rows)
        {
            // A DateTime label becomes e.g. "05-Mar"; others their text.
            string label = r[labelColumn] is DateTime ? ((DateTime)r[labelColumn]).ToString("dd-MMM", CultureInfo.InvariantCulture) : Convert.ToString(r[labelColumn]);
            // No value column counts rows, 1 each; a NULL value adds 0.
            decimal value = valueColumn == null ? 1 : r[valueColumn] == DBNull.Value ? 0 : Convert.ToDecimal(r[valueColumn]);
            if (r[labelColumn] is DateTime) dates[label] = (DateTime)r[labelColumn];
            // The first appearance fixes a label's place, and repeats add up: three rows of day 5
            // give "05-Mar:3".
            if (!values.ContainsKey(label))
            {
                labels.Add(label);
                values[label] = 0;
            }
            values[label] += value;
            total += value;
        }
        // Sorted by date only when every label came from a date.
        if (dates.Count == labels.Count) labels.Sort((a, b) => dates[a].CompareTo(dates[b]));
        StringBuilder sb = new StringBuilder();
        foreach (string label in labels)
        {
            // Pairs joined by commas with invariant numbers, e.g. "04-Mar:2,05-Mar:3", with 5 as
            // Table1's total.
            sb.Append(sb.Length == 0 ? "" : ",").Append(label).Append(':').Append(values[label].ToString(CultureInfo.InvariantCulture));
        }
        if (trailingComma && sb.Length > 0) sb.Append(',');
        DataSet ds = new DataSet();
        DataTable t = ds.Tables.Add("Table");
        t.Columns.Add("GraphData");
        // With no rows, Table has no row while Table1 still holds a total of "0".
        if (labels.Count > 0) t.Rows.Add(sb.ToString());
        ds.Tables.Add("Table1").Columns.Add("Total");
        ds.Tables["Table1"].Rows.Add(total.ToString(CultureInfo.InvariantCulture));
        return ds;
    }

    /// <summary>Per day the count of rows (graph of the late entries, early exits, ... of a range).</summary>
    private static DataSet GraphByDay(DataSet rows, bool trailingComma = false)
    {
        // PDate is the label and there is no value column: one count a day.
        return Graph(rows, "PDate", null, trailingComma);
    }

    /// <summary>The day summary's graph: each attendance count of the day over all departments.</summary>
    private static DataSet GraphOfCounts(DataSet counts)
    {
        DataSet rows = new DataSet();
        DataTable t = rows.Tables.Add("Table");
        t.Columns.Add("Label");
        t.Columns.Add("Value", typeof(decimal));
        // Each department row adds a row for each kind, and Graph sums rows of the same label, so
        // the graph holds five pairs in this order: two departments with 10 and 8 present give
        // "Present:18".
        foreach (string c in new[] { "Present", "Absent", "Leave", "WeeklyOff", "Holiday" })
        {
            foreach (DataRow r in counts.Tables[0].Rows) t.Rows.Add(c, r[c] == DBNull.Value ? 0 : Convert.ToDecimal(r[c]));
        }
        return Graph(rows, "Label", "Value", false);
    }

    #endregion

    #region Muster roll

    /// <summary>The muster roll as the page's grids and export read it: "Table" with SlNo, Employee_Code_Id, Name, Designation,
    /// Day1..Day31 and the totals; "Table1" one row (id, Day1..Day31) of "day#present#absent#leave" for the range's days.</summary>
    private static DataSet MusterRoll(DataSet grid, string from, string to)
    {
        DataTable src = grid.Tables[0];
        DataTable t = new DataTable("Table");
        t.Columns.Add("SlNo", typeof(int));
        foreach (string c in new[] { "Employee_Code_Id", "Name", "Designation" }) t.Columns.Add(c);
        for (int i = 1; i <= 31; i++) t.Columns.Add("Day" + i);
        foreach (string c in new[] { "Present", "Absent", "Leave", "WeeklyOff", "Holiday", "TotalOT" }) t.Columns.Add(c, typeof(double));
        DataTable h = new DataTable("Table1");
        h.Columns.Add("id", typeof(int));
        for (int i = 1; i <= 31; i++) h.Columns.Add("Day" + i);
        DataRow head = h.NewRow();
        head["id"] = 1;
        // The range's days, at most 31; without both dates the day columns stay empty and Table1
        // holds only id.
        List<DateTime> days = new List<DateTime>();
        if (Day(from) != "" && Day(to) != "")
        {
            for (DateTime d = DateTime.Parse(Day(from)); d <= DateTime.Parse(Day(to)) && days.Count < 31; d = d.AddDays(1)) days.Add(d);
        }
        int n = 0;
        foreach (DataRow r in src.Rows)
        {
            DataRow row = t.NewRow();
            // SlNo numbers employees from 1 in the grid's order, by code.
            row["SlNo"] = ++n;
            row["Employee_Code_Id"] = r["EmployeeId"];
            row["Name"] = r["EmployeeName"];
            row["Designation"] = r["Designation"];
            // Day columns are renumbered from the range start: for a range starting on day 16,
            // Day1 holds the grid's Day16, Day2 its Day17, and so on.
            for (int i = 0; i < days.Count; i++) row["Day" + (i + 1)] = r["Day" + days[i].Day];
            // The totals are copied unchanged.
            foreach (string c in new[] { "Present", "Absent", "Leave", "WeeklyOff", "Holiday", "TotalOT" }) row[c] = r[c];
            t.Rows.Add(row);
        }
        for (int i = 0; i < days.Count; i++)
        {
            // Each day's cells are tallied over all employees.
            double p = 0, a = 0, l = 0;
            foreach (DataRow r in t.Rows)
            {
                string code = Convert.ToString(r["Day" + (i + 1)]);
                // "P", or any in-out time (it contains '-'), counts present, "A" absent, "Half
                // Day" half of each, and any other non-empty code except WO and H counts as leave:
                // cells P, A, Half Day and CL give present 1.5, absent 1.5, leave 1.
                if (code == "P" || code.Contains("-")) p++;
                else if (code == "A") a++;
                else if (code == "Half Day")
                {
                    p += 0.5;
                    a += 0.5;
                }
                else if (code != "" && code != "WO" && code != "H") l++;
            }
            head["Day" + (i + 1)] = days[i].ToString("dd-MMM", CultureInfo.InvariantCulture) + "#" + p + "#" + a + "#" + l;
        }
        h.Rows.Add(head);
        DataSet ds = new DataSet();
        ds.Tables.Add(t);
        ds.Tables.Add(h);
        return ds;
    }

    #endregion

    #region Reasons of late entries, absences and early exits (e-mail notification)

    private const string ReasonDays = "SELECT p.Employee_Id, p.PDate, @Report FROM TA_Tbl_ProcessedData p JOIN TA_Tbl_Employee e ON e.Employee_Id = p.Employee_Id " +
        "WHERE e.Employee_Code_Id = @Code AND (@From = '' OR p.PDate = @From) AND (" +
        "(@Report = 'LateEntry' AND p.LateInMins > 0) OR (@Report = 'EarlyExit' AND p.EarlyOutMins > 0) OR " +
        "(@Report = 'Absent' AND (p.Attendance = 'Absent' OR p.FNAttendanceCode = 'A' OR p.ANAttendanceCode = 'A')))";

    /// <summary>The employee's late entries (absences, early exits) of the day that a notification asks a reason for, one row each
    /// with its notification id (made on first reading), the times and the reason entered so far.</summary>
    public DataSet SelectAbsentForEmailNotification(string employeeCode, string from, string reportName, string status)
    {
        // A missing or unreadable date gives "", which selects every matching day of the employee.
        string day = Day(from);
        // INSERT IGNORE skips the rows the table's keys reject, so reading again doesn't fail on
        // notifications already made.
        DBHelper.ExecuteNonQuery("INSERT IGNORE INTO TA_Tbl_EmailTrigger (Employee_Id, ShiftDate, ReportName) " + ReasonDays,
            "@Code", employeeCode ?? "", "@From", day, "@Report", reportName ?? "");
        // Joined back to the processed day for the times; status "" means any state.
        return DBHelper.ExecuteDataSet("SELECT t.EmailTriggerId AS EmailtriggetID, e.Employee_Id AS EmployeeID, e.Employee_Code_Id, e.Employee_Name, " +
            "t.ShiftDate, p.InTime AS LateEntry, p.LateIn AS LateHrs, IFNULL(p.FNAttendanceCode, '') AS AbsentFN, IFNULL(p.ANAttendanceCode, '') AS AbsentAN, " +
            "p.OutTime AS EarlyExit, p.EarlyOut AS EarlyExitHrs, IFNULL(t.Reason, '') AS Reason, t.Status FROM TA_Tbl_EmailTrigger t " +
            "JOIN TA_Tbl_Employee e ON e.Employee_Id = t.Employee_Id JOIN TA_Tbl_ProcessedData p ON p.Employee_Id = t.Employee_Id AND p.PDate = t.ShiftDate " +
            "WHERE e.Employee_Code_Id = @Code AND (@From = '' OR t.ShiftDate = @From) AND t.ReportName = @Report AND (@Status = '' OR t.Status = @Status) " +
            "ORDER BY t.ShiftDate", "@Code", employeeCode ?? "", "@From", day, "@Report", reportName ?? "", "@Status", status ?? "");
    }

    /// <summary>Who a reason goes to, four rows of (EmployeeEmail, EmployeeCodes): the employee, his manager (ReportingTo),
    /// the manager's reporting authority (the manager himself when he reports to nobody) and, in the first column, the department.</summary>
    public DataSet SelectTriggerEmail(string employeeCode)
    {
        // Four UNION ALL parts tagged n = 1..4 and sorted by it, so the row order is fixed; a NULL
        // ReportingTo falls back to the employee himself for the manager, and to the manager for
        // the authority. Employee E who reports to M, who reports to nobody, gives rows E, M, M
        // and the department name; an unknown code gives no rows.
        return DBHelper.ExecuteDataSet("SELECT e.Email AS EmployeeEmail, e.Employee_Code_Id AS EmployeeCodes, 1 AS n FROM TA_Tbl_Employee e WHERE e.Employee_Code_Id = @Code " +
            "UNION ALL SELECT m.Email, m.Employee_Code_Id, 2 FROM TA_Tbl_Employee e JOIN TA_Tbl_Employee m ON m.Employee_Id = IFNULL(e.ReportingTo, e.Employee_Id) WHERE e.Employee_Code_Id = @Code " +
            "UNION ALL SELECT a.Email, a.Employee_Code_Id, 3 FROM TA_Tbl_Employee e JOIN TA_Tbl_Employee m ON m.Employee_Id = IFNULL(e.ReportingTo, e.Employee_Id) " +
            "JOIN TA_Tbl_Employee a ON a.Employee_Id = IFNULL(m.ReportingTo, m.Employee_Id) WHERE e.Employee_Code_Id = @Code " +
            "UNION ALL SELECT l.LevelName, '', 4 FROM TA_Tbl_Employee e JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId WHERE e.Employee_Code_Id = @Code ORDER BY n",
            "@Code", employeeCode ?? "");
    }

    /// <summary>Stores the reason entered for a notification and its state (Pending with the manager, Forwarded to the authority).</summary>
    public void ReasonEntry_LateInEmailUpdate(int emailTriggerId, string reason, string status)
    {
        // ReasonDate takes the server's time on every update.
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_EmailTrigger SET Reason = @Reason, Status = @Status, ReasonDate = NOW() WHERE EmailTriggerId = @Id",
            "@Reason", reason ?? "", "@Status", status ?? "", "@Id", emailTriggerId);
    }

    #endregion

    /// <summary>The levels with their depth (levelId: 1 for the top) and Path for the tree order.</summary>
    private const string LevelTree =
        "WITH RECURSIVE t AS (SELECT LevelId, ParentLevelId, LevelName, 1 AS Depth, CAST(LPAD(LevelId, 6, '0') AS CHAR(500)) AS Path " +
        "FROM TA_Tbl_OrgLevels WHERE ParentLevelId = 0 UNION ALL SELECT o.LevelId, o.ParentLevelId, o.LevelName, t.Depth + 1, " +
        "CONCAT(t.Path, '/', LPAD(o.LevelId, 6, '0')) FROM TA_Tbl_OrgLevels o JOIN t ON o.ParentLevelId = t.LevelId) ";

    /// <summary>Every organisation level: id, parentid, Name.</summary>
    public DataSet SelectLevelDetails()
    {
        // A flat list for the tree controls, in id order rather than tree order.
        return DBHelper.ExecuteDataSet("SELECT LevelId AS id, ParentLevelId AS parentid, LevelName AS Name FROM TA_Tbl_OrgLevels ORDER BY LevelId");
    }

    /// <summary>Tables: the levels with their employee counts; the depths (levelId, LevelName, LevelCount); the levels with
    /// depth and their employees' ids, in tree order.</summary>
    public DataSet SelectLevelwiseEmployeeDetails()
    {
        // Path chains the ids from the root, each zero-padded to 6 digits, so text order is tree
        // order: root 3 with child 12 gives "000003/000012", which sorts straight after "000003".
        // Only levels reachable from a root with ParentLevelId 0 appear.
        string levels = LevelTree + "SELECT t.LevelId AS id, t.ParentLevelId AS parentID, t.LevelName AS Name, t.Depth AS levelId, " +
            "(SELECT COUNT(*) FROM TA_Tbl_Employee e WHERE e.LevelId = t.LevelId AND e.IsDeleted = 0) AS EmployeeCount, " +
            "(SELECT GROUP_CONCAT(e.Employee_Code_Id ORDER BY e.Employee_Code_Id SEPARATOR ', ') FROM TA_Tbl_Employee e " +
            "WHERE e.LevelId = t.LevelId AND e.IsDeleted = 0) AS EmployeeIds FROM t ORDER BY t.Path;";
        // Three statements in one call give three tables: the level list, the depth summary (its
        // name from TA_Tbl_LevelNames, or "Level n"), and the level list again. MAX picks one name
        // when several rows share a level number.
        return DBHelper.ExecuteDataSet(levels + LevelTree + "SELECT t.Depth AS levelId, COALESCE(MAX(n.LevelName), CONCAT('Level ', t.Depth)) AS LevelName, " +
            "COUNT(*) AS LevelCount FROM t LEFT JOIN TA_Tbl_LevelNames n ON n.LevelNo = t.Depth GROUP BY t.Depth ORDER BY t.Depth;" + levels);
    }

    /// <summary>The employees with their level.</summary>
    public DataSet SelectLevelwiseEmployeeDetailsExport()
    {
        // Ordered by level id, not by tree order.
        return DBHelper.ExecuteDataSet("SELECT o.LevelName, e.Employee_Code_Id, e.Employee_Name FROM TA_Tbl_Employee e " +
            "JOIN TA_Tbl_OrgLevels o ON o.LevelId = e.LevelId WHERE e.IsDeleted = 0 ORDER BY o.LevelId, e.Employee_Code_Id");
    }
}
