/// <summary>Stand-in: the leave analysis page (issue 13, R7) makes one of these but calls none of its members.</summary>
public partial class LeaveSettingsEventData_Angler
{
}
