using System;
using DataAccessLayer;

/// <summary>Licence check (issue 7).</summary>
public partial class cls_Common
{
    /// <summary>1 when the licence row lists the page id, else 0 (no licence row: 0).</summary>
    public int CheckPageExistsInLicense(int pageId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_LIC_Details WHERE FIND_IN_SET(@Page, REPLACE(PageIds, ' ', '')) > 0",
            "@Page", pageId.ToString())) > 0 ? 1 : 0;
    }
}
