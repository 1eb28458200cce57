/*
 * Reads and writes user groups in TA_Tbl_UserGroup and the organisation levels each group may see
 * in TA_Tbl_LevelRights. Replacing a group's level rights takes two calls in order:
 * DeleteLevelWiseRights clears the group's rows, then InsertInto_TATblLevelRights adds one row for
 * each DataTable row. The insert step only adds rows, so skipping the delete would keep the old
 * levels.
 */
using System;
using System.Data;
using DataAccessLayer;

/// <summary>User groups and the organisation levels they may see.</summary>
public class userRightsEventData
{
    /// <summary>
    /// When no group has the id, the null scalar converts to an empty string.
    /// </summary>
    public string selectUserGroupName(int groupId)
    {
        return Convert.ToString(DBHelper.ExecuteScalar("SELECT UserGroupName FROM TA_Tbl_UserGroup WHERE UserGroup_Id = @Id", "@Id", groupId));
    }

    /// <summary>
    /// Returns a table with no rows for an unknown id.
    /// </summary>
    public DataSet getUserGroupNameById(int groupId)
    {
        return DBHelper.ExecuteDataSet("SELECT UserGroup_Id AS groupId, UserGroupName AS groupName FROM TA_Tbl_UserGroup WHERE UserGroup_Id = @Id", "@Id", groupId);
    }

    /// <summary>"I" adds a group, "U" changes one; the flags are 1/0, stored as 'True'/'False'; the name comes SQL-quoted ('').</summary>
    public int insertUserGroup(string mode, int groupId, string groupName, int levelId, int individualUsers, int specialRights,
        string empAutoId, DateTime modifiedOn, int reportsBasedOn, int pastLeaveApproval)
    {
        // Any mode other than "I" runs the UPDATE. On insert, @Id is still bound but the SQL does
        // not use it.
        string sql = mode == "I"
            ? "INSERT INTO TA_Tbl_UserGroup (UserGroupName, IndividualUsers, SpecialRights, ReportsBasedOn, PastLeaveApproval) " +
              "VALUES (@Name, @Ind, @Special, @Reports, @Past)"
            : "UPDATE TA_Tbl_UserGroup SET UserGroupName = @Name, IndividualUsers = @Ind, SpecialRights = @Special, ReportsBasedOn = @Reports, " +
              "PastLeaveApproval = @Past WHERE UserGroup_Id = @Id";
        // The name arrives with its quotes doubled, e.g. "Shift''s A", and is undoubled here to
        // "Shift's A" because the value travels as a parameter. The result is the number of rows
        // affected, 0 when an update finds no group with the id.
        return DBHelper.ExecuteNonQuery(sql, "@Name", groupName.Replace("''", "'"), "@Ind", Flag(individualUsers), "@Special", Flag(specialRights),
            "@Reports", Flag(reportsBasedOn), "@Past", Flag(pastLeaveApproval), "@Id", groupId);
    }

    /// <summary>
    /// Only 1 maps to "True"; 0, -1 and every other value map to "False".
    /// </summary>
    private static string Flag(int value)
    {
        return value == 1 ? "True" : "False";
    }

    /// <summary>One row a level that the group may see.</summary>
    public DataSet SelectLevelRights(int groupId)
    {
        // A group with no level rights gives an empty table.
        return DBHelper.ExecuteDataSet("SELECT LevelId FROM TA_Tbl_LevelRights WHERE UserGroup_Id = @Id ORDER BY LevelId", "@Id", groupId);
    }

    /// <summary>
    /// Removes every level right of the group, as the first step of replacing them.
    /// </summary>
    public void DeleteLevelWiseRights(int groupId)
    {
        DBHelper.ExecuteNonQuery("DELETE FROM TA_Tbl_LevelRights WHERE UserGroup_Id = @Id", "@Id", groupId);
    }

    /// <summary>Rows of GroupId, LevelId (emp_id: who saved them).</summary>
    public void InsertInto_TATblLevelRights(DataTable levelRights)
    {
        foreach (DataRow row in levelRights.Rows)
        {
            // Each row opens its own connection with no transaction, so a failure partway through
            // keeps the rows already inserted. INSERT IGNORE leaves out a row that would break a
            // key of the table instead of failing.
            DBHelper.ExecuteNonQuery("INSERT IGNORE INTO TA_Tbl_LevelRights (UserGroup_Id, LevelId) VALUES (@Group, @Level)",
                "@Group", Convert.ToInt32(row["GroupId"]), "@Level", Convert.ToInt32(row["LevelId"]));
        }
    }
}
