/*
 * Shows one entrance read-only and offers modify, back, delete, restore and permanent delete.
 * Page_Load checks rights and loads localized text and stylesheets for the session language. It
 * then reads the entrance id from the query string and fills labels and two grids of numbered
 * terminal labels from the entrance data object. The grids are rebuilt on every request, postbacks
 * included, before the click handlers run, and those handlers act on the id read in Page_Load.
 * Delete actions are refused while the entrance delete check returns a positive count, and restore
 * is refused while its own check does.
 */
#region List of NameSpaces
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using DataAccessLayer;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;
using Base;
#endregion

public partial class Masters_TA_UI_Master_EntranceView : Base.BasePage, IRequiresSessionState
{
    #region Definitions
    ResourceManager rm;
    CultureInfo ci;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    EntranceEventData objEntrance = new EntranceEventData();
    cls_Common objcommon = new cls_Common();
    /// <summary>
    /// Entrance id from the query string Entrance_Id; a missing value converts to 0.
    /// </summary>
    int intEntranceID;
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Taken from Session EmpAutoID and passed with each delete and restore call.
    /// </summary>
    int EmployeeID;
    /// <summary>
    /// Stays empty when the session holds no group name, which the page treats like any group other
    /// than SuperAdmin.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    #endregion

    #region User Defined Functions
    /// <summary>
    /// To handle Postbacks and call the method for processing a page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string strActiveLanguage;
        strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        rm = new ResourceManager(strActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        // Runs before the SuperAdmin check below, so that check can hide restore and permanent
        // delete even when delete rights showed them. A redirect inside UserRights ends the
        // request here.
        UserRights();

        //For loading CSS file
        loadcss();

        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }
        // Only the SuperAdmin group keeps the restore and permanent delete buttons.
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        intEntranceID = Convert.ToInt32(Request.QueryString["Entrance_Id"]);

        // Must follow the group name assignment, because the detail query receives that name. It
        // also runs on postbacks so the dynamic terminal labels exist again.
        FillEntranceDetails();

        btn_modify.Focus();

        // The confirm prompts are set only on the first load, and view state keeps them on
        // postbacks. Each message is placed in single quotes, so translations must not contain
        // one.
        if (!IsPostBack)
        {
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_delete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            objcommon.menu("Device", "15");
        }

        // A positive count from the delete check disables both delete buttons for display.
        int roomCount = objEntrance.CheckEntrance_Delete(intEntranceID);
        if (roomCount > 0)
        {
            btn_delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }

    }

    /// <summary>
    /// Event handler for modify button click.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_modify_Click(object sender, EventArgs e)
    {
        // Passes the same entrance id on to the modify page.
        Response.Redirect("TA_UI_Master_EntranceModify.aspx?Entrance_Id=" + intEntranceID);
    }

    /// <summary>
    /// Event handler for cancel button click.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_Entrance.aspx");
    }

    /// <summary>
    /// Event handler for Delete Button Click.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        // Checked again on click, since the disabled state was only set when the page was drawn.
        int roomCount = objEntrance.CheckEntrance_Delete(intEntranceID);
        if (roomCount > 0)
        {
            Message(rm.GetString("Masters_Entrance_Cannot_Delete", ci));
            return;
        }

        //To Call Delete Method
        objEntrance.deleteEntrances("TemporaryDelete", Convert.ToString(intEntranceID), EmployeeID);
        // Runs after the TemporaryDelete call and sends the user back to the entrance list with
        // the message.
        MessageWithRedirect(rm.GetString("Alert_Entrancedeletedsuccessfully", ci), "TA_UI_Master_Entrance.aspx");
    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        string entrancename = lbl_EntranceName.Text;

        // A positive count from the restore check blocks the restore with a message.
        int intChecked = objEntrance.CheckRestoreEntrance(intEntranceID);

        if (intChecked > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
            return;
        }

        //To Call Restore Method
        objEntrance.deleteEntrances("Restore", Convert.ToString(intEntranceID), EmployeeID);

        // Reached only after the Restore mode of the same deleteEntrances call.
        MessageWithRedirect(rm.GetString("Alert_Entrancerestoredsuccessfully", ci), "TA_UI_Master_Entrance.aspx");
    }


    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        // Same guard as the temporary delete; only the mode string differs in the call that
        // follows.
        int roomCount = objEntrance.CheckEntrance_Delete(intEntranceID);
        if (roomCount > 0)
        {
            Message(rm.GetString("Masters_Entrance_Cannot_Delete", ci));
            return;
        }

        //To Call Delete Method
        objEntrance.deleteEntrances("PermanentDelete", Convert.ToString(intEntranceID), EmployeeID);
        MessageWithRedirect(rm.GetString("Alert_Entrancedeletedsuccessfully", ci), "TA_UI_Master_Entrance.aspx");
    }

    /// <summary>
    /// Fill the Entrance details into the page based on Entrance id
    /// </summary>
    private void FillEntranceDetails()
    {

        DataSet ds_Entrance_Details = new DataSet();
        // The group name is passed with the id; an empty first table leaves every label unchanged.
        ds_Entrance_Details = objEntrance.SelectEntranceDetailsByIDview(intEntranceID, gstrUserGroupName);
        if (ds_Entrance_Details.Tables[0].Rows.Count > 0)
        {

            lbl_OrgLevel.Text = Convert.ToString(ds_Entrance_Details.Tables[0].Rows[0]["Name"]);
            lbl_EntranceName.Text = Convert.ToString(ds_Entrance_Details.Tables[0].Rows[0]["Entrance_Name"]);
            lbl_EntranceDescription.Text = Convert.ToString(ds_Entrance_Details.Tables[0].Rows[0]["Entrance_Description"]);
            lbl_NoOfINTerminals.Text = Convert.ToString(ds_Entrance_Details.Tables[0].Rows[0]["NoOfInTerminals"]);
            // Each count is parsed back from its label text, so the column must hold a number. The
            // grid is built first because the fill step looks up the labels it creates.
            GenerateHtmlTableForInTerminals(Convert.ToInt16(lbl_NoOfINTerminals.Text));
            FillInTerminalValues(Convert.ToInt16(lbl_NoOfINTerminals.Text));
            lbl_NoOfOUTTerminals.Text = Convert.ToString(ds_Entrance_Details.Tables[0].Rows[0]["NoOfOutTerminals"]);
            GenerateHtmlTableForOutTerminals(Convert.ToInt16(lbl_NoOfOUTTerminals.Text));
            FillOutTerminalValues(Convert.ToInt16(lbl_NoOfOUTTerminals.Text));
        }
        ds_Entrance_Details.Dispose();
    }

    /// <summary>
    /// Lays out labels lbl_InTerminal1 to lbl_InTerminalN in rows of three, each showing its number
    /// until FillInTerminalValues replaces the text.
    /// </summary>
    private void GenerateHtmlTableForInTerminals(int inNoOfINTerminals)
    {
        try
        {
            int fixedrow, cols, remtablerows;
            int value = 1;
            int cntr;
            int finalValue;
            fixedrow = inNoOfINTerminals;
            finalValue = inNoOfINTerminals;
            cols = 3;

            // The row count is n divided by three, rounded up, with at least one row: 7 terminals
            // give 7 / 3 + 1 = 3 rows, 6 give 2, and 0 gives 1 row with no cells.
            if (fixedrow >= 1)
            {
                if (fixedrow % cols == 0)      // right number- exact division
                    fixedrow /= cols;
                else
                    fixedrow = fixedrow / cols + 1;
            }
            else
                fixedrow = 1;

            for (remtablerows = 1; remtablerows <= fixedrow; remtablerows++)
            {
                TableRow tr = new TableRow();

                for (cntr = 1; cntr <= cols; cntr++)
                {
                    // Once value passes the terminal count, the remaining columns of the last row
                    // stay empty; with 7 terminals the third row holds only terminal 7.
                    if (value <= finalValue)
                    {
                        TableCell td = new TableCell();

                        Label lbl_in_terminalValue = new Label();
                        lbl_in_terminalValue.ID = "lbl_InTerminal" + value;
                        lbl_in_terminalValue.Text = Convert.ToString(value);
                        lbl_in_terminalValue.CssClass = "form-control";
                        td.CssClass = "col-md-4";
                        // Numbers below 10 get five non-breaking spaces after the caption, and
                        // larger ones get three.
                        if (value < 10)
                        {
                            td.Controls.Add(new LiteralControl(rm.GetString("EntranceMaster_In_Terminal", ci) + " " + value + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"));
                        }
                        else
                        {
                            td.Controls.Add(new LiteralControl(rm.GetString("EntranceMaster_In_Terminal", ci) + " " + value + "&nbsp;&nbsp;&nbsp;"));
                        }

                        td.Controls.Add(lbl_in_terminalValue);
                        tr.Cells.Add(td);
                        tr.CssClass = "row";
                        value++;
                    }
                    Table1.Rows.Add(tr);
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Writes the i-th reader id of the "In" details, in bold, to label i + 1; labels beyond the
    /// returned rows keep their number.
    /// </summary>
    private void FillInTerminalValues(int inNoOfINTerminals)
    {
        try
        {
            DataSet ds_Temerinals = new DataSet();

            ds_Temerinals = objEntrance.SelectEntranceINOUTDetailsByIDview(intEntranceID, "In");

            for (int i = 0; i < inNoOfINTerminals; i++)
            {
                // Guards against a set with no tables or with fewer rows than the stated count.
                if (ds_Temerinals.Tables.Count > 0 && ds_Temerinals.Tables[0].Rows.Count > i)
                {
                    Label lblTerminal = new Label();
                    string IDName = "lbl_InTerminal" + (i + 1);
                    // The id is built the same way as in GenerateHtmlTableForInTerminals, so
                    // terminal 1 maps to lbl_InTerminal1.
                    lblTerminal = (Label)Table1.FindControl(IDName);
                    if (lblTerminal != null)
                    {
                        lblTerminal.Text = "<b>" + Convert.ToString(ds_Temerinals.Tables[0].Rows[i]["Terminal_ReaderID"]) + "</b>";
                    }

                }

            }
        }
        catch (Exception)
        {
            throw;
        }
    }
    /// <summary>
    /// Builds the out grid in Table2 with ids lbl_OutTerminal1 to N, using the same three-column
    /// layout as the in grid.
    /// </summary>
    private void GenerateHtmlTableForOutTerminals(int inNoOfOUTTerminals)
    {
        try
        {
            int fixedrow, cols, remtablerows;
            int value = 1;
            int cntr;
            int finalValue;
            fixedrow = inNoOfOUTTerminals;
            finalValue = inNoOfOUTTerminals;
            cols = 3;

            // Same rounding up as the in grid: 4 terminals give 4 / 3 + 1 = 2 rows.
            if (fixedrow >= 1)
            {
                if (fixedrow % cols == 0)      // right number- exact division
                    fixedrow /= cols;
                else
                    fixedrow = fixedrow / cols + 1;
            }
            else
                fixedrow = 1;

            for (remtablerows = 1; remtablerows <= fixedrow; remtablerows++)
            {
                TableRow tr = new TableRow();

                for (cntr = 1; cntr <= cols; cntr++)
                {
                    if (value <= finalValue)
                    {
                        TableCell td = new TableCell();

                        Label lbl_OutTerminalValue = new Label();
                        lbl_OutTerminalValue.ID = "lbl_OutTerminal" + value;
                        lbl_OutTerminalValue.Text = Convert.ToString(value);
                        lbl_OutTerminalValue.CssClass = "form-control";
                        td.CssClass = "col-md-4";
                        if (value < 10)
                        {
                            td.Controls.Add(new LiteralControl(rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + value + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"));
                        }
                        else
                        {
                            td.Controls.Add(new LiteralControl(rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + value + "&nbsp;&nbsp;&nbsp;"));
                        }
                        td.Controls.Add(lbl_OutTerminalValue);
                        tr.Cells.Add(td);
                        tr.CssClass = "row";
                        value++;
                    }

                    Table2.Rows.Add(tr);

                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Reads the "Out" details and writes the reader id of row i, in bold, to the label numbered i
    /// + 1.
    /// </summary>
    private void FillOutTerminalValues(int inNoOfOUTTerminals)
    {
        try
        {
            DataSet ds_Temerinals = new DataSet();

            ds_Temerinals = objEntrance.SelectEntranceINOUTDetailsByIDview(intEntranceID, "Out");

            for (int i = 0; i < inNoOfOUTTerminals; i++)
            {

                if (ds_Temerinals.Tables.Count > 0 && ds_Temerinals.Tables[0].Rows.Count > i)
                {
                    Label lblTerminal = new Label();
                    string IDName = "lbl_OutTerminal" + (i + 1);
                    lblTerminal = (Label)Table1.FindControl(IDName);
                    if (lblTerminal != null)
                    {
                        lblTerminal.Text = "<b>" + Convert.ToString(ds_Temerinals.Tables[0].Rows[i]["Terminal_ReaderID"]) + "</b>";
                    }

                }
            }
        }
        catch (Exception)
        {
            throw;
        }


    }

    /// <summary>
    /// Fills static captions and button texts from resources, padding the delete, back, restore and
    /// permanent delete texts with two non-breaking spaces.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_EntranceName1.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        lbl_EntranceDescription1.Text = rm.GetString("EntranceMaster_Entrance_Desc", ci);
        lbl_NoOfINTerminals1.Text = rm.GetString("EntranceMaster_NoOfINTerminals", ci);
        lbl_NoOfOUTTerminals1.Text = rm.GetString("EntranceMaster_NoOfOUTTerminals", ci);
        lbl_OrganizationLevel.Text = rm.GetString("UserGroups_OrganizationLevel", ci);
        lbl_EntranceMaster.Text = rm.GetString("Masters_Entrance_EntranceMaster", ci);
        btn_modify.Text = rm.GetString("btn_Modify", ci);
        btn_delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
    }

    /// <summary>
    /// To Have permission for Users
    /// </summary>
    private void UserRights()
    {
        //To Check User Rights
        ds_Checkuser = objCheckUser.checkRights(15, Convert.ToInt32(Session["userGroup_Id"]), "");
        // With no rights row for the user group, the user is sent to the landing page. Otherwise
        // the first row's viewPrv, modifyPrv and deletePrv flags decide access and buttons.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            //To check whether the user has View rights
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                // A view flag that is null or not 1 sends the user back to the entrance list, and
                // Response.Redirect ends the request.
                Response.Redirect("TA_UI_Master_Entrance.aspx");
            }
            //To check whether the user has Edit rights
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                // Modify shows only for a modifyPrv of exactly 1; null or any other value hides
                // it.
                btn_modify.Visible = true;
            }
            else
            {
                btn_modify.Visible = false;
            }
            //To check whether the user has Delete rights
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                // A deletePrv of 1 shows all three delete-related buttons together; Page_Load may
                // still hide restore and permanent delete for groups other than SuperAdmin.
                btn_delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
            else
            {
                btn_delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }

        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Sets the page direction from the Direction resource and switches the stylesheet links
    /// between right-to-left and left-to-right files.
    /// </summary>
    private void loadcss()
    {
        string strActiveLanguage;
        strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        // Rebuilt from the session language the same way as in Page_Load.
        rm = new ResourceManager(strActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // The dir attribute goes on the html element, so it applies to the whole page.
        htmlEntrance.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Only the Resources.Resource_AR language takes the right-to-left files; fonts.css is
        // shared by both branches.
        if (strActiveLanguage == "Resources.Resource_AR")
        {
            //Right to Left CSS file
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build-rtl.css";
        }
        else
        {
            //Left to Right CSS file
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";

            stylebuild.Href = "../bootstrap/font-awesome/css/build.css";
        }

    }

    #endregion
}
