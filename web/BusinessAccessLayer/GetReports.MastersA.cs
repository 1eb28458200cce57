using System.Data;
using DataAccessLayer;

/// <summary>Organisation levels for the level-rights and level-details pages (issue 7).</summary>
public partial class GetReports
{
    /// <summary>The levels with their depth (levelId: 1 for the top) and Path for the tree order.</summary>
    private const string LevelTree =
        "WITH RECURSIVE t AS (SELECT LevelId, ParentLevelId, LevelName, 1 AS Depth, CAST(LPAD(LevelId, 6, '0') AS CHAR(500)) AS Path " +
        "FROM TA_Tbl_OrgLevels WHERE ParentLevelId = 0 UNION ALL SELECT o.LevelId, o.ParentLevelId, o.LevelName, t.Depth + 1, " +
        "CONCAT(t.Path, '/', LPAD(o.LevelId, 6, '0')) FROM TA_Tbl_OrgLevels o JOIN t ON o.ParentLevelId = t.LevelId) ";

    /// <summary>Every organisation level: id, parentid, Name.</summary>
    public DataSet SelectLevelDetails()
    {
        return DBHelper.ExecuteDataSet("SELECT LevelId AS id, ParentLevelId AS parentid, LevelName AS Name FROM TA_Tbl_OrgLevels ORDER BY LevelId");
    }

    /// <summary>Tables: the levels with their employee counts; the depths (levelId, LevelName, LevelCount); the levels with
    /// depth and their employees' ids, in tree order.</summary>
    public DataSet SelectLevelwiseEmployeeDetails()
    {
        string levels = LevelTree + "SELECT t.LevelId AS id, t.ParentLevelId AS parentID, t.LevelName AS Name, t.Depth AS levelId, " +
            "(SELECT COUNT(*) FROM TA_Tbl_Employee e WHERE e.LevelId = t.LevelId AND e.IsDeleted = 0) AS EmployeeCount, " +
            "(SELECT GROUP_CONCAT(e.Employee_Code_Id ORDER BY e.Employee_Code_Id SEPARATOR ', ') FROM TA_Tbl_Employee e " +
            "WHERE e.LevelId = t.LevelId AND e.IsDeleted = 0) AS EmployeeIds FROM t ORDER BY t.Path;";
        return DBHelper.ExecuteDataSet(levels + LevelTree + "SELECT t.Depth AS levelId, COALESCE(MAX(n.LevelName), CONCAT('Level ', t.Depth)) AS LevelName, " +
            "COUNT(*) AS LevelCount FROM t LEFT JOIN TA_Tbl_LevelNames n ON n.LevelNo = t.Depth GROUP BY t.Depth ORDER BY t.Depth;" + levels);
    }

    /// <summary>The employees with their level.</summary>
    public DataSet SelectLevelwiseEmployeeDetailsExport()
    {
        return DBHelper.ExecuteDataSet("SELECT o.LevelName, e.Employee_Code_Id, e.Employee_Name FROM TA_Tbl_Employee e " +
            "JOIN TA_Tbl_OrgLevels o ON o.LevelId = e.LevelId WHERE e.IsDeleted = 0 ORDER BY o.LevelId, e.Employee_Code_Id");
    }
}
