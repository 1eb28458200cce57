using System.Data;
using DataAccessLayer;

/// <summary>The e-mail texts of the notifications (issue 12: the late-in reason mail).</summary>
public partial class LeaveApplicationEventData
{
    /// <summary>The text (ScriptText, with its &lt;&lt;placeholders&gt;&gt;) of the named e-mail.</summary>
    public DataTable GetEmailScripts(string scriptName)
    {
        return DBHelper.ExecuteDataTable("SELECT ScriptName, ScriptText FROM TA_Tbl_EmailScripts WHERE ScriptName = @Name", "@Name", scriptName ?? string.Empty);
    }
}
