using System.Data;
using DataAccessLayer;

/// <summary>Organisation levels as the reports use them.</summary>
public class org_levelsEventData
{
    private int parentLevelsFromId;

    public void GetOrgParentLevels_FromID(int levelId)
    {
        parentLevelsFromId = levelId;
    }

    /// <summary>The top level (company level) above the level given to GetOrgParentLevels_FromID, as "levelID".</summary>
    public DataSet GetOrgParentLevels()
    {
        return DBHelper.ExecuteDataSet("WITH RECURSIVE t AS (SELECT LevelId, ParentLevelId FROM TA_Tbl_OrgLevels WHERE LevelId = @Id " +
            "UNION SELECT o.LevelId, o.ParentLevelId FROM TA_Tbl_OrgLevels o JOIN t ON o.LevelId = t.ParentLevelId) " +
            "SELECT LevelId AS levelID FROM t WHERE ParentLevelId = 0", "@Id", parentLevelsFromId);
    }

    /// <summary>The hours and minutes to add to the server time for the employee's country: no time-zone master exists, so no row.</summary>
    public DataSet GetUTCTimeZoneEmployeeCheck(string employeeId)
    {
        return DBHelper.ExecuteDataSet("SELECT 0 AS HoursToBeAdded, 0 AS MinToBeAdded FROM DUAL WHERE 1 = 0");
    }
}
