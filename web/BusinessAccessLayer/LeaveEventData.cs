/// <summary>Leave calls: the members of issue 8 (masters M11, M15).</summary>
public partial class LeaveEventData
{
    /// <summary>The values of a comma separated list, empty ones left out.</summary>
    public string[] commaStringToArray(string values)
    {
        return (values ?? string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
    }
}
