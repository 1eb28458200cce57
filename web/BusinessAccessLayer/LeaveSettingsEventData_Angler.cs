/// <summary>Leave settings: the leave analysis page (R7) makes one but calls none of its members.</summary>
public partial class LeaveSettingsEventData_Angler
{
}
