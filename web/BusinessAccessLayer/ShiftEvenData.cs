using System.Data;
using DataAccessLayer;

/// <summary>The companies and shifts that a user may see.</summary>
public class ShiftEvenData
{
    /// <summary>The companies (CompanyId, CompanyName) the user may see: all for SuperAdmin, else those of the
    /// organisation levels in levelRights (comma separated); companyId other than 0 narrows to that one.</summary>
    public DataSet SelectCompany(string userGroupName, string levelRights, int companyId)
    {
        return OfUserCompanies("SELECT CompanyId, CompanyName FROM TA_Tbl_Company WHERE IsDeleted = 0 AND ", "CompanyName", userGroupName, levelRights, companyId);
    }

    /// <summary>The shifts (Shift_Id, Shift_Name) of the companies the user may see, as SelectCompany.</summary>
    public DataSet SelectShift(string userGroupName, string levelRights, int companyId)
    {
        return OfUserCompanies("SELECT Shift_Id, Shift_Name FROM TA_Tbl_Shift WHERE ", "Shift_Name", userGroupName, levelRights, companyId);
    }

    /// <summary>The rows of the select whose CompanyId is one of the companies the user may see.</summary>
    private static DataSet OfUserCompanies(string select, string order, string userGroupName, string levelRights, int companyId)
    {
        return DBHelper.ExecuteDataSet(select + "(@Company = 0 OR CompanyId = @Company) AND (@Group = 'SuperAdmin' " +
            "OR CompanyId IN (SELECT CompanyId FROM TA_Tbl_OrgLevels WHERE FIND_IN_SET(LevelId, @Levels) > 0)) ORDER BY " + order,
            "@Company", companyId, "@Group", userGroupName ?? string.Empty, "@Levels", levelRights ?? string.Empty);
    }
}
