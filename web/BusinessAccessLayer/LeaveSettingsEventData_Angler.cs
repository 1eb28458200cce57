/// <summary>Leave settings: the leave analysis page makes one but calls none of its members.</summary>
public class LeaveSettingsEventData_Angler
{
}
