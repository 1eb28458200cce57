using System;
using System.Data;
using DataAccessLayer;

/// <summary>Shift patterns: a company's named cycle of days with a shift for each day.</summary>
public class ShiftPatternEventData
{
    /// <summary>The company's shifts (Shift_Id, Shift_Name); none for company 0.</summary>
    public DataSet SelectShiftByCompany(int companyId)
    {
        return DBHelper.ExecuteDataSet("SELECT Shift_Id, Shift_Name FROM TA_Tbl_Shift WHERE CompanyId = @Company ORDER BY Shift_Name",
            "@Company", companyId);
    }

    /// <summary>The number of the company's patterns that have the name already.</summary>
    public int CheckShiftPatternName(int companyId, string name)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_ShiftPattern WHERE CompanyId = @Company AND ShiftPatternName = @Name AND IsDeleted = 0",
            "@Company", companyId, "@Name", name));
    }

    /// <summary>Stores the pattern and its days; shiftIds holds the shift of day 1, 2, ... comma separated.</summary>
    public int InsertShiftPattern(int companyId, string name, int noOfDays, string shiftIds, int createdBy)
    {
        int id = Convert.ToInt32(DBHelper.ExecuteScalar("INSERT INTO TA_Tbl_ShiftPattern (ShiftPatternName, CompanyId, NoOfDays, CreatedBy, CreatedDate) " +
            "VALUES (@Name, @Company, @Days, @By, NOW()); SELECT LAST_INSERT_ID();", "@Name", name, "@Company", companyId, "@Days", noOfDays, "@By", createdBy));
        string[] shifts = shiftIds.Split(',');
        for (int i = 0; i < shifts.Length; i++)
        {
            DBHelper.ExecuteNonQuery("INSERT INTO TA_Tbl_ShiftPatternDetails (ShiftPatternId, DayNo, Shift_Id) VALUES (@Id, @Day, @Shift)",
                "@Id", id, "@Day", i + 1, "@Shift", Convert.ToInt32(shifts[i]));
        }
        return id;
    }
}
