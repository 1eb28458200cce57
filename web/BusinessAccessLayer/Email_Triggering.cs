/// <summary>Only instantiated by the landmarks page (issue 8, M15), which calls none of its members.</summary>
public partial class Email_Triggering
{
}
