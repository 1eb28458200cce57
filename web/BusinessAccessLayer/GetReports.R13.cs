using System;
using System.Data;
using System.Globalization;
using DataAccessLayer;

/// <summary>
/// Issue 13: the leave/permission daily report (R3), the movements entry grid (R8) and the leave analysis notes (R7).
/// The employee filter is the viewer's (EmpWhere in GetReports.Viewer.cs).
/// </summary>
public partial class GetReports
{
    private const string R13EmpJoins = " LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId " +
        "LEFT JOIN TA_Tbl_Employee r ON r.Employee_Id = e.ReportingTo LEFT JOIN TA_Tbl_Employee s ON s.Employee_Id = e.SanctioningAuthority ";

    /// <summary>Planned ("P": applied before the day, or no date known) or unplanned ("U": applied on the day, with intimation 'WI', or after it, 'WOI') leaves that cover the day, of the employees that the
    /// levels, the user and the reporting person / sanctioning authority (0: any) select.</summary>
    public DataSet SelectLeavePermissionDailyReport_Leaves_Angler(string date, string level, string intimation, long empAutoId, long reportingTo,
        long sanctioning, int parentId, string userGroupName)
    {
        return Daily("t.LeaveType AS LeaveType, t.LeaveTypeName AS LeaveTypeName, DATE_FORMAT(a.Leave_FromDate, '%d-%b-%Y') AS FromDate, " +
            "DATE_FORMAT(a.Leave_ToDate, '%d-%b-%Y') AS ToDate, a.Leave_SessionFrom AS SessionFrom, a.Leave_SessionTo AS SessionTo, a.NoOfDays AS NoOfDays, " +
            "a.Reason AS Reason, " + Intimation("a", "a.Leave_FromDate") + " AS IntimationType, a.Status AS Status FROM TA_Tbl_LeaveApplication a " +
            "JOIN TA_Tbl_LeaveType t ON t.LeaveType_Id = a.LeaveType_Id JOIN TA_Tbl_Employee e ON e.Employee_Id = a.Employee_Id" + R13EmpJoins +
            "WHERE @From BETWEEN a.Leave_FromDate AND a.Leave_ToDate AND a.Status <> 'Rejected' AND (" + Intimation("a", "a.Leave_FromDate") + " = 'Planned') = (@Int = 'P') AND ",
            "a.Leave_FromDate", date, level, intimation, empAutoId, reportingTo, sanctioning, userGroupName);
    }

    /// <summary>The day's planned ("P") or unplanned ("U") permissions, filtered as the leaves.</summary>
    public DataSet SelectLeavePermissionDailyReport_Permission_Angler(string date, string level, string intimation, long empAutoId, long reportingTo,
        long sanctioning, int parentId, string userGroupName)
    {
        return Daily("DATE_FORMAT(a.Permission_Date, '%d-%b-%Y') AS PermissionDate, a.Permission_FromTime AS FromTime, a.Permission_ToTime AS ToTime, " +
            "a.No_Of_Hours AS NoOfHours, a.Reason AS Reason, " + Intimation("a", "a.Permission_Date") + " AS IntimationType, a.Status AS Status FROM TA_Tbl_Permission a " +
            "JOIN TA_Tbl_Employee e ON e.Employee_Code_Id = a.Employee_Code_Id" + R13EmpJoins +
            "WHERE a.Permission_Date = @From AND a.Status <> 'Rejected' AND (" + Intimation("a", "a.Permission_Date") + " = 'Planned') = (@Int = 'P') AND ",
            "a.Permission_FromTime", date, level, intimation, empAutoId, reportingTo, sanctioning, userGroupName);
    }

    /// <summary>Planned (applied before the first day, or no date known), WI (applied on it) or WOI (after it): the application of alias a.</summary>
    private static string Intimation(string alias, string day)
    {
        string applied = alias + ".AppliedDate";
        return "CASE WHEN " + applied + " IS NULL OR " + applied + " < " + day + " THEN 'Planned' WHEN " + applied + " = " + day + " THEN 'WI' ELSE 'WOI' END";
    }

    private static DataSet Daily(string select, string order, string date, string level, string intimation, long empAutoId, long reportingTo,
        long sanctioning, string userGroupName)
    {
        ViewerFilter f = F(date, date, "", "", level, userGroupName, "", "", 0, "", 0, empAutoId);
        object[] all = f.Parameters("@Int", intimation ?? "", "@Rep", reportingTo, "@San", sanctioning);
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", r.Employee_Name AS ReportingTo, s.Employee_Name AS SanctioningAuthority, " + select +
            EmpWhere + "AND (@Rep = 0 OR e.ReportingTo = @Rep) AND (@San = 0 OR e.SanctioningAuthority = @San) ORDER BY e.Employee_Code_Id, " + order, all);
    }

    /// <summary>Every swipe (in and out punches) of the selected employees in the date range whose time lies in the time window.</summary>
    public DataSet SelectMovementsEntryReport(string empId, string level, string from, string to, string name, int shift, int category, int type,
        string userGroupName, string grade, string card, int parentId, int designation, string gender, string inTime, string outTime,
        int reserved1, string reserved2, int reserved3, int reserved4)
    {
        ViewerFilter f = F(from, to, empId, name, level, userGroupName, grade, card, designation, gender, 0, 0, category, type);
        object[] all = f.Parameters("@InT", Clock(inTime, "00:00:00"), "@OutT", Clock(outTime, "23:59:59"));
        return DBHelper.ExecuteDataSet("SELECT " + EmpColumns + ", e.SwipeCard AS SwipeCard, DATE_FORMAT(m.SwipeDate, '%d-%b-%Y') AS SwipeDate, " +
            "m.SwipeTime AS SwipeTime, m.PunchType AS PunchType, t.Terminal_Name AS Terminal FROM (" +
            "SELECT Clk_EmpId, Clk_InDate AS SwipeDate, Clk_InTime AS SwipeTime, Clk_InPunchType AS PunchType, Clk_TerminalId FROM TA_Tbl_ClockDetails " +
            "WHERE IsVoid = 0 AND IFNULL(Clk_InTime, '') <> '' UNION ALL SELECT Clk_EmpId, Clk_OutDate, Clk_OutTime, Clk_OutPunchType, Clk_TerminalId " +
            "FROM TA_Tbl_ClockDetails WHERE IsVoid = 0 AND IFNULL(Clk_OutTime, '') <> '') m JOIN TA_Tbl_Employee e ON e.SwipeCard = m.Clk_EmpId " +
            "LEFT JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId LEFT JOIN TA_Tbl_Designation d ON d.DesignationId = e.DesignationId " +
            "LEFT JOIN TA_Tbl_Terminal t ON t.Terminal_Id = m.Clk_TerminalId WHERE " + EmpWhere + "AND (@From = '' OR m.SwipeDate >= @From) " +
            "AND (@To = '' OR m.SwipeDate <= @To) AND TIME(m.SwipeTime) BETWEEN @InT AND @OutT ORDER BY e.Employee_Code_Id, m.SwipeDate, TIME(m.SwipeTime)", all);
    }

    /// <summary>A time as typed ("09:00", "9:00 AM", "11:59:59 PM") as HH:mm:ss.</summary>
    private static string Clock(string time, string fallback)
    {
        DateTime t;
        return DateTime.TryParse(Convert.ToString(time).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out t) ? t.ToString("HH:mm:ss") : fallback;
    }

    /// <summary>The leave analysis notes of the month of a date ("M/d/yyyy" as the page keeps it, or yyyy-MM-dd).</summary>
    public DataSet SelectLeaveAnalysisNotes_Angler(string Date)
    {
        DateTime d;
        if (!DateTime.TryParse(Convert.ToString(Date), CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
        {
            d = DateTime.Today;
        }
        return DBHelper.ExecuteDataSet("SELECT NotesId, EntryDate, Notes FROM TA_Tbl_LeaveAnalysisNotes WHERE EntryDate >= @Start AND EntryDate < @End " +
            "ORDER BY EntryDate, NotesId", "@Start", new DateTime(d.Year, d.Month, 1), "@End", new DateTime(d.Year, d.Month, 1).AddMonths(1));
    }

    /// <summary>Adds a note for a day (yyyy-MM-dd; today when none); the page doubles quotes for SQL text, undone here.</summary>
    public int InsertLeaveAnalysisNotes_Angler(string notes, string date, string empAutoId)
    {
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
        return DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_LeaveAnalysisNotes SET Notes = @Notes, ModifiedBy = @By, EntryDate = COALESCE(NULLIF(@Date, ''), EntryDate) " +
            "WHERE NotesId = @Id", "@Notes", Notes ?? "", "@By", ModifiedBy, "@Date", EntryDate ?? "", "@Id", NotesId);
    }
}
