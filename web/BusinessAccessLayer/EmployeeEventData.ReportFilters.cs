using System.Data;
using DataAccessLayer;

/// <summary>The employee lists that the report filter pages bind (designation, category, type).</summary>
public partial class EmployeeEventData
{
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
}
