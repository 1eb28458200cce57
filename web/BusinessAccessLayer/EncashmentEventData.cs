using DataAccessLayer;

/// <summary>Leave encashments.</summary>
public class EncashmentEventData
{
    public void UpdateEncashmentDetails(int encashmentId, double numberOfDays, string reason)
    {
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_Encashment SET NoOfDays = @Days, Reason = @Reason WHERE Encashment_Id = @Id",
            "@Days", numberOfDays, "@Reason", reason, "@Id", encashmentId);
    }
}
