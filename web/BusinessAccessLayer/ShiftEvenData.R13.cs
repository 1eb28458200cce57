using System.Data;
using DataAccessLayer;

/// <summary>Issue 13 (R8; the late/early report of issue 12 calls it too): the shifts of a company.</summary>
public partial class ShiftEvenData
{
    /// <summary>Shift_Id, Shift_Name of the company's shifts (0: every company).</summary>
    public DataSet SelectShift(string userGroupName, string levelRights, int companyId)
    {
        return DBHelper.ExecuteDataSet("SELECT Shift_Id, Shift_Name FROM TA_Tbl_Shift WHERE @Company = 0 OR CompanyId = @Company ORDER BY Shift_Name", "@Company", companyId);
    }
}
