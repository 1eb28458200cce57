using System;
using System.Data;
using System.Web;
using DataAccessLayer;

/// <summary>Common business calls of the pages and the master page.</summary>
public partial class cls_Common
{
    private const string MenuSelect =
        "SELECT p.PageId AS pageId, p.DisplayName AS displayName, p.Path AS path, p.Css AS Css, p.ParentIdForSubMenu " +
        "FROM TA_Tbl_Pages p JOIN TA_Tbl_UserRights r ON r.PageId = p.PageId AND r.UserGroup_Id = @Group AND r.viewPrv = 'True' " +
        "WHERE (@Demo = '' OR p.DemoType IN ('', @Demo)) AND ";

    /// <summary>The menu entries under a parent (0: the top entries) that the user group may open.</summary>
    public DataSet getUserMenu(int parentId, int userGroupId, string demoType)
    {
        return DBHelper.ExecuteDataSet(MenuSelect + "p.ParentId = @Parent ORDER BY p.SortOrder, p.PageId",
            "@Group", userGroupId, "@Demo", demoType ?? string.Empty, "@Parent", parentId);
    }

    /// <summary>"ReportsMenu": the menu entries that have a report sub-menu; else the sub-menu entries under that parent.</summary>
    public DataSet getReportMenu(string parent, int userGroupId)
    {
        return getReportMenu(parent, userGroupId, string.Empty);
    }

    public DataSet getReportMenu(string parent, int userGroupId, string demoType)
    {
        if (parent == "ReportsMenu")
        {
            return DBHelper.ExecuteDataSet("SELECT DISTINCT p.ParentIdForSubMenu FROM TA_Tbl_Pages p JOIN TA_Tbl_UserRights r ON r.PageId = p.PageId " +
                "AND r.UserGroup_Id = @Group AND r.viewPrv = 'True' WHERE p.ParentIdForSubMenu IS NOT NULL", "@Group", userGroupId);
        }
        return DBHelper.ExecuteDataSet(MenuSelect + "p.ParentIdForSubMenu = @Parent ORDER BY p.SortOrder, p.PageId",
            "@Group", userGroupId, "@Demo", demoType ?? string.Empty, "@Parent", Convert.ToInt32(parent));
    }

    /// <summary>Marks the menu and page that the master page shows as the current one.</summary>
    public void menu(string menuName, string pageId)
    {
        HttpContext.Current.Session["ActiveMenu"] = menuName;
        HttpContext.Current.Session["ActivePageId"] = pageId;
    }
}
