using System;
using System.Data;
using DataAccessLayer;

/// <summary>Entrances with their In/Out terminals and readers.</summary>
public class EntranceEventData
{
    /// <summary>The entrance with its level's Name; deleted entrances only for SuperAdmin (who may restore them).</summary>
    public DataSet SelectEntranceDetailsByIDview(int entranceId, string userGroupName)
    {
        return DBHelper.ExecuteDataSet("SELECT e.Entrance_Id, e.Entrance_Name, e.Entrance_Description, e.NoOfInTerminals, e.NoOfOutTerminals, e.IsDeleted, " +
            "o.LevelName AS Name FROM TA_Tbl_Entrance e LEFT JOIN TA_Tbl_OrgLevels o ON o.LevelId = e.LevelId " +
            "WHERE e.Entrance_Id = @Id AND (e.IsDeleted = 0 OR @Group = 'SuperAdmin')", "@Id", entranceId, "@Group", userGroupName ?? string.Empty);
    }

    /// <summary>The entrance's terminals of one direction ("In"/"Out") in order, with their reader.</summary>
    public DataSet SelectEntranceINOUTDetailsByIDview(int entranceId, string direction)
    {
        return DBHelper.ExecuteDataSet("SELECT et.SlNo, et.Terminal_Id, t.Terminal_Name, et.Reader_Id, " +
            "CONCAT(t.Terminal_ReaderID, ' - ', t.Terminal_Name, ' (reader ', et.Reader_Id, ')') AS Terminal_ReaderID FROM TA_Tbl_EntranceTerminal et " +
            "JOIN TA_Tbl_Terminal t ON t.Terminal_Id = et.Terminal_Id WHERE et.Entrance_Id = @Id AND et.Direction = @Direction ORDER BY et.SlNo, et.Terminal_Id",
            "@Id", entranceId, "@Direction", direction);
    }

    /// <summary>The readers of the entrance's terminal rows (Terminal_Id, Reader_Id) written to its terminal mapping.</summary>
    public void UpdateEntranceTerminalReaders(int entranceId, DataSet terminals)
    {
        foreach (DataRow dr in terminals.Tables[0].Rows)
        {
            DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_EntranceTerminal SET Reader_Id = @Reader WHERE Entrance_Id = @Id AND Terminal_Id = @Terminal",
                "@Reader", dr["Reader_Id"], "@Id", entranceId, "@Terminal", dr["Terminal_Id"]);
        }
    }

    /// <summary>How many rooms are entered through the entrance (an entrance in use can't be deleted).</summary>
    public int CheckEntrance_Delete(int entranceId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Room WHERE Entrance_Id = @Id", "@Id", entranceId));
    }

    /// <summary>How many other live entrances have the deleted entrance's name (then it can't be restored).</summary>
    public int CheckRestoreEntrance(int entranceId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Entrance e JOIN TA_Tbl_Entrance d ON d.Entrance_Id = @Id " +
            "AND e.Entrance_Name = d.Entrance_Name AND e.Entrance_Id <> d.Entrance_Id WHERE e.IsDeleted = 0", "@Id", entranceId));
    }

    /// <summary>"TemporaryDelete" marks the comma-separated entrances deleted, "Restore" brings them back, "PermanentDelete" removes them.</summary>
    public void deleteEntrances(string mode, string entranceIds, int employeeId)
    {
        string where = " WHERE FIND_IN_SET(Entrance_Id, @Ids) > 0";
        if (mode == "PermanentDelete")
        {
            DBHelper.ExecuteNonQuery("DELETE FROM TA_Tbl_EntranceTerminal" + where + "; DELETE FROM TA_Tbl_Entrance" + where, "@Ids", entranceIds);
            return;
        }
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_Entrance SET IsDeleted = @Deleted, ModifiedBy = @Emp, ModifiedOn = NOW()" + where,
            "@Deleted", mode == "Restore" ? 0 : 1, "@Emp", employeeId, "@Ids", entranceIds);
    }
}
