using System;
using DataAccessLayer;

/// <summary>Swipe-card check of the employee add/modify pages (issue 7).</summary>
public partial class EmployeeEventData
{
    /// <summary>How many other employees have the swipe card ("Modify": other than the employee autoId).</summary>
    public int CheckDuplicateEmployeeSwipeCardAddupdate(string swipeCard, string autoId, string type)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Employee WHERE SwipeCard = @Card AND IsDeleted = 0 " +
            "AND (@Type <> 'Modify' OR Employee_Id <> @Id)", "@Card", swipeCard, "@Type", type ?? string.Empty, "@Id", Convert.ToInt32(autoId ?? "0")));
    }
}
