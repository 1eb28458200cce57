using System.Data;
using DataAccessLayer;

/// <summary>Shifts and their companies: the members of issue 8 (masters M9, M15).</summary>
public partial class ShiftEvenData
{
    /// <summary>The companies (CompanyId, CompanyName) the user may see: all for SuperAdmin, else those of the
    /// organisation levels in levelRights (comma separated); companyId other than 0 narrows to that one.</summary>
    public DataSet SelectCompany(string userGroupName, string levelRights, int companyId)
    {
        return DBHelper.ExecuteDataSet("SELECT CompanyId, CompanyName FROM TA_Tbl_Company WHERE IsDeleted = 0 AND (@Company = 0 OR CompanyId = @Company) " +
            "AND (@Group = 'SuperAdmin' OR CompanyId IN (SELECT CompanyId FROM TA_Tbl_OrgLevels WHERE FIND_IN_SET(LevelId, @Levels) > 0)) ORDER BY CompanyName",
            "@Company", companyId, "@Group", userGroupName ?? string.Empty, "@Levels", levelRights ?? string.Empty);
    }
}
