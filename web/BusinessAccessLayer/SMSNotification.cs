/*
 * Reads and writes the single policy configuration row, Id 1, of TA_Tbl_PolicyConfig. The writer
 * takes its flags as 1/0 and the daily hours as minutes, and stores the flags as 'True'/'False'
 * text. The reader turns the minutes back into hh:mm, so the two methods exchange the same data in
 * different formats.
 */
using System.Data;
using DataAccessLayer;

/// <summary>The policy configuration row (Masters/Policy_Config.aspx).</summary>
public class SMSNotification
{
    /// <summary>The row with its flags as 'True'/'False' and the daily hours as hh:mm.</summary>
    public DataSet GetPolicyConfigurationDetails()
    {
        // Daily_Hrs is stored in minutes and comes back as zero-padded hours and minutes, e.g. 510
        // gives 510 DIV 60 = 8 and 510 MOD 60 = 30, so "08:30".
        return DBHelper.ExecuteDataSet("SELECT Daily_Rrd, CONCAT(LPAD(Daily_Hrs DIV 60, 2, '0'), ':', LPAD(Daily_Hrs MOD 60, 2, '0')) AS Daily_Hrs, " +
            "Day_Rqrd, Day_Value, Weekly_Rqrd, Weekly_Hrs, Quarterly_Rqrd, Quarterly_Hrs, Cont_Absent, Cont_Value, ApproFolderPath, EmpAPI1, EmpAPI2, " +
            "EmpAPI3, BlockAPI, LogDownloadAPI, userName, password, DataProcessDate FROM TA_Tbl_PolicyConfig WHERE Id = 1");
    }

    /// <summary>Stores the configuration (flags 1/0, daily hours in minutes, process date yyyy-MM-dd or empty).</summary>
    public void InsertUpdatingPolicyConfigDetails(int dailyRqrd, int dailyMins, int dayRqrd, int dayValue, int weeklyRqrd, int weeklyHrs,
        int quarterlyRqrd, int quarterlyHrs, int contAbsent, int contValue, int empAutoId, string approFolderPath, string empApi1,
        string empApi2, string empApi3, string blockApi, string logDownloadApi, string userName, string password, string processDate)
    {
        // Id is fixed at 1, so REPLACE writes the same row that GetPolicyConfigurationDetails
        // reads. A flag is 'True' only when its value is exactly 1; any other value becomes
        // 'False'. NULLIF stores an empty process date as NULL rather than as an empty string.
        DBHelper.ExecuteNonQuery("REPLACE INTO TA_Tbl_PolicyConfig (Id, Daily_Rrd, Daily_Hrs, Day_Rqrd, Day_Value, Weekly_Rqrd, Weekly_Hrs, " +
            "Quarterly_Rqrd, Quarterly_Hrs, Cont_Absent, Cont_Value, ApproFolderPath, EmpAPI1, EmpAPI2, EmpAPI3, BlockAPI, LogDownloadAPI, userName, " +
            "password, DataProcessDate, ModifiedBy, ModifiedOn) VALUES (1, IF(@DailyR = 1, 'True', 'False'), @Daily, IF(@DayR = 1, 'True', 'False'), " +
            "@Day, IF(@WeekR = 1, 'True', 'False'), @Week, IF(@QuarterR = 1, 'True', 'False'), @Quarter, IF(@ContR = 1, 'True', 'False'), @Cont, " +
            "@Folder, @Api1, @Api2, @Api3, @Block, @Log, @User, @Password, NULLIF(@Date, ''), @Emp, NOW())",
            "@DailyR", dailyRqrd, "@Daily", dailyMins, "@DayR", dayRqrd, "@Day", dayValue, "@WeekR", weeklyRqrd, "@Week", weeklyHrs,
            "@QuarterR", quarterlyRqrd, "@Quarter", quarterlyHrs, "@ContR", contAbsent, "@Cont", contValue, "@Folder", approFolderPath,
            "@Api1", empApi1, "@Api2", empApi2, "@Api3", empApi3, "@Block", blockApi, "@Log", logDownloadApi, "@User", userName,
            "@Password", password, "@Date", processDate, "@Emp", empAutoId);
    }
}
