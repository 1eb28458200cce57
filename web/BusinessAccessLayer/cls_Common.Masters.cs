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

    /// <summary>A date text in the session's format (e.g. dd/MM/yyyy) as yyyy-MM-dd; an empty or invalid text gives "".</summary>
    public string DateConvertion(string dateFormat, string date)
    {
        DateTime value;
        if (DateTime.TryParseExact(Convert.ToString(date).Trim(), dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
        {
            return value.ToString("yyyy-MM-dd");
        }
        return string.Empty;
    }
}
