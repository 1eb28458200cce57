/*
 * Lists terminals in gv_Terminal and handles soft delete, restore, permanent delete and a device
 * sync, with buttons and columns shown or hidden from the group's rights. Page_Load loads
 * resources and labels, applies rights, enables the sync button when an RDBMS data type exists,
 * and rebinds the grid on every request. Sync reads devices from each qualifying stored connection
 * into a table kept in Session["DataDeviceTerminal"] and shows it in a popup grid.
 * GetSelectedRecords inserts the checked devices if the license still has room. The license limit
 * is parsed from a .lic file in ../LicenseFile by TerminalCount and CheckNoOfTerminalForLicense.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Threading;


#endregion NameSpaces

public partial class Masters_TA_UI_Master_Terminal : Base.BasePage
{

    #region Procedures

    LeaveEventData objLeave = new LeaveEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
    TerminalEventData objTerminalEventData = new TerminalEventData();

    TerminalDatatypeEventData objTerminalDatatype = new TerminalDatatypeEventData();


    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// The delete, restore and permanent delete handlers append to strScript with +=, so it holds
    /// only what the current request's handler added.
    /// </summary>
    string strScript = string.Empty;
    #endregion Procedures

    #region Event_handles

    /// <summary>
    /// rm and ci are set in Page_Load and used by every alert and label in later handlers; the
    /// row-created handler sets them again itself.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private int EmployeeID;
    private string source_Language;
    //===============
    // PAGE LOAD
    //===============
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        //===============
        //GET THEME COLOR FROM PROFILE
        //===============
        gv_Terminal.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        //===============
        //GET CURRENT CULTURE
        //===============
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);

        //===============================
        //create instance for culture specific resources
        //===============================
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        //===============
        //Page title from Site Master
        //===============
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        //===============
        //Loads Labels
        //===============
        LoadStrings(ci);

        //===============
        //STORE ID IN A SESSION VARIABLE
        //===============
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        //==============
        //ALERT MESSAGE
        //==============
        string strMessage = "";
        strMessage += "<script language='javascript'>";

        // Passes five localized messages to the client-side RestoreAlert function in one call, so
        // the browser has them before any restore button is used.
        strMessage = strMessage + "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strMessage += "</script>";

        // A second registration under the same key in one request is ignored, so only this first
        // script is kept.
        Page.RegisterStartupScript("RestoreAlert", strMessage);



        //==============
        // DELETE, RESTORE & PERMANENT_DELETE BUTTON VISIBLITY
        //===================

        UserRights();

        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }

        // This has to follow UserRights, which may have just made Restore and Permanent Delete
        // visible; every group other than SuperAdmin loses them here regardless of its delete
        // right.
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        if (!Page.IsPostBack)
        {

            // Page checks and menu setup run only on the first load, not on postbacks.
            CheckPages(224);
            objcommon.menu("Terminal", "224");
        }

        DataSet ds = new DataSet();
        ds = objTerminalDatatype.Select_TerminalDatatype(Convert.ToString(Session["UserGroupName"]));

        // The loop only turns the sync button on, stopping at the first RDBMS row; nothing here
        // turns it off.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (Convert.ToString(dr["FileType"]) == "RDBMS")
            {
                btnsync.Enabled = true;
                break;

            }
        }


        // The grid is rebound on every load, postbacks included, so the click handlers that run
        // afterwards see current data.
        BindGridView();

        btn_add.Focus();
    }

    protected void btnsync_Click(object sender, EventArgs e)
    {
        string sqlcon = string.Empty;
        DataSet myds = new DataSet();
        DataSet myds1 = new DataSet();
        myds = objTerminalDatatype.Select_TerminalDatatype(Convert.ToString(Session["UserGroupName"]));
        DataSet tpds = new DataSet();
        int license = TerminalCount();
        int terCount = objTerminalDatatype.intTerminalCreationCount();
        // Remaining room is the licensed count minus terminals already created; with a limit of 10
        // and 7 created, the label shows 10 - 7 = 3.
        license = license - terCount;
        divNoOfTer.Style.Add("color", "Green");
        lblNoOfTerminal.Text = rm.GetString("lbl_NoofTerminalscanbeadd", ci) + license;

        System.Data.DataTable dt = new System.Data.DataTable();
        DataColumnCollection columns = dt.Columns;
        // Columns added without a type default to string, which is why every value below is
        // converted with Convert.ToString.
        columns.AddRange(new DataColumn[3] { new DataColumn("nReaderIdn"), new DataColumn("sName"), new DataColumn("DataType") });
        foreach (DataRow drow in myds.Tables[0].Rows)
        {
            // Only undeleted RDBMS data types whose BrandId is 3 are read; IsDeleted is compared
            // to the string form of a bool.
            if (Convert.ToString(drow["FileType"]) == "RDBMS" && Convert.ToInt32(drow["BrandId"]) == 3 && Convert.ToString(drow["IsDeleted"]) == "False") //bio STAR 1 (default sqlserver)
            {
                // The stored connection string is decrypted before use, and each matching data
                // type adds its devices to the same table.
                sqlcon = Encryption.Decrypt(Convert.ToString(drow["ConnectionString"]), "");
                tpds = objTerminalDatatype.Select_DeviceFromBiostar(sqlcon);
                // The Tables.Count check skips a source whose query returned no table instead of
                // failing on Tables[0].
                if (tpds.Tables.Count > 0)
                {
                    foreach (DataRow tprow in tpds.Tables[0].Rows)
                    {
                        DataRowCollection cs = dt.Rows;
                        cs.Add(Convert.ToString(tprow["nReaderIdn"])
                             , Convert.ToString(tprow["sName"])
                             , Convert.ToString(tprow["DataType"]));
                    }
                }
            }
        }

        gvDeviceList.DataSource = dt;
        gvDeviceList.DataBind();
        // The table is kept in Session so paging and the over-limit path can rebind the popup grid
        // without querying the devices again.
        Session["DataDeviceTerminal"] = dt;

        {
            string script = string.Empty;
            script += "<script language='javascript'>";
            script += "ShowPopup();";
            script += "</script>";
            // ShowPopup is called on the client so the device list opens after this postback.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", script, false);
        }
    }
    /// <summary>
    /// Rebinds the popup grid from the Session copy; if that copy is missing, the grid is bound to
    /// null and shows no rows. The popup is opened again after the postback.
    /// </summary>
    private void FillDeviceList()
    {
        DataTable dt = new DataTable();
        dt = (DataTable)Session["DataDeviceTerminal"];
        if (dt != null && dt.Rows.Count > 0)
        {
            gvDeviceList.DataSource = dt;
            gvDeviceList.DataBind();
        }
        else
        {
            gvDeviceList.DataSource = dt;
            gvDeviceList.DataBind();
        }
        string script = string.Empty;
        script += "<script language='javascript'>";
        script += "ShowPopup();";
        script += "</script>";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", script, false);
    }
    /// <summary>
    /// Collects the checked rows of the popup grid into a table, counts them, and compares that
    /// count with the license room left. For example, a limit of 10 with 8 terminals created leaves
    /// 2, so checking 3 devices gives the alert and nothing is inserted.
    /// </summary>
    protected void GetSelectedRecords(object sender, EventArgs e)
    {
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        System.Data.DataTable dt = new System.Data.DataTable();

        DataColumnCollection columns = dt.Columns;
        columns.AddRange(new DataColumn[3] { new DataColumn("nReaderIdn"), new DataColumn("sName"), new DataColumn("DataType") });
        var nReaderIdn = new Label();

        var sName = new Label();

        var DataType = new Label();

        int count = 0;
        int license = TerminalCount();

        foreach (GridViewRow row in gvDeviceList.Rows)
        {
            if (row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's template has to contain chkSelected, lblReaderId, lblName and
                // lblDataType, since the casts below read them by ID.
                CheckBox chkSelected = (CheckBox)row.FindControl("chkSelected");
                if (chkSelected.Checked)
                {
                    nReaderIdn = (Label)row.FindControl("lblReaderId");

                    sName = (Label)row.FindControl("lblName");

                    DataType = (Label)row.FindControl("lblDataType");

                    DataRowCollection cs = dt.Rows;
                    cs.Add(nReaderIdn.Text
                        , sName.Text
                        , DataType.Text);


                    count++;
                }
            }
        }
        int terCount = objTerminalDatatype.intTerminalCreationCount();
        license = license - terCount;

        {
            // The limit check covers the whole selection, so no device is inserted when it fails.
            if (license < count)
            {
                divNoOfTer.Style.Add("color", "Red");
                string strMessage = "";
                strMessage = "<script language='javascript' type='text/javascript'>";
                strMessage = strMessage + "alert('" + rm.GetString("Aleart_TerminalSyncexceeds", ci) + "');ShowPopup();";
                strMessage += " </script>";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strMessage, false);

                System.Data.DataTable dtDevices = new System.Data.DataTable();

                // The Session copy rebinds the list, so the popup still shows every device after
                // the alert.
                dtDevices = (DataTable)Session["DataDeviceTerminal"];


                gvDeviceList.DataSource = dtDevices;
                gvDeviceList.DataBind();
                return;
            }
            else
            {
                // With nothing checked, count is 0, this branch is taken, and no insert or message
                // follows.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow read in dt.Rows)
                    {

                        // The reader id is passed as both of the first two arguments; DataType
                        // text must parse as an integer or Convert.ToInt32 throws.
                        objTerminalEventData.InsertTerminalDetails(Convert.ToString(read["nReaderIdn"]), Convert.ToString(read["nReaderIdn"]), Convert.ToString(read["sName"]), Convert.ToInt32(read["DataType"]), EmployeeID);
                    }
                    divNoOfTer.Style.Add("color", "Green");
                    string Strmess = "";
                    Strmess += "<script language='javascript'>";
                    Strmess = Strmess + "alert('" + rm.GetString("Aleart_TerminalSyncComplete", ci) + "');";
                    // Reloading the page after the alert rebinds the main grid with the new
                    // terminals.
                    Strmess += "location.replace('TA_UI_Master_Terminal.aspx');";
                    Strmess += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", Strmess, false);
                }
            }
        }
    }


    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TerminalAdd.aspx");
    }

    //================
    // CANCEL BUTTON 
    //================
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TerminalList.aspx");

    }

    //====================
    // DELETE BUTTON 
    //====================
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // hdnSelectRow holds the selected terminal ids as one comma-separated string filled on
            // the client.
            string[] selectedValues = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (int i = 0; i < selectedValues.Length; i++)
            {
                // Every selected id is checked before anything is deleted, so one mapped terminal
                // cancels the whole delete and clears the selection.
                int rec = objTerminalEventData.GetTerminalMappingCount(Convert.ToInt32(selectedValues[i]));

                if (rec > 0)
                {
                    Message(rm.GetString("Master_Terminal_Reader_Delete", ci));
                    hdnSelectRow.Value = "";
                    return;
                }
            }
            // The full comma-separated string goes to DeleteTerminals in one call, unlike restore
            // and permanent delete, which go id by id.
            objTerminalEventData.DeleteTerminals(hdnSelectRow.Value, EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");
        }
        else
        {
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";

            Page.RegisterStartupScript("DelAlert1", strScript);
        }

    }

    //=================
    // RESTORE_BUTTON
    //=================

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] selectedValues = objLeave.commaStringToArray(hdnSelectRow.Value);

            for (int i = 0; i < selectedValues.Length; i++)
            {
                // Checks, license test and restore run per id inside one loop, so ids before a
                // failing one stay restored when the handler returns early.
                int intDuplicateCount = objTerminalEventData.CheckRestoreTerminal(Convert.ToInt32(selectedValues[i]));

                if (intDuplicateCount > 0)
                {
                    Message(rm.GetString("Message_Cannot_Restore", ci));
                    gv_Terminal.DataBind();
                    hdnSelectRow.Value = "";

                    return;
                }
                // The license is re-read for each id, so each restore is judged against the count
                // left by the restores before it. A false result returns silently here because
                // CheckNoOfTerminalForLicense has already registered its own alert.
                bool boolLicenseRestore = CheckNoOfTerminalForLicense();

                if (boolLicenseRestore == true)
                {
                    objTerminalEventData.RestoreTerminals(selectedValues[i], EmployeeID);
                }
                else
                    return;
            }
            //===================
            // RESTORE
            //===================
        

            MessageWithRedirect(rm.GetString("Alert_Terminalrestoredsuccessfully", ci), "TA_UI_Master_Terminal.aspx");

        }
        else
        {
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";

            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    //=================
    // PERMANENT DELETE
    //=================

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] selectedValues = objLeave.commaStringToArray(hdnSelectRow.Value);

            //Delete Record
            for (int i = 0; i < selectedValues.Length; i++)
            {
                // Unlike the soft delete, this path does not check terminal mappings before
                // deleting.
                objTerminalEventData.PermanentDeleteTerminals(selectedValues[i], EmployeeID);

            }
            //Display Save Message
            MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");
        }
        else
        {
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";

            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    #endregion Event_Handles

    #region Functions 
    //===========================
    //TO GET THE TERMINAL COUNT IN LICENSE FILE
    //===========================
    private int TerminalCount()
    {
        // Returns the licensed terminal count: 5 when ../LicenseFile holds no .lic file, 1 when
        // decryption fails, otherwise the parsed value.
        DemoVersion ObjDemo = new DemoVersion();
        int terminalCount = 0;

        string[] FileList = System.IO.Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");
        int intFileCount = FileList.Length;

        if (intFileCount > 0)
        {
            // Uses the last path in the array GetFiles returns.
            string strFileName = System.Convert.ToString(FileList[intFileCount - 1]);//--Get the File name of the last created file.

            FileStream fsLic = new FileStream(strFileName, System.IO.FileMode.Open);
            StreamReader srLic = new StreamReader(fsLic);
            string strLicenseText = srLic.ReadToEnd();
            srLic.Close();
            fsLic.Close();

            string strLicoutput = String.Empty;
            try
            {
                strLicoutput = Encryption.Decrypt(strLicenseText, "");
            }
            catch
            {
                string strMessage1 = "";
                strMessage1 = "<script language='javascript' type='text/javascript'>";
                strMessage1 = strMessage1 + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                strMessage1 = strMessage1 + "location.href='../Index.aspx';";
                strMessage1 = strMessage1 + " </script>";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strMessage1, false);
                // The failure path returns 1 so callers still get a number, while the registered
                // script alerts and sends the browser to ../Index.aspx.
                return 1;
            }

            String[] strLicenseDetails = strLicoutput.Split(new Char[] { '#' });
            string strActualInfo = Convert.ToString(strLicenseDetails[0]);
            String[] strMod;
            strMod = strActualInfo.Split(new Char[] { ',' });
            // The decrypted text is split on '#', its first part on ',', and the ninth field
            // (index 8) is read as the terminal count; with "a,b,c,d,e,f,g,h,25" that is 25. A
            // first part with fewer than nine fields throws IndexOutOfRangeException.
            int intNumofTerminal = Convert.ToInt32(strMod[8]);
            terminalCount = intNumofTerminal;
            return terminalCount;
        }
        return 5;
    }

    #region Grid_Function changes
    //===================
    // Bind the data to grid
    //===================

    public void BindGridView()
    {
        DataSet ds = new DataSet();
        // Loads terminals for the session's user group; the same data feeds the grid and the id
        // list below.
        ds = objTerminalEventData.SelectTerminalDetails(Convert.ToString(Session["UserGroupName"]));
        gv_Terminal.DataSource = ds;
        gv_Terminal.DataBind();

        String strAllIds = string.Empty;

        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            // Column 0 of each row is joined with a trailing comma, so ids 4, 7 and 9 build
            // "4,7,9,".
            strAllIds = strAllIds + Convert.ToString(ds.Tables[0].Rows[i][0]) + ",";
        }

        if (strAllIds != string.Empty && strAllIds != null)
        {
            // Drops the trailing comma, giving "4,7,9"; with no rows the hidden field keeps
            // whatever value it had.
            strAllIds = strAllIds.Substring(0, strAllIds.Length - 1);
            hdnGetAllid.Value = Convert.ToString(strAllIds);
        }
    }
    #endregion

    // DELETE FUNCTION
    //================

    private string CheckDelete()
    {
        string return1 = string.Empty;


        return return1;
    }

    //=============
    // LOAD STRINGS
    //=============
    private void LoadStrings(CultureInfo ci)
    {
        lbl_TerminalMaster.Text = rm.GetString("Masters_Terminal_TerminalMaster", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = rm.GetString("btn_Back", ci);
        btn_Restore.Text = rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);

        // Grid columns are addressed by position, so reordering them in markup requires changing
        // these indexes and those in UserRights.
        gv_Terminal.Columns[2].Caption = rm.GetString("TerminalMaster_Terminal_Id", ci);
        gv_Terminal.Columns[3].Caption = rm.GetString("TerminalMaster_Terminal_Name", ci);
        gv_Terminal.Columns[4].Caption = rm.GetString("TerminalMaster_Terminal_Desc", ci);
        gv_Terminal.Columns[5].Caption = rm.GetString("TerminalDataType_RawDataFormat", ci);


        lblDataView.Text = rm.GetString("lblDataView", ci);
        btnsync.Text = "&nbsp;&nbsp;" + rm.GetString("lbl_DeviceDataSync", ci);
        lblDeviceList.Text = rm.GetString("lbl_DeviceDataSync", ci);
        gvDeviceList.Columns[1].HeaderText = rm.GetString("TerminalMaster_Terminal_Name", ci);
        gvDeviceList.Columns[2].HeaderText = rm.GetString("TerminalMaster_Terminal_Desc", ci);
    }


    //===============
    //SECURITY
    //===============

    private void UserRights()
    {

        // Only the first returned row's flags are used; a flag that is DBNull or not 1 hides the
        // matching button or column.
        ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;

            }
            else
            {
                btn_add.Visible = false;

            }
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                gv_Terminal.Columns[1].Visible = true;

                btn_Delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
                gv_Terminal.Columns[1].Visible = true;
                gv_Terminal.Columns[8].Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                gv_Terminal.Columns[1].Visible = false;
                gv_Terminal.Columns[8].Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                gv_Terminal.Columns[7].Visible = true;
            }
            else
            {
                gv_Terminal.Columns[7].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {

                gv_Terminal.Columns[6].Visible = true;
            }
            else
            {
                gv_Terminal.Columns[6].Visible = false;
            }

        }
        else
        {
            // No rights row for the group sends the user to the landing page, and
            // Response.Redirect ends the rest of this response.
            Response.Redirect("MasterLandingPage.aspx");
        }

    }
    #endregion Functions

    //==============================
    // EDIT 
    //==============================

    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton lnkBtn = sender as LinkButton;
        // The terminal id is carried in the link button's CommandName.
        int intTerminalId = Convert.ToInt32(lnkBtn.CommandName);
        Response.Redirect("TA_UI_Master_TerminalModify.aspx?Terminal_Id=" + intTerminalId);
    }

    //================
    //DELETE
    //===============

    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton lnkBtn = sender as LinkButton;
        int intTerminalId = Convert.ToInt32(lnkBtn.CommandName);

        // The row-level delete uses the same mapping check as the bulk delete, but then deletes
        // the terminal permanently rather than marking it deleted.
        int rec = objTerminalEventData.GetTerminalMappingCount(intTerminalId);

        if (rec > 0)
        {
            Message(rm.GetString("Master_Terminal_Reader_Delete", ci));
            return;
        }

        objTerminalEventData.PermanentDeleteTerminals(Convert.ToString(intTerminalId), EmployeeID);
        //Display Save Message

        MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");
    }

    //===========================
    // TO CHECK LICENSE CRITERIA -- TERMINAL CREATION
    //===========================
    private bool CheckNoOfTerminalForLicense()
    {
        // Reads the same license field as TerminalCount and passes it to
        // RestoreCheckTerminalCreation; true allows the restore, false registers an alert. Missing
        // license files allow it, and a decryption failure blocks it.
        DemoVersion ObjDemo = new DemoVersion();
        bool restTer = false;
        string[] FileList = System.IO.Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");
        int intFileCount = FileList.Length;

        if (intFileCount > 0)
        {
            string strFileName = System.Convert.ToString(FileList[intFileCount - 1]);//--Get the File name of the last created file.

            FileStream fsLic = new FileStream(strFileName, System.IO.FileMode.Open);
            StreamReader srLic = new StreamReader(fsLic);
            string strLicenseText = srLic.ReadToEnd();
            srLic.Close();
            fsLic.Close();

            string strLicoutput = String.Empty;
            try
            {
                strLicoutput = Encryption.Decrypt(strLicenseText, "");

            }
            catch
            {
                string strMessage = "";
                strMessage = "<script language='javascript' type='text/javascript'>";
                strMessage = strMessage + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                strMessage = strMessage + "location.href='../Index.aspx';";
                strMessage = strMessage + " </script>";
                Page.RegisterStartupScript("AlertLicInfoNotCorrect", strMessage);
                return false;
            }

            String[] strLicenseDetails = strLicoutput.Split(new Char[] { '#' });
            string strActualInfo = Convert.ToString(strLicenseDetails[0]);
            String[] strMod;
            strMod = strActualInfo.Split(new Char[] { ',' });
            int intNumofTerminal = Convert.ToInt32(strMod[8]);

            restTer = ObjDemo.RestoreCheckTerminalCreation("License", intNumofTerminal);
            if (restTer)
            {
                return true;
            }
            else
            {
                string strScript = "<script language='javascript' type='text/javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_LicensenotallowtoRestoreTerminal", ci) + "');";
                strScript = strScript + " </script>";
                Page.RegisterStartupScript("setScript", strScript);

                return false;
            }
        }
        // With no .lic file present, the restore is allowed.
        return true;
    }
    //=================
    //for Deleted Grid
    //==================
    protected void gv_Terminal_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        // rm and ci are built again here, so this handler does not depend on the fields set in
        // Page_Load.
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            Label lblIsDeleted = (Label)gv_Terminal.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            if (lblIsDeleted != null)
            {
                // The label can hold either the raw "True" or its localized text, and both are
                // coloured red.
                if (lblIsDeleted.Text == "True" || lblIsDeleted.Text == rm.GetString("Grid_True", ci))
                {
                    lblIsDeleted.ForeColor = System.Drawing.Color.Red;
                }
            }
            HtmlInputCheckBox chkList = (HtmlInputCheckBox)gv_Terminal.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");

            LinkButton LnkDelete = (LinkButton)gv_Terminal.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");

            if (chkList != null)
            {
                // Runs one mapping-count query per data row; a terminal with mappings cannot be
                // selected or deleted from its row.
                int rec = objTerminalEventData.GetTerminalMappingCount(Convert.ToInt32(e.GetValue("Terminal_Id")));
                if (rec > 0)
                {
                    chkList.Disabled = true;
                    LnkDelete.Enabled = false;
                    // Clearing OnClientClick removes the client-side script from the disabled
                    // link.
                    LnkDelete.OnClientClick = null;

                }
                else
                {
                    chkList.Disabled = false;
                    LnkDelete.Enabled = true;

                }
            }

            if (lblIsDeleted != null)
            {
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        // hdnDeletedData gathers the ids of deleted rows, comma-separated, for
                        // client scripts: "3" first, then "3,8".
                        hdnDeletedData.Value = Convert.ToString(e.GetValue("Terminal_Id"));
                    }
                    else
                    {
                        // The Split and IndexOf check stops an id from being added twice when a
                        // row is created again.
                        if (Array.IndexOf(hdnDeletedData.Value.Split(','), Convert.ToString(e.GetValue("Terminal_Id"))) < 0)
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + Convert.ToString(e.GetValue("Terminal_Id"));
                    }
                }
                else if (lblIsDeleted.Text == "False")
                {
                    // Raw "False" is replaced by its localized text; other values are left
                    // unchanged.
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);
                }
            }
        }

    }


    protected void gvDeviceList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvDeviceList.PageIndex = e.NewPageIndex;
        // After the page index changes, the popup grid is rebound from the Session copy.
        FillDeviceList();
    }
}
