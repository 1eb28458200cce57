/*
 * Lets a user choose which organisation levels a user group may access, shown as a check-box tree.
 * The first request reads the group id from the gid query string, shows the group's name and keeps
 * the id in Session. It then builds the tree from SelectLevelDetails, checking the levels already
 * present in the group's SelectLevelRights rows. Saving first checks every ancestor of each
 * checked node. It then deletes the group's level rights and inserts one row per checked node,
 * refreshes Session["OrgLevels"] and sends the browser back to the group list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Resources;
using System.Threading;
using System.Text;

public partial class Masters_TA_UI_Master_LevelRights : Base.BasePage
{
    #region "Variables"
    /// <summary>
    /// Read by selectparentnode and SelectParentNodes as a comma-separated list; those methods do
    /// not check a node whose value is in it.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    userRightsEventData objClass = new userRightsEventData();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set only on the first request, from the query string. On postbacks it is 0, which is why the
    /// save path reads Session["gid"] instead.
    /// </summary>
    int gid;
    ResourceManager rm;
    System.Globalization.CultureInfo ci;
    #endregion
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string sessLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Session["EmpAutoID"] must be present: a null value makes ToString throw, and int.Parse
        // rejects non-numeric text.
        int empid = int.Parse(Session["EmpAutoID"].ToString());
        rm = new ResourceManager(sessLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // The Arabic resource set switches the tree to right-to-left line images.
        if (sessLanguage == "Resources.Resource_AR")
        {
            tvLevel.LineImagesFolder = "../dist/img/TreeLineImage_RTL";
        }
        if (!Page.IsPostBack)
        {
            LoadStrings(ci);
            String csstr = "";
            csstr += "<script language='javascript'>";
            // The localized confirmation text is placed between single quotes, so SetAlertMessages
            // receives it as a JavaScript string literal.
            csstr = csstr + "SetAlertMessages('" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
            csstr += "</script>";
            Page.RegisterStartupScript("SetAlertMessages", csstr);
            // Without a gid query value, gid stays 0 and Session["gid"] keeps whatever it held
            // before.
            if (Request.QueryString["gid"] != null)
            {
                gid = Convert.ToInt32(Request.QueryString["gid"]);
                DataSet ds1 = new DataSet();
                ds1 = objClass.getUserGroupNameById(gid);
                if (ds1 != null)
                {
                    if (ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
                    {
                        lblGroupName.Text = Convert.ToString(ds1.Tables[0].Rows[0]["groupName"]);
                    }
                }
                Session["gid"] = gid;
            }
			// Runs after gid is set, so the tree's checks reflect this group's saved rights.
			getNodes();
			objCommon.menu("Previlege","21");
        }
    }
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lblHeading.Text = rm.GetString("Menu_Masters_UserGroups", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lbl_UserGroup.Text = rm.GetString("UserGroups_UserGroupName", ci) + " :";
        lblLevelRight.Text = rm.GetString("LevelWiseRights", ci);
    }

    /// <summary>
    /// Builds the top level of the tree from rows whose parentid is 0 and hands each one to
    /// getChildNodes for its descendants. A node is checked when any row from SelectLevelRights has
    /// a LevelId equal to the node's id as text. For example, with rights rows 3 and 7, the level
    /// with id 7 starts checked.
    /// </summary>
    public void getNodes()
    {
        try
        {
            userRightsEventData objCls = new userRightsEventData();
            DataSet ds = new DataSet();
            ds = objCls.SelectLevelRights(gid);
            string LevelIDs = "";

            if (ds != null)
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                {
                    LevelIDs = Convert.ToString(ds.Tables[0].Rows[0]["LevelId"]);
                }
            }

            string[] orgsLevelsIds = LevelIDs.Split(',');

            GetReports objLevels = new GetReports();
            DataSet dsLevels = new DataSet();
            dsLevels = objLevels.SelectLevelDetails();
            for (int i = 0; i <= dsLevels.Tables[0].Rows.Count - 1; i++)
            {
                tvLevel.Style.Add("Padding-top", "0px");
                TreeNode tn = new TreeNode();
                // DataRow column lookup ignores case, so parentid and parentId, and id and Id,
                // name the same columns here and in getChildNodes.
                if (Convert.ToInt32(dsLevels.Tables[0].Rows[i]["parentid"]) == 0)
                {
                    DropDownList ddlList = new DropDownList();
                    ddlList.DataTextField = Convert.ToString(dsLevels.Tables[0].Rows[i]["Name"]);
                    ddlList.DataBind();
                    tn.Text = "&nbsp;" + Convert.ToString(dsLevels.Tables[0].Rows[i]["Name"]);
                    tn.Value = Convert.ToString(dsLevels.Tables[0].Rows[i]["id"]);

                    getChildNodes(tn, Convert.ToInt32(dsLevels.Tables[0].Rows[i]["id"]), LevelIDs);
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            if (dr["LevelId"].ToString() == tn.Value)
                            {
                                tn.Checked = true;
                            }
                        }
                    tvLevel.Nodes.Add(tn);
                }
            }
            dsLevels.Dispose();
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Adds every level whose parentId equals menuNo under parent and recurses into each, building
    /// the whole subtree depth first. Both data sets are read again on each call, so the number of
    /// queries grows with the number of nodes. The parentId data must form a tree: a level that is
    /// its own ancestor would recurse without end.
    /// </summary>
    public void getChildNodes(TreeNode parent, int menuNo, string strLevelID)
    {

        //*Get Rights Here *//
        DataSet ds = new DataSet();
        ds = objClass.SelectLevelRights(gid);
        string[] orgsLevelsIds = strLevelID.Split(',');

        GetReports objLevels = new GetReports();
        DataSet dsLevels = new DataSet();
        dsLevels = objLevels.SelectLevelDetails();
        TreeNode tn;
        int i = 0;

        // This pass only finds whether menuNo has any child. It stops at the first match, so i
        // ends as 0 or 1.
        for (int j = 0; j <= dsLevels.Tables[0].Rows.Count - 1; j++)
        {
            if (Convert.ToInt32(dsLevels.Tables[0].Rows[j]["parentId"]) == menuNo)
            {
                i++;
                break;
            }
        }
        if (i != 0)
        {
            for (int j = 0; j <= dsLevels.Tables[0].Rows.Count - 1; j++)
            {

                if (Convert.ToInt32(dsLevels.Tables[0].Rows[j]["parentId"]) == menuNo)
                {
                    tn = new TreeNode();
                    tn.Text = "&nbsp;" + Convert.ToString(dsLevels.Tables[0].Rows[j]["Name"]);
                    tn.Value = Convert.ToString(dsLevels.Tables[0].Rows[j]["Id"]);
                        // Uses the same rule as getNodes: a rights row whose LevelId text equals
                        // this node's Id marks the node checked.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            if (dr["LevelId"].ToString() == tn.Value)
                            {
                                tn.Checked = true;
                            }
                        }
                    parent.ChildNodes.Add(tn);

                    getChildNodes(tn, Convert.ToInt32(dsLevels.Tables[0].Rows[j]["id"]), strLevelID);
                }
            }
        }

        dsLevels.Dispose();
    }

    /// <summary>
    /// Stores in Session["OrgLevels"] the levels returned for the session's LevelRights and
    /// UserGroupName values. Without a UserGroupName, an empty DataSet is stored.
    /// </summary>
    private void LoadOrgnaisationLevel()
    {
        cls_master_levels objcls_org = new cls_master_levels();
        DataSet ds = new DataSet();
        if (Session["UserGroupName"] != null)
        {
            ds = objcls_org.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
        }
        Session["OrgLevels"] = ds;
    }

    /// <summary>
    /// Replaces the group's saved level rights with one row per checked node; every row carries
    /// Session["gid"] and the session's EmpAutoID. The rows are built before the delete runs, so a
    /// node value that is not an integer makes Convert.ToInt32 throw before anything is removed.
    /// </summary>
    private void InsertLevels()
    {

        TreeNodeCollection tnCol = tvLevel.CheckedNodes;
        TreeNode[] orderedtrc = new TreeNode[tnCol.Count];
        // The checked nodes are copied to an array first, so the loop works on a fixed list.
        tnCol.CopyTo(orderedtrc, 0);

        DataTable dtblLevelRights = new DataTable("Ta_Tbl_LevelRights");
        DataColumn dcGroupId = new DataColumn("GroupId", System.Type.GetType("System.Int32"));
        DataColumn dcLevelID = new DataColumn("LevelId", System.Type.GetType("System.String"));
        DataColumn dcEmp_id = new DataColumn("emp_id", System.Type.GetType("System.String"));
        dtblLevelRights.Columns.Add(dcGroupId);
        dtblLevelRights.Columns.Add(dcLevelID);
        dtblLevelRights.Columns.Add(dcEmp_id);

        DataRow dr;
        foreach (TreeNode trId in orderedtrc)
        {
            dr = dtblLevelRights.NewRow();
            dr.BeginEdit();
            dr["GroupId"] = System.Convert.ToInt32(Session["gid"]);
            // The integer is stored in a string column, so the DataTable converts it back to text;
            // for example, 12 becomes "12".
            dr["LevelId"] = System.Convert.ToInt32(trId.Value);
            dr["emp_id"] = System.Convert.ToString(Session["EmpAutoID"]);
            dr.EndEdit();
            dtblLevelRights.Rows.Add(dr);
        }

        // Deleting before inserting leaves the stored rows matching exactly the nodes checked in
        // the tree.
        objClass.DeleteLevelWiseRights(System.Convert.ToInt32(Session["gid"]));
        objClass.InsertInto_TATblLevelRights(dtblLevelRights);
    }

    /// <summary>
    /// Walks from tnode up to the root, checking each node unless its value appears in the
    /// comma-separated contents of sb. A null tnode, which is what a root's Parent gives, ends the
    /// walk.
    /// </summary>
    private void selectparentnode(TreeNode tnode)
    {
        if (tnode != null)
        {
            string[] levelRights = sb.ToString().Split(',');

            int count = 0;
            foreach (string levelvalue in levelRights)
            {
                if (levelvalue == tnode.Value)
                {
                    count = 1;
                }
            }

            if (count == 0)
            {
                tnode.Checked = true;
            }

            if (tnode.Parent != null)
            {
                selectparentnode(tnode.Parent);
            }
        }
    }

    /// <summary>
    /// For every checked node, checks all of its ancestors, so saving a child also saves the levels
    /// above it. The checked list is copied before the loop, so parents checked along the way are
    /// not visited again as starting points.
    /// </summary>
    private void SelectParentNodes()
    {

        TreeNodeCollection tnCol = tvLevel.CheckedNodes;
        TreeNode[] orderedtrc = new TreeNode[tnCol.Count];
        tnCol.CopyTo(orderedtrc, 0);

        foreach (TreeNode trId in orderedtrc)
        {
            string[] levelRightsValues = sb.ToString().Split(',');
            int count = 0;
            foreach (string treevalues in levelRightsValues)
            {
                if (treevalues == trId.Value)
                {
                    count = 1;
                }
            }

            if (count == 0)
            {
                trId.Checked = true;
            }

            if (trId != null)
            {
                selectparentnode(trId.Parent);
            }
        }
    }

    /// <summary>
    /// Walks the checked descendants of trnode depth first, storing each one at the slot given by
    /// this call's own vLoop. vLoop is a value parameter, so each call counts on from the index it
    /// was handed.
    /// </summary>
    private void getSelectedChildNodes(TreeNode[] orderedtrc, int vLoop, TreeNode trnode)
    {
        foreach (TreeNode tnsub in trnode.ChildNodes)
        {
            if (tnsub.Checked)
            {
                orderedtrc[vLoop] = tnsub;
                vLoop = vLoop + 1;
                getSelectedChildNodes(orderedtrc, vLoop, tnsub);
            }
        }
    }

    /// <summary>
    /// Checks the root nodes whose value appears in the first rights row's LevelId text, read as a
    /// comma-separated list. Child nodes are not visited.
    /// </summary>
    private void CheckBoxParent()
    {
        //*Get Rights Here *//
        userRightsEventData objCls = new userRightsEventData();
        DataSet ds = new DataSet();
        ds = objCls.SelectLevelRights(gid);
        string LevelIDs = "";

        if (ds != null)
        {
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
            {
                LevelIDs = Convert.ToString(ds.Tables[0].Rows[0]["LevelId"]);
            }
        }

        TreeNodeCollection tnCol = tvLevel.Nodes;
        TreeNode[] trc = new TreeNode[tnCol.Count];
        tnCol.CopyTo(trc, 0);
        foreach (TreeNode tn in trc)
        {
            string[] LevelPermissions = LevelIDs.Split(',');
            foreach (string LevelId in LevelPermissions)
            {
                if (LevelId == tn.Value)
                {
                    tn.Checked = true;
                }
            }
        }
    }

    /// <summary>
    /// Checks tnode when its value is one of the comma-separated ids in LevelIDs. A null node is
    /// ignored, and an unmatched node keeps its state.
    /// </summary>
    private void CheckBoxNodes(TreeNode tnode, string LevelIDs)
    {
        if (tnode != null)
        {
            string[] LevelPermissions = LevelIDs.Split(',');
            foreach (string LevelId in LevelPermissions)
            {
                if (LevelId == tnode.Value)
                {
                    tnode.Checked = true;
                }
            }
        }
    }



    protected void TreeView1_TreeNodeCheckChanged(object sender, TreeNodeEventArgs e)
    {
        Response.Write("test");
    }

    /// <summary>
    /// The order matters: parents must be checked before InsertLevels reads CheckedNodes, and
    /// OrgLevels is refreshed only after the new rights are written.
    /// </summary>
    protected void but_Click(object sender, EventArgs e)
    {
        SelectParentNodes();
        InsertLevels();
        LoadOrgnaisationLevel();

        string csscript = "";
        csscript += "<script language='javascript'>";
        // rm is rebuilt in every Page_Load, so it is available on this postback. The script shows
        // the alert and then replaces the current history entry with the group list page.
        csscript = csscript + "alert('" + rm.GetString("Alert_LevelwiseRightssavedsuccessfully", ci) + "');";
        csscript += "location.replace('TA_UI_Master_groupView.aspx');";
        csscript += "</script>";
        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", csscript, false);
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving, so any changes to the tree's checks are discarded.
        Response.Redirect("TA_UI_Master_groupView.aspx");
    }
}
