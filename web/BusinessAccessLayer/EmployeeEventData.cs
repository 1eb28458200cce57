using System;
using System.Data;
using DataAccessLayer;

/// <summary>Employee records and their logins: swipe cards, leave policies, the report filters' lists (designation, category, type,
/// reporting persons and leave sanctioning authorities).</summary>
public class EmployeeEventData
{
    public void InsertUpdateLastLogout(string loginId)
    {
        DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_Users SET LastLogout = NOW() WHERE LoginId = @Login", "@Login", loginId);
    }

    /// <summary>How many other employees have the swipe card ("Modify": other than the employee autoId).</summary>
    public int CheckDuplicateEmployeeSwipeCardAddupdate(string swipeCard, string autoId, string type)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Employee WHERE SwipeCard = @Card AND IsDeleted = 0 " +
            "AND (@Type <> 'Modify' OR Employee_Id <> @Id)", "@Card", swipeCard, "@Type", type ?? string.Empty, "@Id", Convert.ToInt32(autoId ?? "0")));
    }

    /// <summary>The employee's policies with their periods (Emp_LeavePolicyId, PolicyName, FromDate, ToDate).</summary>
    public DataSet select_EmpLeavepolicyDetails(int employeeId)
    {
        return DBHelper.ExecuteDataSet("SELECT ep.Emp_LeavePolicyId, p.PolicyName, ep.FromDate, ep.ToDate FROM TA_Tbl_Emp_LeavePolicy ep " +
            "JOIN TA_Tbl_LeavePolicy p ON p.LeavePolicyId = ep.LeavePolicyId WHERE ep.Employee_Id = @Emp ORDER BY ep.FromDate, ep.Emp_LeavePolicyId",
            "@Emp", employeeId);
    }

    /// <summary>The leave types and days of each of the employee's policies, policy by policy.</summary>
    public DataSet select_EmpLeavepolicyLeaveDetails(int employeeId)
    {
        return DBHelper.ExecuteDataSet("SELECT ep.Emp_LeavePolicyId, p.PolicyName, t.LeaveTypeName AS LeaveType, d.No_Of_Days FROM TA_Tbl_Emp_LeavePolicy ep " +
            "JOIN TA_Tbl_LeavePolicy p ON p.LeavePolicyId = ep.LeavePolicyId JOIN TA_Tbl_LeavePolicyDetails d ON d.LeavePolicyId = p.LeavePolicyId " +
            "JOIN TA_Tbl_LeaveType t ON t.LeaveType_Id = d.LeaveType_Id WHERE ep.Employee_Id = @Emp ORDER BY ep.FromDate, ep.Emp_LeavePolicyId, t.LeaveType_Id",
            "@Emp", employeeId);
    }

    public DataSet select_CommonDesignation()
    {
        return DBHelper.ExecuteDataSet("SELECT DesignationId AS TitleId, DesignationName AS TitleName FROM TA_Tbl_Designation ORDER BY DesignationName");
    }

    /// <summary>The employees' categories; the argument names one ("" for all).</summary>
    public DataSet SelectCategoryDetailsEmployee(string category)
    {
        return DBHelper.ExecuteDataSet("SELECT CategoryId, CategoryName FROM TA_Tbl_Category WHERE @Name = '' OR CategoryName = @Name ORDER BY CategoryName",
            "@Name", category ?? string.Empty);
    }

    /// <summary>The employees' types; the argument names one ("" for all).</summary>
    public DataSet SelectTypeDetailsEmployee(string type)
    {
        return DBHelper.ExecuteDataSet("SELECT TypeId, TypeName FROM TA_Tbl_EmployeeType WHERE @Name = '' OR TypeName = @Name ORDER BY TypeName",
            "@Name", type ?? string.Empty);
    }

    /// <summary>Employees to whom someone reports (Name, employee_id).</summary>
    public DataSet SelectReportingPerson_Angler()
    {
        return DBHelper.ExecuteDataSet("SELECT DISTINCT r.Employee_Id AS employee_id, r.Employee_Name AS Name FROM TA_Tbl_Employee e " +
            "JOIN TA_Tbl_Employee r ON r.Employee_Id = e.ReportingTo WHERE e.IsDeleted = 0 ORDER BY r.Employee_Name");
    }

    /// <summary>Employees who sanction someone's leaves (Name, employee_id).</summary>
    public DataSet SelectSanctioningPerson_Angler()
    {
        return DBHelper.ExecuteDataSet("SELECT DISTINCT s.Employee_Id AS employee_id, s.Employee_Name AS Name FROM TA_Tbl_Employee e " +
            "JOIN TA_Tbl_Employee s ON s.Employee_Id = e.SanctioningAuthority WHERE e.IsDeleted = 0 ORDER BY s.Employee_Name");
    }
}
