/*
 * Reads and updates one leave encashment by its id, through DBHelper calls that take the SQL text
 * followed by parameter name and value pairs.
 */
using System;
using DataAccessLayer;

/// <summary>Leave encashments.</summary>
public class EncashmentEventData
{
    /// <summary>NoOfDays of the encashment as saved (0 when there is none).</summary>
    public double GetNumberOfDays(int encashmentId)
    {
        return Convert.ToDouble(DBHelper.ExecuteScalar("SELECT NoOfDays FROM TA_Tbl_Encashment WHERE Encashment_Id = @Id", "@Id", encashmentId));
    }

    /// <summary>
    /// Overwrites both the days and the reason; an id with no row changes nothing.
    /// </summary>
    public void UpdateEncashmentDetails(int encashmentId, double numberOfDays, string reason)
    {
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_Encashment SET NoOfDays = @Days, Reason = @Reason WHERE Encashment_Id = @Id",
            "@Days", numberOfDays, "@Reason", reason, "@Id", encashmentId);
    }
}
