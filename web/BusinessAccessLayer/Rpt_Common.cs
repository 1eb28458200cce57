using System.Data;
using DataAccessLayer;

/// <summary>Report helpers.</summary>
public class Rpt_Common
{
    /// <summary>The levels under a parent level (itself included; 0: every level) that the user's level rights (a comma list) allow,
    /// as a comma list; "0" when none, so that no employee matches.</summary>
    public string getNodes(int parentLevelId, string levelRights)
    {
        object nodes = DBHelper.ExecuteScalar("WITH RECURSIVE t AS (SELECT LevelId FROM TA_Tbl_OrgLevels WHERE (@Parent = 0 OR LevelId = @Parent) " +
            "UNION SELECT o.LevelId FROM TA_Tbl_OrgLevels o JOIN t ON o.ParentLevelId = t.LevelId) " +
            "SELECT GROUP_CONCAT(LevelId ORDER BY LevelId) FROM t WHERE FIND_IN_SET(LevelId, @Rights) > 0", "@Parent", parentLevelId, "@Rights", levelRights ?? "");
        string list = nodes == null ? "" : nodes.ToString();
        return list == "" ? "0" : list;
    }
}
