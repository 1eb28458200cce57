using System.Data;
using DataAccessLayer;

/// <summary>Leave applications and balances (encashments, restricted holidays) and the e-mail texts of the notifications.</summary>
public class LeaveApplicationEventData
{
    /// <summary>The given leave year, or with 0 the one holding today (else the latest).</summary>
    private const string YearOf = "(SELECT y.YearSettings_Id FROM TA_Tbl_YearSettings y WHERE y.YearSettings_Id = @Year OR @Year = 0 " +
        "ORDER BY y.YearSettings_Id = @Year DESC, CURDATE() BETWEEN y.FromDate AND y.ToDate DESC, y.ToDate DESC LIMIT 1)";

    /// <summary>RemainingNoOfLeaves of the employee's latest year-closure balance of the leave type.</summary>
    public DataSet GetRemainingNumberOfLeave(string employeeId, int leaveTypeId)
    {
        return DBHelper.ExecuteDataSet("SELECT RemainingNoOfLeaves, EncashedDays, YearSettings_Id FROM TA_Tbl_YearClosure " +
            "WHERE Employee_Id = @Emp AND LeaveType_Id = @Type ORDER BY YearSettings_Id DESC LIMIT 1", "@Emp", employeeId, "@Type", leaveTypeId);
    }

    /// <summary>Moves the given number of days (negative: back) from the remaining balance to the encashed days.</summary>
    public void updateYearclosureEncashment(string employeeId, double days, int leaveTypeId)
    {
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_YearClosure SET EncashedDays = EncashedDays + @Days, RemainingNoOfLeaves = RemainingNoOfLeaves - @Days " +
            "WHERE Employee_Id = @Emp AND LeaveType_Id = @Type ORDER BY YearSettings_Id DESC LIMIT 1", "@Days", days, "@Emp", employeeId, "@Type", leaveTypeId);
    }

    /// <summary>RetrictedHolidays: how many restricted holidays the leave year allows.</summary>
    public DataSet GetMaximumNoOfHolidays(int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("SELECT YearSettings_Id, RetrictedHolidays FROM TA_Tbl_YearSettings WHERE YearSettings_Id = " + YearOf, "@Year", yearSettingsId);
    }

    /// <summary>The restricted holidays of the year (holiday_Id, Holiday_FromDate, Holiday_ToDate) with HolidaysTaken by the
    /// employee; no rows when the asked holiday is not one of them.</summary>
    public DataSet GetNumberOfHolidaysTaken(int employeeId, int holidayId, int yearSettingsId)
    {
        return DBHelper.ExecuteDataSet("SELECT h.Holiday_Id AS holiday_Id, h.Holiday_FromDate, h.Holiday_ToDate, " +
            "(SELECT COUNT(*) FROM TA_Tbl_LeaveApplication a WHERE a.Employee_Id = @Emp AND a.RestrictedHoliday_Id = h.Holiday_Id AND a.Status <> 'Rejected') AS HolidaysTaken " +
            "FROM TA_Tbl_RestrictedHoliday h WHERE h.YearSettings_Id = " + YearOf + " AND EXISTS (SELECT 1 FROM TA_Tbl_RestrictedHoliday x " +
            "WHERE x.Holiday_Id = @Holiday AND x.YearSettings_Id = h.YearSettings_Id) ORDER BY h.Holiday_FromDate",
            "@Emp", employeeId, "@Holiday", holidayId, "@Year", yearSettingsId);
    }

    /// <summary>The text (ScriptText, with its &lt;&lt;placeholders&gt;&gt;) of the named e-mail.</summary>
    public DataTable GetEmailScripts(string scriptName)
    {
        return DBHelper.ExecuteDataTable("SELECT ScriptName, ScriptText FROM TA_Tbl_EmailScripts WHERE ScriptName = @Name", "@Name", scriptName ?? string.Empty);
    }
}
