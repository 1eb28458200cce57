/*
 * Manages the rows of TA_Tbl_Terminal: listing, soft delete and restore through the text flag
 * IsDeleted, hard delete, and insert. Delete and restore share SetDeleted, which updates every
 * terminal whose id appears in a comma-separated list. CheckRestoreTerminal and
 * GetTerminalMappingCount return counts that a page can test before it restores or deletes.
 */
using System;
using System.Data;
using DataAccessLayer;

/// <summary>Terminals: list, delete (IsDeleted 'True'), restore, permanent delete, insert.</summary>
public class TerminalEventData
{
    /// <summary>Terminal_Id first; SuperAdmin sees the deleted ones too.</summary>
    public DataSet SelectTerminalDetails(string userGroupName)
    {
        // The LEFT JOIN keeps terminals whose data type row is missing, with a null DataTypeName.
        // A null group becomes an empty string, so it sees only live terminals.
        return DBHelper.ExecuteDataSet("SELECT t.Terminal_Id, t.Terminal_ReaderID, t.Terminal_Name, t.Terminal_Desc, d.DataTypeName, t.IsDeleted " +
            "FROM TA_Tbl_Terminal t LEFT JOIN TA_Tbl_TerminalDatatype d ON d.TerminalDatatypeId = t.TerminalDatatypeId " +
            "WHERE @Group = 'SuperAdmin' OR t.IsDeleted = 'False' ORDER BY t.Terminal_Id", "@Group", userGroupName ?? string.Empty);
    }

    /// <summary>The number of entrances the terminal is mapped to.</summary>
    public int GetTerminalMappingCount(int terminalId)
    {
        // A terminal with no entrance mapping gives 0.
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_EntranceTerminal WHERE Terminal_Id = @Id", "@Id", terminalId));
    }

    /// <summary>Above 0 when another live terminal has taken the reader id of the deleted one.</summary>
    public int CheckRestoreTerminal(int terminalId)
    {
        // This self-join counts the other live terminals that share the reader id. For example,
        // deleted terminal 5 with reader R1 and live terminal 9 with reader R1 give 1.
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Terminal t JOIN TA_Tbl_Terminal o ON o.Terminal_ReaderID = t.Terminal_ReaderID " +
            "AND o.Terminal_Id <> t.Terminal_Id AND o.IsDeleted = 'False' WHERE t.Terminal_Id = @Id", "@Id", terminalId));
    }

    /// <summary>
    /// This is a soft delete: IsDeleted becomes 'True' and the row stays, so RestoreTerminals can
    /// undo it.
    /// </summary>
    public void DeleteTerminals(string terminalIds, int employeeId)
    {
        SetDeleted(terminalIds, employeeId, "True");
    }

    public void RestoreTerminals(string terminalIds, int employeeId)
    {
        SetDeleted(terminalIds, employeeId, "False");
    }

    public void PermanentDeleteTerminals(string terminalIds, int employeeId)
    {
        // Removes the rows whatever their IsDeleted value. Mapping rows in TA_Tbl_EntranceTerminal
        // are not touched by this statement.
        DBHelper.ExecuteNonQuery("DELETE FROM TA_Tbl_Terminal WHERE FIND_IN_SET(Terminal_Id, @Ids) > 0", "@Ids", terminalIds);
    }

    public void InsertTerminalDetails(string readerId, string name, string description, int datatypeId, int createdBy)
    {
        DBHelper.ExecuteNonQuery("INSERT INTO TA_Tbl_Terminal (Terminal_ReaderID, Terminal_Name, Terminal_Desc, TerminalDatatypeId, CreatedBy, CreatedDate) " +
            "VALUES (@Reader, @Name, @Desc, @Type, @By, NOW())", "@Reader", readerId, "@Name", name, "@Desc", description, "@Type", datatypeId, "@By", createdBy);
    }

    /// <summary>
    /// The ids list must be comma-separated without spaces. FIND_IN_SET matches whole items, so
    /// "3,17" updates terminals 3 and 17 but not 1 or 7, and an empty list updates none.
    /// </summary>
    private static void SetDeleted(string terminalIds, int employeeId, string deleted)
    {
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_Terminal SET IsDeleted = @Deleted, ModifiedBy = @By, ModifiedDate = NOW() WHERE FIND_IN_SET(Terminal_Id, @Ids) > 0",
            "@Deleted", deleted, "@By", employeeId, "@Ids", terminalIds);
    }
}
