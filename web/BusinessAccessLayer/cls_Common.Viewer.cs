using System;
using System.Globalization;
using DataAccessLayer;

/// <summary>Common calls of the report viewer (issue 10).</summary>
public partial class cls_Common
{
    /// <summary>1 when the licence lists the page, else 0 (no licence row is made: unlicensed).</summary>
    public int CheckPageExistsInLicense(int pageId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_LIC_Details WHERE FIND_IN_SET(@Page, PageIds) > 0", "@Page", pageId)) > 0 ? 1 : 0;
    }

    /// <summary>A date typed in the user's date format (e.g. dd/MM/yyyy) as yyyy-MM-dd; "" when it is no date.</summary>
    public string DateConvertion(string dateFormat, string date)
    {
        DateTime d;
        if (DateTime.TryParseExact(Convert.ToString(date).Trim(), new[] { dateFormat, "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
        {
            return d.ToString("yyyy-MM-dd");
        }
        return string.Empty;
    }

    /// <summary>The server time moved by the employee's time-zone offset.</summary>
    public DateTime TimezoneGetDateTime(int hours, int minutes)
    {
        return DateTime.Now.AddHours(hours).AddMinutes(minutes);
    }
}
