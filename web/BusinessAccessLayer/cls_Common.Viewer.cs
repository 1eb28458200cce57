using System;
using System.Globalization;
using DataAccessLayer;

/// <summary>Common calls of the report viewer (issue 10).</summary>
public partial class cls_Common
{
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
