using System;
using DataAccessLayer;

/// <summary>Licence limits (issue 8, M11): only called when a licence file is present, which none is here.</summary>
public partial class DemoVersion
{
    /// <summary>True while the live terminals are fewer than the licence allows.</summary>
    public bool RestoreCheckTerminalCreation(string mode, int allowedTerminals)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Terminal WHERE IsDeleted = 'False'")) < allowedTerminals;
    }
}
