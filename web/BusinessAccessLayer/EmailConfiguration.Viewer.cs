using System.Data;
using DataAccessLayer;

/// <summary>E-mail schedules of reports (issue 10).</summary>
public partial class EmailConfiguration
{
    /// <summary>A schedule: its report (displayName), report type, filters and company level.</summary>
    public DataSet SelectEmailScheduleBasedOnId(int scheduleId)
    {
        return DBHelper.ExecuteDataSet("SELECT ScheduleId, displayName, ReportType, Filters, CompanyId, EmailTo FROM TA_Tbl_EmailSchedule WHERE ScheduleId = @Id",
            "@Id", scheduleId);
    }
}
