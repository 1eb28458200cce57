using System;
using DataAccessLayer;

public partial class Cls_CheckUser
{
    /// <summary>1 when the user group sees its own records only (individual users), else 0.</summary>
    public int CheckIndividualUser(string userGroupName)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_UserGroup WHERE UserGroupName = @Name AND IndividualUsers = 'True'",
            "@Name", userGroupName ?? string.Empty)) > 0 ? 1 : 0;
    }
}
