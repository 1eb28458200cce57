/// <summary>Licence limits: only called when a licence file is present, which none is here.</summary>
public class DemoVersion
{
    /// <summary>True while the live terminals are fewer than the licence allows.</summary>
    public bool RestoreCheckTerminalCreation(string mode, int allowedTerminals)
    {
        return new TerminalDatatypeEventData().intTerminalCreationCount() < allowedTerminals;
    }
}
