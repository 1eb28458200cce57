using System;
using System.Data;
using DataAccessLayer;

/// <summary>Page rights of a user group, and whether it sees its own records only.</summary>
public class Cls_CheckUser
{
    /// <summary>The rights row of the page for the group (flags as 1/0, which the pages read with Convert.ToInt32); with a privilege column named, only where that right is granted.</summary>
    public DataSet checkRights(int pageId, int userGroupId, string privilege)
    {
        string sql = "SELECT PageId, addPrv = 'True' AS addPrv, viewPrv = 'True' AS viewPrv, modifyPrv = 'True' AS modifyPrv, deletePrv = 'True' AS deletePrv FROM TA_Tbl_UserRights WHERE PageId = @Page AND UserGroup_Id = @Group";
        if (privilege == "addPrv" || privilege == "viewPrv" || privilege == "modifyPrv" || privilege == "deletePrv")
        {
            sql += " AND " + privilege + " = 'True'";
        }
        return DBHelper.ExecuteDataSet(sql, "@Page", pageId, "@Group", userGroupId);
    }

    /// <summary>1 when the user group sees its own records only (individual users), else 0.</summary>
    public int CheckIndividualUser(string userGroupName)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_UserGroup WHERE UserGroupName = @Name AND IndividualUsers = 'True'",
            "@Name", userGroupName ?? string.Empty)) > 0 ? 1 : 0;
    }
}
