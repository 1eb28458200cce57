/// <summary>Leave calls of the pages.</summary>
public class LeaveEventData
{
    /// <summary>The values of a comma separated list, empty ones left out.</summary>
    public string[] commaStringToArray(string values)
    {
        return (values ?? string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
    }
}
