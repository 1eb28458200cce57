using System;
using System.Data;
using System.Web;
using DataAccessLayer;

/// <summary>E-mail schedules of reports: a saved schedule, and the sample period that a frequency would report.</summary>
public class EmailConfiguration
{
    /// <summary>The sample period a schedule of the frequency would report now (one row: Fromdate, Todate, frequency):
    /// 1 daily (yesterday), 2 weekly (the last whole dayFrom..dayTo week before today), 3 monthly (day dateFrom to day
    /// dateTo of the last month; from after to starts in the month before). No row for an impossible one.</summary>
    public DataSet GetSampleWeekDays(int frequency, string dayFrom, string dayTo, int dateFrom, int dateTo)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("Fromdate");
        dt.Columns.Add("Todate");
        dt.Columns.Add("frequency");
        DataSet ds = new DataSet();
        ds.Tables.Add(dt);
        DateTime today = DateTime.Today, from, to;
        DayOfWeek first, last;
        if (frequency == 1)
        {
            from = to = today.AddDays(-1);
        }
        else if (frequency == 2 && Enum.TryParse(dayFrom, true, out first) && Enum.TryParse(dayTo, true, out last)
            && Enum.IsDefined(typeof(DayOfWeek), first) && Enum.IsDefined(typeof(DayOfWeek), last))
        {
            to = today.AddDays(-1);
            while (to.DayOfWeek != last)
            {
                to = to.AddDays(-1);
            }
            from = to;
            while (from.DayOfWeek != first)
            {
                from = from.AddDays(-1);
            }
        }
        else if (frequency == 3 && dateFrom >= 1 && dateFrom <= 31 && dateTo >= 1 && dateTo <= 31)
        {
            DateTime month = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
            DateTime fromMonth = dateFrom > dateTo ? month.AddMonths(-1) : month;
            from = fromMonth.AddDays(Math.Min(dateFrom, DateTime.DaysInMonth(fromMonth.Year, fromMonth.Month)) - 1);
            to = month.AddDays(Math.Min(dateTo, DateTime.DaysInMonth(month.Year, month.Month)) - 1);
        }
        else
        {
            return ds;
        }
        string format = HttpContext.Current != null && HttpContext.Current.Session != null && Convert.ToString(HttpContext.Current.Session["MDateFormat"]) != string.Empty
            ? Convert.ToString(HttpContext.Current.Session["MDateFormat"]) : "dd/MM/yyyy";
        dt.Rows.Add(from.ToString(format), to.ToString(format), frequency == 1 ? "Daily" : frequency == 2 ? "Weekly" : "Monthly");
        return ds;
    }

    /// <summary>A schedule: its report (displayName), report type, filters and company level.</summary>
    public DataSet SelectEmailScheduleBasedOnId(int scheduleId)
    {
        return DBHelper.ExecuteDataSet("SELECT ScheduleId, displayName, ReportType, Filters, CompanyId, EmailTo FROM TA_Tbl_EmailSchedule WHERE ScheduleId = @Id",
            "@Id", scheduleId);
    }
}
