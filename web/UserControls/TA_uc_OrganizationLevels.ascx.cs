/*
 * Builds a tree of the organisation levels allowed by the session's rights and user group, on
 * first load only, and stores the picked level's id in Session["parentLevelId"]. Roots are the
 * rows whose parent is absent from the loaded set, and each node's children are found by recursion
 * on ParentLevelId.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>The report pages' level picker: the organisation levels the user may see; the chosen one is Session["parentLevelId"].</summary>
public class UserControls_TA_uc_OrganizationLevels : UserControl
{
    protected TreeView tvLevels;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DataTable levels = new cls_master_levels().getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0,
                Convert.ToString(Session["UserGroupName"])).Tables[0];
            AddChildren(tvLevels.Nodes, levels, levels.Select("ParentLevelId NOT IN (" + Ids(levels) + ")"));
            tvLevels.ExpandAll();
        }
    }

    protected void tvLevels_SelectedNodeChanged(object sender, EventArgs e)
    {
        Session["parentLevelId"] = tvLevels.SelectedNode.Value;
    }

    private static void AddChildren(TreeNodeCollection nodes, DataTable levels, DataRow[] rows)
    {
        foreach (DataRow row in rows)
        {
            TreeNode node = new TreeNode(Convert.ToString(row["LevelName"]), Convert.ToString(row["LevelId"]));
            nodes.Add(node);
            AddChildren(node.ChildNodes, levels, levels.Select("ParentLevelId = " + row["LevelId"]));
        }
    }

    private static string Ids(DataTable levels)
    {
        // Starting from "-1" keeps the IN list from being empty; levels 5 (parent 1) and 7 (parent
        // 5) give "-1,5,7", which makes 5 the only root.
        string ids = "-1";
        foreach (DataRow row in levels.Rows)
        {
            ids += "," + row["LevelId"];
        }
        return ids;
    }
}
