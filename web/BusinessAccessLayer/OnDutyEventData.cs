using System;
using System.Data;
using DataAccessLayer;

/// <summary>On-duty entries: a pair of punches in TA_Tbl_ClockDetails under the employee's swipe card, the first
/// ending with an 'In Duty' out punch at the start of the duty, the second beginning with an 'Out Duty' in punch at its end;
/// the service's CalculateOnDutyWorkHours counts the time between them for the day Clk_Date.</summary>
public class OnDutyEventData
{
    public DataTable GetEmployees()
    {
        return DBHelper.ExecuteDataTable("SELECT Employee_Id, CONCAT(Employee_Code_Id, ' - ', Employee_Name) AS Employee_Name FROM TA_Tbl_Employee " +
            "WHERE IsDeleted = 0 AND SwipeCard IS NOT NULL ORDER BY Employee_Code_Id");
    }

    public void InsertOnDuty(int employeeId, DateTime dutyStart, DateTime dutyEnd, string reason)
    {
        const string Pair = "INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime, Clk_InPunchType, Clk_OutPunchType, Reason) " +
            "SELECT SwipeCard, @Date, {0}Date, {0}Time, {0}Date, {0}Time, '{1}', '{1}', @Reason FROM TA_Tbl_Employee WHERE Employee_Id = @Emp;";
        DBHelper.ExecuteNonQuery(string.Format(Pair, "@Start", "In Duty") + string.Format(Pair, "@End", "Out Duty"),
            "@Date", dutyStart.Date, "@StartDate", dutyStart.Date, "@StartTime", dutyStart.ToString("HH:mm:ss"),
            "@EndDate", dutyEnd.Date, "@EndTime", dutyEnd.ToString("HH:mm:ss"), "@Reason", reason, "@Emp", employeeId);
    }
}
