using System.Data;
using DataAccessLayer;

/// <summary>Logins of the site.</summary>
public class LoginListEventData
{
    /// <summary>The user's row with employee and group when the login id and password match; no row otherwise.</summary>
    public DataTable CheckLogin(string loginId, string password)
    {
        return DBHelper.ExecuteDataTable(
            "SELECT u.LoginId, u.UserGroup_Id, g.UserGroupName, g.ReportsBasedOn, e.Employee_Id, e.Employee_Code_Id, e.Employee_Name, e.GradeLevel, " +
            "(SELECT GROUP_CONCAT(LevelId ORDER BY LevelId) FROM TA_Tbl_LevelRights l WHERE l.UserGroup_Id = u.UserGroup_Id) AS LevelRights " +
            "FROM TA_Tbl_Users u JOIN TA_Tbl_Employee e ON e.Employee_Id = u.Employee_Id JOIN TA_Tbl_UserGroup g ON g.UserGroup_Id = u.UserGroup_Id " +
            "WHERE u.LoginId = @Login AND u.Password = BINARY @Password AND e.IsDeleted = 0",
            "@Login", loginId, "@Password", password);
    }

    public void UpdateLastLogin(string loginId)
    {
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_Users SET LastLogin = NOW() WHERE LoginId = @Login", "@Login", loginId);
    }
}
