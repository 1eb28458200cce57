/*
 * Shows the organization's levels as a read-only tree with employee counts, plus a table of
 * per-level counts, and exports the hierarchy as an Excel-readable HTML download. Page_Load sets
 * left-to-right or right-to-left styling from the session language. On first load it keeps the
 * query-string group id in session and builds the tree downward from rows with parent id 0. The
 * export flattens the node table into one column per level plus employee rows and names those
 * columns from the level header table. Other helpers tick nodes and their ancestors from
 * comma-separated id lists and save checked levels per group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Text;

public partial class Transactions_PopUp_LevelDetails : Base.BasePage
{
    /// <summary>
    /// The parent-selection helpers leave unchanged any node whose value is listed in sb,
    /// comma-separated.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    userRightsEventData objClass = new userRightsEventData();
    cls_Common objCommon = new cls_Common();
    GetReports levl = new GetReports();
    /// <summary>
    /// Set only on first load from the query string; on postbacks it is 0 again, while the id lives
    /// on in Session["gid"].
    /// </summary>
    int gid;
    ResourceManager rm;
    CultureInfo ci;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // ToString on a missing session value throws, so the page requires an employee id in
        // session.
        int id = int.Parse(Session["EmpAutoID"].ToString());
        rm = new ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
       
        loadcss();
        // The Arabic resource set switches the tree's connector images to a right-to-left folder;
        // loadcss makes the matching stylesheet change.
        if (strActiveLanguage == "Resources.Resource_AR")
        {
            tvLevel.LineImagesFolder = "../dist/img/TreeLineImage_RTL";
        }

        if (!Page.IsPostBack)
        {
            LoadStrings(ci);

            // Passes the localized save-confirmation text to the client SetAlertMessages function
            // once the page loads.
            string strScript = "<script language='javascript'>";
            strScript += "SetAlertMessages('" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("SetAlertMessages", strScript);
            if (Request.QueryString["gid"] != null)
            {
                gid = Convert.ToInt32(Request.QueryString["gid"]);

                System.Data.DataSet dsUserName = new System.Data.DataSet();

                dsUserName = objClass.getUserGroupNameById(gid);

                if (dsUserName != null && dsUserName.Tables.Count > 0)
                {
                    
                    int iCnt = dsUserName.Tables[0].Rows.Count;
                }
                // Stored so postback code such as InsertLevels, which reads Session["gid"], still
                // knows the group.
                Session["gid"] = gid;
            }
           
            // The tree is built only on first load; on postbacks the TreeView keeps its nodes
            // through view state.
            getNodes();
        }
    }
    private void loadcss()
    {

        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        CultureInfo ci1 = Thread.CurrentThread.CurrentCulture;


        // The Arabic resource set gets the -rtl variants of the bootstrap, font-awesome, AdminLTE
        // and custom sheets, and any other language gets the standard ones; fonts.css is shared by
        // both.
        if (strActiveLanguage == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css"; ;
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";

        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";

        }


    }

    private void LoadStrings(CultureInfo ci)
    {


    }
   


    public void getNodes()
    {
        try
        {
            // Table 0 holds the nodes (id, parentid, Name, EmployeeCount); table 1 holds the
            // per-level name and count rows shown in the repeater.
            DataSet ds = levl.SelectLevelwiseEmployeeDetails();

            // No checkboxes are shown and clicking a node does not post back, so the tree is
            // display-only here.
            tvLevel.ShowCheckBoxes = TreeNodeTypes.None;
            tvLevel.CssClass = "custom-treeview";

            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Only root nodes (parentId == 0)
                    if (Convert.ToInt32(dr["parentid"]) == 0)
                    {
                        // Name and count are HTML-encoded before being wrapped in spans, because
                        // node Text renders as markup. For example, name "R&D" with count 4 shows
                        // as R&D followed by (4).
                        TreeNode rootNode = new TreeNode
                        {
                            Text = "<span class='tree-node'>" + HttpUtility.HtmlEncode(Convert.ToString(dr["Name"])) + "</span>" +
                                   "<span class='dashed-line'></span>" +
                                   "<span class='count'>(" + HttpUtility.HtmlEncode(Convert.ToString(dr["EmployeeCount"])) + ")</span>",
                            Value = dr["id"].ToString(),
                            SelectAction = TreeNodeSelectAction.None
                        };

                        // Children are attached before the root is added, so each root enters the
                        // tree with its full subtree.
                        getChildNodes(rootNode, Convert.ToInt32(dr["id"]));
                        tvLevel.Nodes.Add(rootNode);
                    }
                }
            }

            // Load organization counts
            DataTable orgCountsTable = new DataTable();
            orgCountsTable.Columns.Add("LevelName", typeof(string));
            orgCountsTable.Columns.Add("LevelCount", typeof(string));

            // This loop sits outside the null check, so the dataset must exist and carry a second
            // table; otherwise the exception escapes through the rethrow below.
            foreach (DataRow row in ds.Tables[1].Rows)
            {
                string levelName = row["LevelName"].ToString();
                string levelCount = row["LevelCount"].ToString();
                orgCountsTable.Rows.Add(levelName, levelCount);
            }

            rptOrganizationCounts.DataSource = orgCountsTable;
            rptOrganizationCounts.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }


    /// <summary>
    /// Each call reads the dataset again and scans every row of table 0 for rows whose parentId
    /// equals menuNo. It adds each match as a child and recurses into it, building the subtree
    /// depth-first in row order. Parent ids must form a tree, because a cycle would recurse without
    /// end.
    /// </summary>
    public void getChildNodes(TreeNode parent, int menuNo)
    {
        DataSet ds = levl.SelectLevelwiseEmployeeDetails();
        if (ds != null && ds.Tables.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (Convert.ToInt32(dr["parentId"]) == menuNo)
                {
                    TreeNode childNode = new TreeNode
                    {
                        Text = "<span class='tree-node'>" + HttpUtility.HtmlEncode(Convert.ToString(dr["Name"])) + "</span>" +
                               "<span class='dashed-line'></span>" +
                               "<span class='count'>(" + HttpUtility.HtmlEncode(Convert.ToString(dr["EmployeeCount"])) + ")</span>",
                        Value = dr["Id"].ToString(),
                        SelectAction = TreeNodeSelectAction.None
                    };

                    parent.ChildNodes.Add(childNode);

                    // Recursively call for child nodes
                    getChildNodes(childNode, Convert.ToInt32(dr["Id"]));
                }
            }
        }
    }
    
    /// <summary>
    /// Puts the organization levels for the session's group name and level rights into
    /// Session["OrgLevels"]; when no group name is in session, an empty DataSet is stored instead.
    /// </summary>
    private void LoadOrgnaisationLevel()
    {
        cls_master_levels objClass = new cls_master_levels();
        DataSet ds = new DataSet();
        if (Session["UserGroupName"] != null)
        {
            ds = objClass.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
        }
        Session["OrgLevels"] = ds;
    }

    /// <summary>
    /// Rebuilds the group's level rights. Each checked node becomes a row of group id, level id and
    /// the saving employee's id. All existing rights for the group are then deleted before the new
    /// rows are inserted, so the saved set matches the checked nodes.
    /// </summary>
    private void InsertLevels()
    {
        TreeNodeCollection nodeColl = tvLevel.CheckedNodes;
        // Copied to an array first so the rows are built from a fixed snapshot of the checked
        // nodes.
        TreeNode[] nodeList = new TreeNode[nodeColl.Count];
        nodeColl.CopyTo(nodeList, 0);

        DataTable dtSql = new DataTable("Ta_Tbl_LevelRights");
        DataColumn groupid = new DataColumn("GroupId", System.Type.GetType("System.Int32"));
        DataColumn levelid = new DataColumn("LevelId", System.Type.GetType("System.String"));
        DataColumn empid = new DataColumn("emp_id", System.Type.GetType("System.String"));
        dtSql.Columns.Add(groupid);
        dtSql.Columns.Add(levelid);
        dtSql.Columns.Add(empid);
        foreach (TreeNode checkedLevel in nodeList)
        {
            DataRow newRow;
            newRow = dtSql.NewRow() ;
            newRow.BeginEdit();
            newRow["GroupId"] = Convert.ToInt32(Session["gid"]);
            // Node values must be numeric, because each is parsed as an int before being stored in
            // the string LevelId column.
            newRow["LevelId"] = Convert.ToInt32(checkedLevel.Value);
            newRow["emp_id"] = Convert.ToString(Session["EmpAutoID"]);
            newRow.EndEdit();
            dtSql.Rows.Add(newRow);
        }
        objClass.DeleteLevelWiseRights(Convert.ToInt32(Session["gid"]));
        objClass.InsertInto_TATblLevelRights(dtSql);
    }

   

    

    /// <summary>
    /// Walks from tnode up to its root, ticking each node whose value is not in the sb list; a
    /// listed node is left as it is, but the walk still continues upward.
    /// </summary>
    private void selectparentnode(TreeNode tnode)
    {
        if (tnode != null)
        {
            string[] NodeVal = sb.ToString().Split(',');
            int intLoop = 0;
            foreach (string val in NodeVal)
            {
                if (val == tnode.Value)
                {
                    intLoop = 1;
                }
            }
            if (intLoop == 0)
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
    /// For each checked node, applies the same sb test to the node itself and then ticks its
    /// ancestors through selectparentnode, so a checked node ends with its path to the root
    /// checked.
    /// </summary>
    private void SelectParentNodes()
    {
        TreeNodeCollection nodeColl = tvLevel.CheckedNodes;
        TreeNode[] nodeList = new TreeNode[nodeColl.Count];
        nodeColl.CopyTo(nodeList, 0);

        foreach (TreeNode checkedLevel in nodeList)
        {
            string[] NodeVal = sb.ToString().Split(',');
            int intLoop = 0;
            foreach (string val in NodeVal)
            {
                if (val == checkedLevel.Value)
                {
                    intLoop = 1;
                }
            }
            if (intLoop == 0)
            {
                checkedLevel.Checked = true;

            }
            if (checkedLevel != null)
            {
                selectparentnode(checkedLevel.Parent);
            }
        }
    }
    /// <summary>
    /// Used for getting Child Nodes
    /// </summary>
    /// <param name="orderedtrc"></param>
    /// <param name="vLoop"></param>
    /// <param name="trnode"></param>
    private void getSelectedChildNodes(TreeNode[] orderedtrc, int vLoop, TreeNode trnode)
    {
        foreach (TreeNode node in trnode.ChildNodes)
        {
            if (node.Checked)
            {
                // Checked children are stored starting at index vLoop and their checked
                // descendants are visited depth-first; unchecked children and their subtrees are
                // skipped. orderedtrc must be large enough for every stored node.
                orderedtrc[vLoop] = node;
                vLoop++;
                getSelectedChildNodes(orderedtrc, vLoop, node);
            }

        }
    }

    /// <summary>
    /// Used for Checkbox Parent 
    /// </summary>
    private void CheckBoxParent()
    {
        userRightsEventData objUI = new userRightsEventData();
        DataSet ds1 = new DataSet();
        // Reads the group's saved levels, held as one comma-separated LevelId string in the first
        // row, and ticks each top-level node whose value appears in it; child nodes are not
        // compared. Uses the gid field, which holds the query-string id only during first load.
        ds1 = objUI.SelectLevelRights(gid);
        if (ds1 != null && ds1.Tables.Count > 0)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {
                if (ds1.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                {

                    string Levels = Convert.ToString(ds1.Tables[0].Rows[0]["LevelId"]);


                    TreeNodeCollection nodeColl = tvLevel.Nodes;
                    TreeNode[] nodeList = new TreeNode[nodeColl.Count];
                    nodeColl.CopyTo(nodeList, 0);

                    foreach (TreeNode levelNode in nodeList)
                    {
                        string[] LevelIDs = Levels.Split(',');
                        foreach (string LevelID in LevelIDs)
                        {
                            if (LevelID == levelNode.Value)
                            {
                                levelNode.Checked = true;
                            }
                        }
                    }
                }
            }
        }
        
    }
    /// <summary>
    /// Used for CheckBox Nodes
    /// </summary>
    /// <param name="tnode"></param>
    private void CheckBoxNodes(TreeNode tnode, string LevelIDs)
    {
        if (tnode != null)
        {
            // Ticks tnode when its value equals one of the comma-separated ids. Matching is exact
            // string comparison, so "5" does not match " 5".
            string[] LevelIDList = LevelIDs.Split(',');
            foreach (string LevelID in LevelIDList)
            {
                if (LevelID == tnode.Value)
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
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_groupView.aspx");
    }
    protected void but_Click(object sender, EventArgs e)
    {
      // Table 2 holds the nodes to export (id, parentID, name, EmployeeCount, levelId,
      // EmployeeIds) and table 1 the level headers; each line fetches the dataset separately.
      DataTable table= levl.SelectLevelwiseEmployeeDetails().Tables[2];
        DataTable dtHeader = levl.SelectLevelwiseEmployeeDetails().Tables[1];
        DataTable tsema = levl.SelectLevelwiseEmployeeDetailsExport().Tables[0];

        // Determine the maximum nesting depth
        int maxDepth = GetMaxDepth(dtHeader);


        // Create a flattened table with dynamic columns
        DataTable flattenedTable = CreateFlattenedDataTable(maxDepth, dtHeader);

        // Flatten the hierarchical data
        FlattenData(table, flattenedTable, maxDepth, dtHeader);

        // Export the flattened table to Excel

        ExportToExcel(flattenedTable);
       
    }


    private int GetMaxDepth(DataTable sourceDt)
    {
        // Returns the largest levelId in the header table and never goes below 1. For example,
        // levelIds 1, 2, 3 give 3, and an empty table gives 1.
        int max_each_level = 1;

        foreach (DataRow row in sourceDt.Rows)
        {
            int levelId = Convert.ToInt32(row["levelId"]);
            if (levelId > max_each_level)
                max_each_level = levelId;
        }

        return max_each_level;
    }



    // Create a flattened DataTable with dynamic columns
    private DataTable CreateFlattenedDataTable(int maxDepth, DataTable dtHeader)
    {
        DataTable flattenedTable = new DataTable();

        // Columns are Level1..LevelN followed by Employee Count and Employee ID. For example,
        // maxDepth 3 gives Level1, Level2, Level3, Employee Count, Employee ID.
        for (int i = 1; i <= maxDepth; i++)
        {
            flattenedTable.Columns.Add("Level" + i);
        }
        flattenedTable.Columns.Add("Employee Count");
        flattenedTable.Columns.Add("Employee ID");
        return flattenedTable;
    }

    // Flatten hierarchical data into the new DataTable
    private void FlattenData(DataTable sourceDt, DataTable flattenedDt, int maxDepth, DataTable dtHeader)
    {
        // Maps each node id to the flattened row made for it, so a child can copy its ancestors'
        // names. A parent must appear earlier in the source rows; otherwise the child's ancestor
        // columns stay empty.
        Dictionary<int, DataRow> parentLookup = new Dictionary<int, DataRow>();

        foreach (DataRow row in sourceDt.Rows)
        {
            int id = Convert.ToInt32(row["id"]);
            int parentID = Convert.ToInt32(row["parentID"]);
            string name = row["name"].ToString();
            int employeeCount = Convert.ToInt32(row["EmployeeCount"]);
            int levelId = Convert.ToInt32(row["levelId"]);
            DataRow newRow = flattenedDt.NewRow();
            // Each row's levelId must be between 1 and maxDepth, because only those Level columns
            // exist and a missing column throws.
            newRow["Level"+levelId] = name;
            // Dynamically find parent node and place the child under its correct level
            if (parentLookup.ContainsKey(parentID))
            {
                // Example: parent id 2 has Level1 "Head Office" and Level2 "Sales". A child id 5
                // at levelId 3 named "North" gets Level1 "Head Office", Level2 "Sales" and Level3
                // "North".
                DataRow parentRow = parentLookup[parentID];

                // Check each level from the parent and assign it accordingly
                for (int level = 1; level < levelId; level++) // Loop through previous levels
                {
                    if (parentRow["Level" + level] != DBNull.Value)
                    {
                        newRow["Level" + level] = parentRow["Level" + level];
                    }
                }
            }

            newRow["Employee Count"] = employeeCount;

            // A node with employees is followed by one row per id in EmployeeIds, split on ", ",
            // and each such row fills only the Employee ID column. For example, "E1, E2" adds two
            // rows under the node row. Zero-count nodes add only their own row.
            if (employeeCount != 0)
            {

                flattenedDt.Rows.Add(newRow);
                // Only node rows go into parentLookup; employee rows are never used as parents.
                parentLookup[id] = newRow;

                string[] values = Convert.ToString(row["EmployeeIds"]).Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string value in values)
                {

                    DataRow newEmployeeRow = flattenedDt.NewRow();


                    newEmployeeRow["Employee ID"] = value;

                    flattenedDt.Rows.Add(newEmployeeRow);
                }
            }
            else
            {

                flattenedDt.Rows.Add(newRow);
                parentLookup[id] = newRow;
            }
        }

        // Level columns are renamed in order from the header rows' levelName values, so Level1
        // takes row 0's name. This needs at least as many Level columns as header rows, which
        // holds when the largest levelId is at least the row count.
        for (int i = 1; i <= dtHeader.Rows.Count; i++)
        {
            flattenedDt.Columns["Level" + i].ColumnName = Convert.ToString(dtHeader.Rows[i-1]["levelName"]);
        }

    }

    /// <summary>
    /// Builds an HTML document that Excel opens as a worksheet. The Office namespace and the
    /// conditional XML block name the sheet, and the styles set borders and header colors. The
    /// table has a title, a timestamp row, a blank row, one header cell per column and one cell per
    /// value, all HTML-encoded.
    /// </summary>
    private void ExportToExcel(DataTable dt)
    {
        StringBuilder sb = new StringBuilder();

        // HTML Header
        string head = @"<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>";
        head += "<HEAD><meta charset='utf-8'><style type=\"text/css\">";

        // Add HTML and CSS styling for better title and table appearance
        head += "table { border-collapse: collapse; width: 100%; table-layout: fixed; }";
        head += "th, td { border: 1px solid black; padding: 8px; font-size: 11pt; text-align: center; }";
        head += "th { background-color: #00B0F0; color: white; font-weight: bold; }";
        head += ".header-title { font-size: 16pt; font-weight: bold; color: #ffffff; background-color: #0073e6; text-align: center; padding: 10px; }";




        head += ".style0{color:#000000;font-size:11.0pt;font-weight:400;font-style:normal;text-decoration:none;" +
    "font-family:Calibri;mso-font-charset:134;border:none;mso-protection:locked visible;" +
    "mso-style-name:'Normal';mso-style-id:0;}";
        head += "td{mso-style-parent:style0;padding-top:1px;padding-right:1px;padding-left:1px;" +
    "mso-ignore:padding;color:#000000;font-size:11.0pt;font-weight:400;font-style:normal;" +
    "text-decoration:none;font-family:Calibri;mso-font-charset:134;border:none;" +
    "mso-protection:locked visible;}";


        head += ".xl65{mso-style-parent:style0;text-align:center;white-space:normal;font-size:14.0pt;" +
    "font-weight:700;mso-generic-font-family:auto;mso-font-charset:134;border:.5pt solid windowtext;}";

        head += ".xl66{ mso - style - parent:style0; text - align:center; white - space:normal; " +
    "font - size:16.0pt; mso - font - charset:134; border: .5pt solid windowtext;}";

        head += ".xl67{mso-style-parent:style0;text-align:center;white-space:normal;font-size:12.0pt;" +
    "font-weight:700;mso-generic-font-family:auto;mso-font-charset:134;" +
    "\tborder:.5pt solid windowtext;}";

        head += ".xl68{ mso - style - parent:style0; text - align:center; white - space:normal; mso - pattern:auto none; " +
                "background:#00B0F0;color:#F2F2F2;font-size:12.0pt;font-weight:700;mso-font-charset:134;" +
    "border:.5pt solid windowtext;}";

        head += ".xl69{mso-style-parent:style0; text - align:center;white-space:normal;mso-pattern:autonone;" +
                       "background:#00B0F0;color:#F2F2F2;font-size:12.0pt;font-weight:700;mso-font-charset:134;" +
    "border:.5ptsolidwindowtext;}";

        head += ".xl70{mso-style-parent:style0;white-space:normal;mso-font-charset:134;border:.5pt solid windowtext;}";

        head += ".xl71{mso-style-parent:style0;mso-number-format:'dd\\-mm\\-yyyy';white-space:normal;" +
    "mso-font-charset:134;border:.5pt solid windowtext;}";

        head += "td{ mso - style - parent:style0; padding - top:1px; padding - right:1px; padding - left:1px; " +
    "mso - ignore:padding; color:#000000;font-size:11.0pt;font-weight:400;font-style:normal;" +
    "text-decoration:none;font-family:Calibri;mso-font-charset:134;border:none;" +
    "mso-protection:locked visible;}";

        head += "--></style>";

        // Excel Worksheet Settings
        head += @"<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet>";
        head += "<x:Name>Organization Levels Details</x:Name><x:WorksheetOptions><x:Print><x:ValidPrinterInfo/>";
        head += "</x:Print></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook>";
        head += "</xml><![endif]--></HEAD><body>";

        sb.Append(head);

        // Define the number of columns
        int colCount = dt.Columns.Count;

        // Table Header with Title, Timestamp, and Column Headers
        sb.AppendFormat("<table width='100%'>");
        // colspan equals the column count, so the title, timestamp and spacer rows span the full
        // table width.
        sb.AppendFormat("<tr><td colspan='{0}' class='header-title'>Organization Level Details</td></tr>", colCount);
        sb.AppendFormat("<tr><td colspan='{0}' style='font-size: 12pt; font-weight: bold;'>Generated On: {1}</td></tr>",
            colCount, DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss"));
        sb.AppendFormat("<tr><td colspan='{0}'>&nbsp;</td></tr>", colCount);

        // Column Headers
        sb.Append("<tr>");
        foreach (DataColumn column in dt.Columns)
        {
            sb.AppendFormat("<th class='xl68' style='width: 150px; padding: 8px; text-align: center;'>{0}</th>", HttpUtility.HtmlEncode(column.ColumnName));
        }
        sb.Append("</tr>");

        // Data Rows
        foreach (DataRow row in dt.Rows)
        {
            sb.Append("<tr>");
            foreach (var item in row.ItemArray)
            {
                // DBNull cells render as empty text, so employee rows show blanks in every level
                // column.
                sb.AppendFormat("<td class='xl70' style='text-align: left; padding: 6px; border: .5pt solid windowtext;'>{0}</td>", HttpUtility.HtmlEncode(item.ToString()));
            }
            sb.Append("</tr>");
        }

        sb.Append("</table>");
        sb.Append("</body>");
        sb.Append("</html>");

        // **Export the Excel file**
        Response.Clear();
        Response.Buffer = true;
        Response.Charset = "";
        // The Excel content type and attachment disposition make the browser download the HTML as
        // OrganizationLevelDetails.xls; Response.End then stops the page so nothing else is
        // appended.
        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("content-disposition", "attachment;filename=OrganizationLevelDetails.xls");
        Response.Write(sb.ToString());
        Response.Flush();
        Response.End();
    }
}
