using System.Data;
using DataAccessLayer;

/// <summary>Issue 13 (R3): the reporting persons and leave sanctioning authorities that the leave/permission daily report filters by.</summary>
public partial class EmployeeEventData
{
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
