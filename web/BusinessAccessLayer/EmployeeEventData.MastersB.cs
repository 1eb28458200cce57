using System.Data;
using DataAccessLayer;

/// <summary>An employee's leave policies: the members of issue 8 (masters M10).</summary>
public partial class EmployeeEventData
{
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
}
