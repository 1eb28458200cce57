using System;
using System.Globalization;

/// <summary>cls_Common: date text of the session's format to the yyyy-MM-dd that SQL takes (issue 9; one copy is kept at merge).</summary>
public partial class cls_Common
{
    /// <summary>"25/12/2026" in "dd/MM/yyyy" gives "2026-12-25"; an empty or invalid text gives "".</summary>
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
