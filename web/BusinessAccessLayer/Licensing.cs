/// <summary>Only instantiated by the landmarks page, which calls none of its members.</summary>
public class Licensing
{
}
