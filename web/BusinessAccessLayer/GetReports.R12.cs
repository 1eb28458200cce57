using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using DataAccessLayer;

/// <summary>The report pages of issue 12 (muster roll, late/early exceptions, late-in grid, chart data): the schedule dialogs'
/// saved filters, the graph form of the exception reports, the muster roll's day headers and the late/absent/early-exit
/// reasons that employees enter for their approver (TA_Tbl_EmailTrigger).</summary>
public partial class GetReports
{
    #region Schedule filters

    /// <summary>The filters of an e-mail schedule as one row ("Table": one column a filter, under the names the dialogs read)
    /// and its report type ("Table1").</summary>
    public DataSet GetEmailSchedulerFilterDetails(int scheduleId)
    {
        DataSet ds = new DataSet();
        DataTable filters = ds.Tables.Add("Table");
        DataTable type = ds.Tables.Add("Table1");
        type.Columns.Add("ReportType");
        DataTable schedule = DBHelper.ExecuteDataTable("SELECT ReportType, Filters, CompanyId FROM TA_Tbl_EmailSchedule WHERE ScheduleId = @Id", "@Id", scheduleId);
        if (schedule.Rows.Count == 0)
        {
            return ds;
        }
        Dictionary<string, string> v = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string part in Convert.ToString(schedule.Rows[0]["Filters"]).Split(','))
        {
            int eq = part.IndexOf('=');
            if (eq > 0) v[part.Substring(0, eq).Trim().TrimStart('@')] = part.Substring(eq + 1).Trim().Replace("~", ",");
        }
        Func<string, string, string> get = (key, other) => v.ContainsKey(key) ? v[key] : v.ContainsKey(other) ? v[other] : "";
        string[,] names = { { "EmployeeId", "EmployeeID" }, { "empId", "EmployeeId" }, { "EmployeeName", "EmpName" }, { "EmployeeCategory", "Category" },
            { "EmployeeType", "Type" }, { "EmpSwipeCard", "SwipeCard" }, { "DesignationID", "Designation" }, { "Gender", "Gender" }, { "shift", "ShiftId" },
            { "MINExceptionHOURS", "MinExceptHours" }, { "ParentID", "ParentId" } };
        DataRow row = filters.NewRow();
        for (int i = 0; i < names.GetLength(0); i++)
        {
            filters.Columns.Add(names[i, 0]);
            row[names[i, 0]] = get(names[i, 0], names[i, 1]);
        }
        foreach (string c in new[] { "EmployeeCategory", "EmployeeType", "DesignationID", "shift" })
        {
            if (Convert.ToString(row[c]) == "") row[c] = "0";
        }
        if (Convert.ToString(row["ParentID"]) == "") row["ParentID"] = Convert.ToString(schedule.Rows[0]["CompanyId"]);
        filters.Rows.Add(row);
        type.Rows.Add(Convert.ToString(schedule.Rows[0]["ReportType"]));
        return ds;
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
        Dictionary<string, DateTime> dates = new Dictionary<string, DateTime>();
        decimal total = 0;
        foreach (DataRow r in rows.Tables[0].Rows)
        {
            string label = r[labelColumn] is DateTime ? ((DateTime)r[labelColumn]).ToString("dd-MMM", CultureInfo.InvariantCulture) : Convert.ToString(r[labelColumn]);
            decimal value = valueColumn == null ? 1 : r[valueColumn] == DBNull.Value ? 0 : Convert.ToDecimal(r[valueColumn]);
            if (r[labelColumn] is DateTime) dates[label] = (DateTime)r[labelColumn];
            if (!values.ContainsKey(label))
            {
                labels.Add(label);
                values[label] = 0;
            }
            values[label] += value;
            total += value;
        }
        if (dates.Count == labels.Count) labels.Sort((a, b) => dates[a].CompareTo(dates[b]));
        StringBuilder sb = new StringBuilder();
        foreach (string label in labels)
        {
            sb.Append(sb.Length == 0 ? "" : ",").Append(label).Append(':').Append(values[label].ToString(CultureInfo.InvariantCulture));
        }
        if (trailingComma && sb.Length > 0) sb.Append(',');
        DataSet ds = new DataSet();
        DataTable t = ds.Tables.Add("Table");
        t.Columns.Add("GraphData");
        if (labels.Count > 0) t.Rows.Add(sb.ToString());
        ds.Tables.Add("Table1").Columns.Add("Total");
        ds.Tables["Table1"].Rows.Add(total.ToString(CultureInfo.InvariantCulture));
        return ds;
    }

    /// <summary>Per day the count of rows (graph of the late entries, early exits, ... of a range).</summary>
    private static DataSet GraphByDay(DataSet rows, bool trailingComma = false)
    {
        return Graph(rows, "PDate", null, trailingComma);
    }

    /// <summary>The day summary's graph: each attendance count of the day over all departments.</summary>
    private static DataSet GraphOfCounts(DataSet counts)
    {
        DataSet rows = new DataSet();
        DataTable t = rows.Tables.Add("Table");
        t.Columns.Add("Label");
        t.Columns.Add("Value", typeof(decimal));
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
        List<DateTime> days = new List<DateTime>();
        if (Day(from) != "" && Day(to) != "")
        {
            for (DateTime d = DateTime.Parse(Day(from)); d <= DateTime.Parse(Day(to)) && days.Count < 31; d = d.AddDays(1)) days.Add(d);
        }
        int n = 0;
        foreach (DataRow r in src.Rows)
        {
            DataRow row = t.NewRow();
            row["SlNo"] = ++n;
            row["Employee_Code_Id"] = r["EmployeeId"];
            row["Name"] = r["EmployeeName"];
            row["Designation"] = r["Designation"];
            for (int i = 0; i < days.Count; i++) row["Day" + (i + 1)] = r["Day" + days[i].Day];
            foreach (string c in new[] { "Present", "Absent", "Leave", "WeeklyOff", "Holiday", "TotalOT" }) row[c] = r[c];
            t.Rows.Add(row);
        }
        for (int i = 0; i < days.Count; i++)
        {
            double p = 0, a = 0, l = 0;
            foreach (DataRow r in t.Rows)
            {
                string code = Convert.ToString(r["Day" + (i + 1)]);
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
        string day = Day(from);
        DBHelper.ExecuteNonQuery("INSERT IGNORE INTO TA_Tbl_EmailTrigger (Employee_Id, ShiftDate, ReportName) " + ReasonDays,
            "@Code", employeeCode ?? "", "@From", day, "@Report", reportName ?? "");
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
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_EmailTrigger SET Reason = @Reason, Status = @Status, ReasonDate = NOW() WHERE EmailTriggerId = @Id",
            "@Reason", reason ?? "", "@Status", status ?? "", "@Id", emailTriggerId);
    }

    #endregion
}
