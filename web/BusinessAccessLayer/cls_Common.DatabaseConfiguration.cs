using System;
using MySqlConnector;

/// <summary>cls_Common: the connection checks of the Database Configuration page (issue 6, M13).</summary>
public partial class cls_Common
{
    /// <summary>"1" when the connection opens its database, "0" when the server refuses it (no server, no database, wrong login),
    /// else the error's text (e.g. a malformed connection string).</summary>
    public string CheckDatabaseExists(string connectionString)
    {
        try
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(connectionString) { ConnectionTimeout = 5 };
            using (MySqlConnection con = new MySqlConnection(builder.ConnectionString))
            {
                con.Open();
                return "1";
            }
        }
        catch (MySqlException)
        {
            return "0";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    /// <summary>The number of users of the SuperAdmin group with this login and password in the given database.</summary>
    public int CheckSuperAdminUser(string connectionString, string loginId, string password)
    {
        using (MySqlConnection con = new MySqlConnection(connectionString))
        using (MySqlCommand cmd = new MySqlCommand("SELECT COUNT(*) FROM TA_Tbl_Users u JOIN TA_Tbl_UserGroup g ON g.UserGroup_Id = u.UserGroup_Id " +
            "WHERE u.LoginId = @Login AND u.Password = @Password AND g.UserGroupName = 'SuperAdmin'", con))
        {
            cmd.Parameters.AddWithValue("@Login", loginId);
            cmd.Parameters.AddWithValue("@Password", password);
            con.Open();
            return Convert.ToInt32(cmd.ExecuteScalar());
        }
    }
}
