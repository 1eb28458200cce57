using System;
using System.Data;
using DataAccessLayer;

/// <summary>Leave years.</summary>
public class YearSettingsEventData
{
    /// <summary>Every leave year: YearSettings_Id and its name with its period (YearSetting).</summary>
    public DataSet GetAllYearSettings()
    {
        return DBHelper.ExecuteDataSet("SELECT YearSettings_Id, CONCAT(YearName, ' (', DATE_FORMAT(FromDate, '%d-%b-%Y'), ' - ', DATE_FORMAT(ToDate, '%d-%b-%Y'), ')') " +
            "AS YearSetting FROM TA_Tbl_YearSettings ORDER BY FromDate");
    }

    /// <summary>The name of the leave year that holds today; empty when none does.</summary>
    public string GetActiveYearName()
    {
        return Convert.ToString(DBHelper.ExecuteScalar("SELECT YearName FROM TA_Tbl_YearSettings WHERE CURDATE() BETWEEN FromDate AND ToDate ORDER BY YearSettings_Id LIMIT 1"));
    }
}
