using System;
using System.Globalization;
using DataAccessLayer;

/// <summary>Licence check and date conversion (issue 7).</summary>
public partial class cls_Common
{
    /// <summary>1 when the licence row lists the page id, else 0 (no licence row: 0).</summary>
    public int CheckPageExistsInLicense(int pageId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_LIC_Details WHERE FIND_IN_SET(@Page, REPLACE(PageIds, ' ', '')) > 0",
            "@Page", pageId.ToString())) > 0 ? 1 : 0;
    }

    /// <summary>A date text in the session's format (e.g. dd/MM/yyyy) as yyyy-MM-dd; empty stays empty.</summary>
    public string DateConvertion(string dateFormat, string date)
    {
        if (string.IsNullOrEmpty(date))
        {
            return string.Empty;
        }
        return DateTime.ParseExact(date.Trim(), dateFormat, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
    }
}
