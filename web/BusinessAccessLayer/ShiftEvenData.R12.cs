using System.Data;
using DataAccessLayer;

/// <summary>The shift list of the report filter pages (issue 12; shared with the other report pages).</summary>
public partial class ShiftEvenData
{
    /// <summary>The shifts (Shift_Id, Shift_Name) of the companies the user may see: all for SuperAdmin, else those of the
    /// organisation levels in levelRights; companyId other than 0 narrows to that company.</summary>
    public DataSet SelectShift(string userGroupName, string levelRights, int companyId)
    {
        return DBHelper.ExecuteDataSet("SELECT Shift_Id, Shift_Name FROM TA_Tbl_Shift WHERE (@Company = 0 OR CompanyId = @Company) AND (@Group = 'SuperAdmin' " +
            "OR CompanyId IN (SELECT CompanyId FROM TA_Tbl_OrgLevels WHERE FIND_IN_SET(LevelId, @Levels) > 0)) ORDER BY Shift_Name",
            "@Company", companyId, "@Group", userGroupName ?? string.Empty, "@Levels", levelRights ?? string.Empty);
    }
}
