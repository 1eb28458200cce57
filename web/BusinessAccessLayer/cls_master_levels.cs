using System.Data;
using DataAccessLayer;

/// <summary>Organisation levels that a user may see.</summary>
public class cls_master_levels
{
    /// <summary>The levels under a parent (0: all) within the comma-separated level rights; SuperAdmin sees every level.</summary>
    public DataSet getOrgLevelUpdated(int parentLevelId, string levelRights, int companyId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("SELECT LevelId, ParentLevelId, LevelName, CompanyId FROM TA_Tbl_OrgLevels " +
            "WHERE (@Parent = 0 OR ParentLevelId = @Parent) AND (@Company = 0 OR CompanyId = @Company) " +
            "AND (@Group = 'SuperAdmin' OR FIND_IN_SET(LevelId, @Rights) > 0) ORDER BY LevelId",
            "@Parent", parentLevelId, "@Company", companyId, "@Group", userGroupName ?? string.Empty, "@Rights", levelRights ?? string.Empty);
    }
}
