/*
 * Checks the modify right for page 15 on every request before anything else, and reads the
 * entrance id on every request, postbacks included. On the first load it builds one row per mapped
 * terminal in each direction and keeps the fetched In and Out DataSets in the session. Save writes
 * only those session DataSets; the dynamic rows are built on the first load only.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>The entrance modify page that the entrance view's Modify opens: the entrance's In and Out terminal rows kept in
/// Session["ds_InTerminals"] / Session["ds_OutTerminals"], a reader list a row whose change EntranceServer.aspx sets in them,
/// Save writes their readers to the entrance's terminal mapping, Back returns to the view without saving.</summary>
public class Masters_TA_UI_Master_EntranceModify : Base.BasePage
{
    protected Label lbl_EntranceMaster, lbl_EntranceName1, lbl_EntranceName;
    protected Table Table1, Table2;
    protected Button btn_save, btn_cancel;
    /// <summary>
    /// Shared by the load and the Save handler.
    /// </summary>
    private EntranceEventData objEntrance = new EntranceEventData();
    private int intEntranceID;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // An empty result means the group lacks the modify right; the redirect ends the response.
        if (new Cls_CheckUser().checkRights(15, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv").Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
        // This is read before the postback return so that the Save and Back handlers have it. A
        // missing id converts to 0.
        intEntranceID = Convert.ToInt32(Request.QueryString["Entrance_Id"]);
        if (IsPostBack)
        {
            return;
        }
        // The resource base name is the one that the login stored in the session.
        ResourceManager rm = new ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        lbl_EntranceMaster.Text = rm.GetString("Masters_Entrance_EntranceMaster", ci);
        lbl_EntranceName1.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        btn_save.Text = rm.GetString("btn_Save", ci);
        btn_cancel.Text = rm.GetString("btn_Back", ci);
        string group = Convert.ToString(Session["UserGroupName"]);
        DataSet ds = objEntrance.SelectEntranceDetailsByIDview(intEntranceID, group);
        if (ds.Tables[0].Rows.Count > 0)
        {
            lbl_EntranceName.Text = Convert.ToString(ds.Tables[0].Rows[0]["Entrance_Name"]);
        }
        // For SuperAdmin the list includes deleted terminals, so their readers can be chosen too.
        DataSet readers = new TerminalEventData().SelectTerminalDetails(group);
        // The stored DataSets are the entrance's mapping rows, which Save later passes back
        // unchanged unless EntranceServer.aspx altered them.
        Session["ds_InTerminals"] = FillTerminals(Table1, "In", rm.GetString("EntranceMaster_In_Terminal", ci), readers);
        Session["ds_OutTerminals"] = FillTerminals(Table2, "Out", rm.GetString("EntranceMaster_Out_Terminal", ci), readers);
    }

    /// <summary>The entrance's terminals of the direction, a row each with its reader list, numbered 1..n as EntranceServer.aspx's ddlno.</summary>
    private DataSet FillTerminals(Table table, string direction, string caption, DataSet readers)
    {
        // The rows carry Reader_Id and Terminal_Name; a direction with no rows adds no table row.
        DataSet ds = objEntrance.SelectEntranceINOUTDetailsByIDview(intEntranceID, direction);
        for (int i = 1; i <= ds.Tables[0].Rows.Count; i++)
        {
            DropDownList ddl = new DropDownList();
            // For example, direction "In" and i = 2 give "ddl_InTerminal2".
            ddl.ID = "ddl_" + direction + "Terminal" + i;
            ddl.DataSource = readers;
            ddl.DataTextField = "Terminal_ReaderID";
            ddl.DataValueField = "Terminal_Id";
            ddl.DataBind();
            // Reader_Id is matched against the Terminal_Id values. A value missing from the list
            // makes setting SelectedValue throw ArgumentOutOfRangeException.
            ddl.SelectedValue = Convert.ToString(ds.Tables[0].Rows[i - 1]["Reader_Id"]);
            // The 1-based row number lets the script address the row, e.g.
            // SetEntranceReader('Out', 3, value) for the third Out terminal.
            ddl.Attributes.Add("onchange", "SetEntranceReader('" + direction + "', " + i + ", this.value)");
            TableCell td = new TableCell();
            td.Controls.Add(new LiteralControl(caption + " " + i + " " + Convert.ToString(ds.Tables[0].Rows[i - 1]["Terminal_Name"]) + " "));
            td.Controls.Add(ddl);
            TableRow tr = new TableRow();
            tr.Cells.Add(td);
            table.Rows.Add(tr);
        }
        return ds;
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        // Both directions are written from the session, whatever the dropdowns show after the
        // postback.
        objEntrance.UpdateEntranceTerminalReaders(intEntranceID, (DataSet)Session["ds_InTerminals"]);
        objEntrance.UpdateEntranceTerminalReaders(intEntranceID, (DataSet)Session["ds_OutTerminals"]);
        Response.Redirect("TA_UI_Master_EntranceView.aspx?Entrance_Id=" + intEntranceID);
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        // Returns without writing, leaving any session changes unsaved.
        Response.Redirect("TA_UI_Master_EntranceView.aspx?Entrance_Id=" + intEntranceID);
    }
}
