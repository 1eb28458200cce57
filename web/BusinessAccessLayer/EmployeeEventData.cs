using DataAccessLayer;

/// <summary>Employee records and their logins.</summary>
public partial class EmployeeEventData
{
    public void InsertUpdateLastLogout(string loginId)
    {
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_Users SET LastLogout = NOW() WHERE LoginId = @Login", "@Login", loginId);
    }
}
