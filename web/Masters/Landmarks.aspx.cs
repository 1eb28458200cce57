/*
 * Manages map landmarks and the geofences built from them. A landmark is a named location given by
 * street address or by latitude and longitude, with an optional radius. A geofence is a named set
 * of landmarks tied to a company. Page_Load reads language, employee and grid style from Session.
 * On first load it also applies rights, fills the type and company lists and registers the map
 * script. On every request it rebinds the landmark, fencing and landmark-ID grids before any click
 * handler runs. Edit state lives in ViewState keys ("Id", "strEditLandMarkId", "FencingId",
 * "strEditFencingId"), and landmark selections arrive as comma lists in hidden fields set by
 * client script. Each save, edit or delete registers startup script (loadMapControl, showControls,
 * FencingPolygon) so the browser redraws the map after the postback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Threading;
using System.Reflection;
using DevExpress.Web;
using System.Configuration;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Net.Mail;

using System.Globalization;
using System.Web.Profile;

public partial class Masters_Landmarks : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Declarations

    /// <summary>
    /// Helper objects are field initializers, so each page instance, and therefore each request,
    /// gets its own set; only the rights DataSet below is carried across postbacks, through
    /// ViewState.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Common objcommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DemoVersion objDemoVersion = new DemoVersion();
    /// <summary>
    /// Filled by UserRights, either from the checkRights call or from the copy saved in
    /// ViewState["vs_ds_Checkuser"].
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    LeaveEventData objLeave = new LeaveEventData();
    Licensing objLicense=new Licensing();
    string strScript = string.Empty;
    ResetPwd obj_ResetPwd = new ResetPwd();
    Email_Triggering objEmail = new Email_Triggering();
    Geofencing objgeo = new Geofencing();
    /// <summary>
    /// Set from Session["UserGroupName"] on every load and passed to SelectCompany when the company
    /// list is bound.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    ShiftEvenData objShift = new ShiftEvenData();
    Table tbl_FencingLocation = new Table();
    /// <summary>
    /// Shared landmark rows for the fencing save. BindLandamrkIdsGridView assigns it on the paths
    /// that reach its assignment, and BindGridview assigns it when rows come back. LoadLandmarkGrid
    /// reads it later in the same request to look up coordinates. It is a plain field, so it starts
    /// empty on every request.
    /// </summary>
    DataTable dt_Landmarkvalue = new DataTable();
    #endregion

    #region Resource Manager Declaration

    /// <summary>
    /// Built in Page_Load with the session's active language as the resource base name, so every
    /// handler that calls rm.GetString depends on Page_Load having run first.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// The current thread culture, passed to every GetString lookup so texts follow the request
    /// culture.
    /// </summary>
    private System.Globalization.CultureInfo ci;
    /// <summary>
    /// Read from Session["EmpAutoID"]; Convert.ToInt32 turns a missing session value into 0, and
    /// LoadLandmarkGrid then skips the fencing save.
    /// </summary>
    private int EmployeeID=0;
    private string source_Language = string.Empty;
    private int isTriggered = 0;
    private int intIndividualUser = 0;
    /// <summary>
    /// Overwritten for every data row in grvLandmarks_HtmlRowCreated; it holds only the ID of the
    /// row being rendered.
    /// </summary>
    private long geoLandMarkID = 0;
    /// <summary>
    /// Overwritten for every data row in grvLandmarkFencing_HtmlRowCreated, like geoLandMarkID.
    /// </summary>
    private long geoFencingID = 0;
    private string[] arrayHdnChk;
    /// <summary>
    /// Set from ddlCompany in LoadLandmarkGrid; a value of 0 blocks the save.
    /// </summary>
    private int CompanyID = 0;

    #endregion
    #region pageevents
    /// <summary>
    /// Runs before any postback event handler, so the session values, resources and grid data set
    /// here are ready for the click handlers below.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
         base.Page_Load(sender, e);
         source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
         // The resource base name comes from the session language. If that session value is
         // missing, the manager is built with an empty base name, and lookups fail only when
         // GetString is called.
         rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
         ci = System.Threading.Thread.CurrentThread.CurrentCulture;

         // The site map provider name is chosen per session.
         site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
         EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
         grvLandmarks.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

         
         gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
         // Rights, dropdown contents and the map script are set up once. Later postbacks rely on
         // ViewState to keep the dropdown items and the Can* flags.
         if (!Page.IsPostBack)
         {
             CheckPages(18);
             // May redirect to MasterLandingPage.aspx when no rights row comes back, which ends
             // this request.
             UserRights();
             LoadStrings(ci);
             Session["Level"] = string.Empty;
             Session["EmployeeData"] = null;

             objcommon.menu("Geofencing", "286");
             StringBuilder scriptsKey = new StringBuilder();
             // The script src is taken straight from the googleMapKey app setting. If that setting
             // is absent, ToString throws before anything is registered.
             scriptsKey.Append("<script type='text/javascript' src='" + System.Configuration.ConfigurationManager.AppSettings["googleMapKey"].ToString() + "'></script>");
             Page.ClientScript.RegisterStartupScript(this.GetType(), "scriptsKey", scriptsKey.ToString());

             string script = "";
             script += "<script language='javascript'>";
             script += "loadMapControl();";
             script += "</script>";
             // The key "MaxLengthh" is also used in btn_Add_Click; a second registration under the
             // same key in one request is ignored.
             Page.RegisterStartupScript("MaxLengthh", script);
            
             GetLandmarkStatus();
             // Resets the landmark form and queues loadMapControl, so the map starts empty with
             // the type list at "--- Select----".
             ClearFields(this);
             CompanyBinding();
            
         }
         // All three grids are rebound on every request, including postbacks. The edit handlers
         // read row values from these grids by key, so they need this data to be bound first.
         BindLandmarkGridview(0);
        BindFencingGridview(0);
        // Called with 0. If the client posted a landmark selection in hdnSelectLandamrkIdsRow,
        // this call ticks those rows, appends their IDs and coordinates to the hidden fields and
        // then empties hdnSelectLandamrkIdsRow before any click handler sees it.
        BindLandamrkIdsGridView(0);
    }

    /// <summary>
    /// Binds the landmark list unless the view right was explicitly denied. A null CanView, which
    /// happens before UserRights has run, lets binding proceed.
    /// </summary>
    public void BindLandmarkGridview(int landMarkID)
    {
        if (ViewState["CanView"] != null)
        {
            if (!Convert.ToBoolean(ViewState["CanView"]))
            {
                grvLandmarks.Visible = false;
                return;
            }
        }
       
        DataSet ds = new DataSet();
        ds = objgeo.GetLandmarkDetails(landMarkID);
        // An empty result leaves the grid's visibility and its previous data as they were, and
        // does not touch Session["LandamrkGrid"].
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            grvLandmarks.Visible = true;
            grvLandmarks.DataSource = ds;
            grvLandmarks.DataBind();
            Session["LandamrkGrid"] = ds;    
        }
    }

    /// <summary>
    /// Binds grvLandmarkIds in one of three ways. A positive ID binds just that landmark's details
    /// and sets dt_Landmarkvalue. An ID of 0 with a pending selection in hdnSelectLandamrkIdsRow
    /// binds the list, ticks the selected rows and draws the fence. Any other case binds the list,
    /// stores it in Session and sets dt_Landmarkvalue.
    /// </summary>
    private void BindLandamrkIdsGridView(int landmarkIds)
    {
        DataSet ds = new DataSet();
        if (landmarkIds > 0)
        {
            ds = objgeo.GetLandmarkDetails(landmarkIds);
            grvLandmarkIds.DataSource = ds;
            grvLandmarkIds.DataBind();
            // Assumes GetLandmarkDetails returned at least one table; ds.Tables[0] throws
            // otherwise.
            dt_Landmarkvalue = ds.Tables[0];
            return;
        }
        else
        {
            // The selection path returns early, so on this path neither dt_Landmarkvalue nor
            // Session["LandamarkIdsGrid"] is updated.
            if (landmarkIds == 0 && Convert.ToString(hdnSelectLandamrkIdsRow.Value) != "")
            {
                ds = objgeo.GetLandmarkDetails(landmarkIds);
                grvLandmarkIds.DataSource = ds;
                grvLandmarkIds.DataBind();
                string landmarkIDsBind = "";
                string latitude = "", longitude = "";
                string IDsChecked = "";
                int rowcount =  grvLandmarkIds.Rows.Count;
                for (int i = 0; i < rowcount; i++)
                {
                    IDsChecked = Convert.ToString(hdnSelectLandamrkIdsRow.Value);
                    string[] selected = IDsChecked.Split(',');
                    // Matching compares the text of the row's lblLandID label with each
                    // comma-separated entry, so entries must be written exactly as the label shows
                    // them; " 3" with a space does not match "3".
                    landmarkIDsBind = (grvLandmarkIds.Rows[i].FindControl("lblLandID") as Label).Text;
                    foreach (string strcontain in selected)
                    {                        
                        if (landmarkIDsBind == strcontain)
                        {
                            (grvLandmarkIds.Rows[i].FindControl("chkSelects") as HtmlInputCheckBox).Checked = true;                           
                            latitude = (grvLandmarkIds.Rows[i].FindControl("lbllatitude") as Label).Text;
                            longitude = (grvLandmarkIds.Rows[i].FindControl("lbllongitude") as Label).Text;
                            // The three hidden fields are appended to, never reset here, and each
                            // entry ends with a comma. For example, a selection of "3,7" over rows
                            // 3, 5 and 7 adds "3,7," to hdnSelectedLandmarkValue and the two rows'
                            // latitudes and longitudes to hdnSelectedLat and hdnSelectedLong in
                            // the same order. Client script reads these lists when drawing the
                            // polygon.
                            hdnSelectedLandmarkValue.Value += strcontain + ",";
                            hdnSelectedLat.Value += latitude + ",";
                            hdnSelectedLong.Value += longitude + ",";
                               
                        }
                        
                    } 
                }
                string scriptss = string.Empty;
                string script0 = "<script>";
                script0 += " FencingPolygon(1,1); ";
                script0 += "</script>";
                // FencingPolygon(1,1) runs in the browser after the response loads and uses the
                // coordinate lists just built.
                ScriptManager.RegisterStartupScript(this, GetType(), "viewLandmark", script0, false);
                // Clearing the selection stops it from being applied a second time on a later
                // rebind in this request or the next one.
                hdnSelectLandamrkIdsRow.Value = "";
                return;
            }            
        }
        ds = objgeo.GetLandmarkDetails(landmarkIds);
        grvLandmarkIds.DataSource = ds;
        grvLandmarkIds.DataBind();
        Session["LandamarkIdsGrid"] = ds;    
        dt_Landmarkvalue = ds.Tables[0];
    }

    /// <summary>
    /// Binds the fencing list with no rights check. As with landmarks, an empty result leaves the
    /// grid unchanged and Session["FencingGrid"] untouched.
    /// </summary>
    private void BindFencingGridview(int fecningId)
    {
        DataSet ds = new DataSet();
        
        ds = objgeo.GetFencingDetails(fecningId);

        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            grvFencing.Visible = true;
            grvFencing.DataSource = ds;
            grvFencing.DataBind();
            Session["FencingGrid"] = ds;
            
        }
    }
    /// <summary>
    /// Reads the add, view, modify and delete rights for this page and the user's group from
    /// Session["userGroup_Id"]. It applies them to buttons and grid columns and records CanAdd and
    /// CanView in ViewState for later postbacks. The rights DataSet is cached in ViewState, so
    /// later calls reuse it instead of calling checkRights again.
    /// </summary>
    private void UserRights()
    {
        if (ViewState["vs_ds_Checkuser"] == null)
        {
            ds_Checkuser = objCheckUser.checkRights(286, Convert.ToInt32(Session["userGroup_Id"]), "");
            ViewState["vs_ds_Checkuser"] = ds_Checkuser;
        }
        else
        {
            ds_Checkuser = (DataSet)ViewState["vs_ds_Checkuser"];
        }
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // Each right counts as granted only when the column is non-null and equals 1; null or
            // any other number denies it.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                lnkbtnSave.Visible = true;
                ViewState["CanAdd"] = true;
            }
            else
            {
                lnkbtnSave.Visible = false;
                ViewState["CanAdd"] = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                ViewState["CanView"] = true;
            }
            else
            {
                ViewState["CanView"] = false;
                grvLandmarks.Visible = false;
            }
            // Grid column 1 follows modifyPrv and column 2 follows deletePrv, so reordering the
            // grid's columns changes which column each right controls.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                grvLandmarks.Columns[1].Visible = true;
                
            }
            else
            {
                grvLandmarks.Columns[1].Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                lnkbtnDelete.Visible = true;
                grvLandmarks.Columns[2].Visible = true;
            
            }
            else
            {
                lnkbtnDelete.Visible = false;
                grvLandmarks.Columns[2].Visible = false;
            
            }
        }
        else
        {
            // With no rights row at all, the user is sent away before any other first-load setup
            // runs.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    /// <summary>
    /// Fills the form captions from the resource set for the session language. A missing key gives
    /// a null string, which leaves the caption empty.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lblfenchType.Text = rm.GetString("fenchType", ci);
        lblLocat.Text = rm.GetString("LocationName", ci);
        lblDescript.Text = rm.GetString("Description", ci);
        lblAddress.Text = rm.GetString("Address", ci);
        lbllatelng.Text = rm.GetString("LatLng", ci);
        btnAddress.Text = rm.GetString("LocateMe", ci);
        // The two non-breaking spaces keep a gap before the caption text; ibEdit_Click and
        // btn_Add_Click rebuild the caption the same way.
        lnkbtnSave.Text = "&nbsp;&nbsp;" + rm.GetString("AddLocation", ci);
        lblcompany.Text = rm.GetString("EntranceMaster_Company", ci);
        btnCancel.Text = rm.GetString("btn_Cancel", ci);
       
    }

    /// <summary>
    /// Validates the landmark form, rejects duplicate names, parses the radius and then inserts or
    /// updates through InsertGeoLocationDetails. Each failed check shows a message and returns
    /// before anything is saved.
    /// </summary>
    protected void lnkbtnSave_Click(object sender, EventArgs e)
    {        
        if (txtLocationName.Text == string.Empty)
        {
            Message("Enter Location Name");
            return;
        }
        // The required fields depend on the type value: "addr" needs a street and "ltlng" needs
        // both coordinates. The "0" placeholder has no type-specific check.
        if (ddlType.SelectedItem.Value == "addr")
        {
            if (txtstreet.Text == string.Empty)
            {
                Message("Enter Address");
                return;
            }
        }
        else if (ddlType.SelectedItem.Value == "ltlng")
        {
            if (txtlat.Text == string.Empty)
            {
                Message("Enter Address");
                return;
            }
            if (txtlong.Text == string.Empty)
            {
                Message("Enter Address");
                return;
            }
        }
        // During an edit (ViewState["Id"] set), the duplicate check is given an empty name instead
        // of the typed one.
        bool CheckDuplicate = objgeo.CheckDuplicateLandmarkName(this.ViewState["Id"] != null ? "" : txtLocationName.Text.Trim());
        if (CheckDuplicate == true)
        {
            string strScript = "<script>";            
            strScript += "alert('Given Location Name is already available, please give some other name');";
            // The script finds the type list by its rendered client ID, so moving ddlType to
            // another container or master page breaks this lookup in the browser.
            strScript += "showControls(document.getElementById('ctl00_BodyContentPH_ddlType').selectedIndex);";
            strScript += "SetCenter();</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "regJSDupLandmark", strScript, false);
            txtLocationName.Focus();
            return;
        }
        int intradius = 0;
        // An empty radius saves as 0. Text such as "2.5", "abc" or a value beyond the int range
        // fails TryParse and stops the save; "250" saves as 250.
        if (!string.IsNullOrEmpty(Convert.ToString(txtRadius.Text)) && !int.TryParse(txtRadius.Text, out intradius))
        {
            Message("Enter a valid Radius");
            return;
        }
        // Sends the selected item's display text (for example "Street Address"), not its value.
        // The mode is "I" when ViewState["Id"] is null and "U" otherwise, and the record key comes
        // from strEditLandMarkId, or 0 when that is null.
        objgeo.InsertGeoLocationDetails(Convert.ToString(ddlType.SelectedItem.Text), Convert.ToString(txtLocationName.Text), intradius, Convert.ToString(txtLocationDesc.Text), Convert.ToString(txtstreet.Text), Convert.ToString(txtcity.Text), Convert.ToString(txtstate.Text), Convert.ToString(txtCountry.Text), Convert.ToString(txtlat.Text), Convert.ToString(txtlong.Text), Convert.ToString(Session["EmpAutoID"]), this.ViewState["Id"] == null ? "I" : "U", this.ViewState["strEditLandMarkId"] == null ? 0 : Convert.ToInt64(this.ViewState["strEditLandMarkId"]));
        if (this.ViewState["Id"] == null)
        {
            Altermessage("add");
        }
        else
        {
            Altermessage("modify");
        }
        BindGridview(0);
        BindLandamrkIdsGridView(0);
    }

    /// <summary>
    /// Any argument other than "add" produces the "modified" text. The "Alert" key is also used by
    /// the delete and fencing messages.
    /// </summary>
    private void Altermessage(string isAddOrupdate)
    {
        string strScript = "";
        strScript += "<script language='javascript'>";
        string strAlertMsg = isAddOrupdate == "add" ? "Location Details Saved Successfully" : "Location Details Modified Successfully";
        strScript += "showControls(document.getElementById('ctl00_BodyContentPH_ddlType').selectedIndex);alert('" + strAlertMsg + "');";
        strScript += "</script>";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
    }

    public void GetLandmarkStatus()
    {
        // The list is filled only when empty, so postbacks that restore items from ViewState do
        // not add them twice. The values "0", "addr" and "ltlng" are what the save and edit
        // handlers test against.
        if (ddlType.Items.Count == 0)
        {
            ListItem lstType = new ListItem();
            lstType.Text = "--- Select----";
            lstType.Value = "0";
            ddlType.Items.Add(lstType);
            ListItem lstaddress = new ListItem();
            lstaddress.Text = "Street Address";
            lstaddress.Value = "addr";
            ddlType.Items.Add(lstaddress);
            ListItem lstaddrLtlng = new ListItem();
            lstaddrLtlng.Text = "Map Coordinates";
            lstaddrLtlng.Value = "ltlng";
            ddlType.Items.Add(lstaddrLtlng);
            ddlType.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Everything happens on the client: the controls for the selected type are shown and
    /// showAddress is called to locate the entered address on the map.
    /// </summary>
    protected void btnAddress_Click(object sender, EventArgs e)
    {
        String cstext1 = string.Empty;
        String script1 = "<script>";
        script1 += "showControls(document.getElementById('ctl00_BodyContentPH_ddlType').selectedIndex);";
        script1 += "showAddress(); ";
        script1 += "</script>";
        ScriptManager.RegisterStartupScript(grvLandmarks, GetType(), "viewLandmark", script1, false);
        
    }

    /// <summary>
    /// Same binding and rights gate as BindLandmarkGridview. It updates dt_Landmarkvalue instead of
    /// Session["LandamrkGrid"].
    /// </summary>
    public void BindGridview(int landMarkID)
    {
        if (ViewState["CanView"] != null)
        {
            if (!Convert.ToBoolean(ViewState["CanView"]))
            {
                grvLandmarks.Visible = false;
                return;
            }
        }

        DataSet ds = new DataSet();
        ds = objgeo.GetLandmarkDetails(landMarkID);
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            grvLandmarks.Visible = true;
            grvLandmarks.DataSource = ds;
            grvLandmarks.DataBind();
            dt_Landmarkvalue = ds.Tables[0];
        }
    }
    /// <summary>
    /// Loads the clicked landmark into the form for editing, using the row key from CommandArgument
    /// to read each column from grvLandmarks. Clicking the row already being edited does nothing,
    /// because strEditLandMarkId matches.
    /// </summary>
    protected void ibEdit_Click(object sender, EventArgs e)
    {
        LinkButton lnk = (LinkButton)sender;
        string hdnStrIds = lnk.CommandArgument.ToString();
        if (this.ViewState["strEditLandMarkId"] == null || this.ViewState["strEditLandMarkId"].ToString() != hdnStrIds)
        {
            ClearFields(this);
            var type = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "Options"));
            var name = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "LocationName"));
            var radius = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "Radius"));
            var description = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "Description"));
            // Line breaks are removed from the address before it goes into the single-line street
            // box.
            var address = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "Address")).Replace("\r\n", "");
            var latitude = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "latitude"));
            var longitude = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "longitude"));
            var stateName = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "State"));
            var cityName = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "City"));
            var countryName = Convert.ToString(grvLandmarks.GetRowValuesByKeyValue(hdnStrIds, "Country"));
            this.ViewState["Id"] = hdnStrIds;
            // A type of "addr" selects index 1; any other stored type, including an empty one,
            // selects the coordinates entry at index 2.
            ddlType.SelectedIndex = type == "addr" ? 1 : 2;
            txtLocationName.Text = name;
            txtRadius.Text = radius;
            txtLocationDesc.Text = description;
            txtstreet.Text = address;
            txtlat.Text = latitude;
            txtlong.Text = longitude;
            txtstate.Text = stateName;
            txtcity.Text = cityName;
            txtCountry.Text = countryName;            
           string hdnStrScript = "<script>showControls(document.getElementById('ctl00_BodyContentPH_ddlType').selectedIndex);";
            if (ddlType.SelectedIndex == 0)
            {
                hdnStrScript += "loadMapControl(); showAddress();";
            }
            else
            {
                hdnStrScript += "showAddress();";
            }
           hdnStrScript += "collapeshow();";
            hdnStrScript += "</script>";
            // A fresh GUID key keeps this registration from colliding with others made in the same
            // request.
            ScriptManager.RegisterStartupScript(grvLandmarks, GetType(), System.Guid.NewGuid().ToString(), hdnStrScript, false);
            updPanel.Update();
            UpdPanel3.Update();
            // Both ViewState["Id"] and strEditLandMarkId hold the same key. The save handler uses
            // the first to choose update mode and the second as the record ID.
            this.ViewState["strEditLandMarkId"]  = hdnStrIds;
            BindGridview(0);
            lnkbtnSave.Text = "&nbsp;&nbsp;" + Convert.ToString(rm.GetString("ModifyLoaction", ci));
            landamarkDiv.Visible = true;
            landmarkGrid.Visible = false;
            lnkbtnDelete.Visible = false;
            
            btn_Add.Visible = false;
        }
    }
    /// <summary>
    /// Deletes the single landmark whose key is in the link's CommandArgument, then rebinds both
    /// landmark grids and clears the form. grvLandmarks_HtmlRowCreated disables this link for
    /// landmarks that are in use.
    /// </summary>
    protected void ibDelete_Click(object sender, EventArgs e)
    {
        LinkButton lb = (LinkButton)sender;
        string hdnstring = lb.CommandArgument.ToString();
        if (hdnstring != null)
        {
            objgeo.DeleteGEOLocationDetails(Convert.ToString(hdnstring));
            BindGridview(0);           
            BindLandamrkIdsGridView(0);
            UpdPanel3.Update();
            ClearFields(this);
            string script = "";
            script += "<script language='javascript'>";
            script += "alert('Location Details Deleted Successfully');";
            script += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", script, false);
        }
    }
    /// <summary>
    /// Resets every landmark input and the type list. It queues loadMapControl under a new GUID
    /// key, so the map reloads even when this runs more than once in a request.
    /// </summary>
    public void ClearFields(Control ctrl)
    {
        txtcity.Text = string.Empty;
        txtCountry.Text = string.Empty;
        txtlat.Text = string.Empty;
        txtLocationDesc.Text = string.Empty;
        txtLocationName.Text = string.Empty;
        txtlong.Text = string.Empty;
        txtRadius.Text = string.Empty;
        txtstate.Text = string.Empty;
        txtstreet.Text = string.Empty;        
        ddlType.SelectedIndex = 0;
        ScriptManager.RegisterStartupScript(btnCancel, GetType(), System.Guid.NewGuid().ToString(), "loadMapControl();", true);
    }
    /// <summary>
    /// Leaves edit mode: it clears both edit keys so the next save inserts, reapplies the add right
    /// to the inputs, and returns to the list view.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        this.ViewState["strEditLandMarkId"] = null;
        this.ViewState["Id"] = null;
        // Inputs stay enabled when CanAdd is null; only an explicit false disables them.
        if (ViewState["CanAdd"] != null && !Convert.ToBoolean(ViewState["CanAdd"]))
            ControlVisibility(false);
        else
            ControlVisibility(true);
        grvLandmarks.Selection.UnselectAll();
        ClearFields(btnCancel);

        // Runs showControls with the index left by ClearFields, which is 0.
        ScriptManager.RegisterClientScriptBlock(ddlType, GetType(), System.Guid.NewGuid().ToString(), "showControls(" + ddlType.SelectedIndex + ");", true);
        
        
         btn_Add.Visible = true;
        landamarkDiv.Visible = false;
        landmarkGrid.Visible = true;
        lnkbtnDelete.Visible = true;
    }

    /// <summary>
    /// Sets Enabled, not Visible, on every landmark input and on the locate button.
    /// </summary>
    private void ControlVisibility(bool isEnable)
    {
        ddlType.Enabled = isEnable;
        txtLocationName.Enabled = isEnable;
        txtRadius.Enabled = isEnable;
        txtLocationDesc.Enabled = isEnable;
        txtstreet.Enabled = isEnable;
        txtcity.Enabled = isEnable;
        txtstate.Enabled = isEnable;
        txtCountry.Enabled = isEnable;
        txtlat.Enabled = isEnable;
        txtlong.Enabled = isEnable;
        btnAddress.Enabled = isEnable;
        
    }

    /// <summary>
    /// Deletes the landmarks whose IDs the client put in hdnSelectRow as a comma list. Every ID is
    /// checked for use first, and a single one in use cancels the whole delete, so the delete is
    /// all-or-nothing.
    /// </summary>
    protected void lnkbtnDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] arayc = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int nj = 0; nj < arayc.Length; nj++)
            {
                // An entry that is not a whole number throws FormatException here.
                int number = Convert.ToInt32(arayc[nj]);
                long lanidvalid = Convert.ToInt64(number);
                int numOfRows = objgeo.CheckGEOLocationUtilization(lanidvalid);
                if (numOfRows > 0)
                {
                    Message("Location cant be deleted");                    
                    return;
                }
            }
            // The original comma string, not the parsed array, is what DeleteGEOLocationDetails
            // receives.
            objgeo.DeleteGEOLocationDetails(Convert.ToString(hdnSelectRow.Value));
            BindGridview(0);
            UpdPanel3.Update();
            BindLandamrkIdsGridView(0);
            Message("Location details was deleted Successfully");
            return;
        }
        Message(rm.GetString("DeletionRecordAlert", ci));
    }

    /// <summary>
    /// For each data row, asks CheckGEOLocationUtilization whether the landmark is in use. If it
    /// is, the row's checkbox is disabled and the delete link is turned off, with its client-side
    /// click removed. This costs one utilization call per rendered row.
    /// </summary>
    protected void grvLandmarks_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            HtmlInputCheckBox chked = (HtmlInputCheckBox)grvLandmarks.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            if (chked != null)
            {
                geoLandMarkID = Convert.ToInt64(e.GetValue("id"));
                int numOfRows = objgeo.CheckGEOLocationUtilization(geoLandMarkID);
                LinkButton imdel = (LinkButton)grvLandmarks.FindRowCellTemplateControl(e.VisibleIndex, null, "ibDelete");
                if (numOfRows > 0)
                {
                    chked.Disabled = true;
                    if (imdel != null)
                    {
                        imdel.Enabled = false;
                        imdel.OnClientClick = null;
                    }
                }
                else
                {
                    chked.Disabled = false;
                    if (imdel != null)
                    {
                        imdel.Enabled = true;

                    }
                }
            }
        }
    }

    #endregion
    #region callback method
    private string callbackResult;

    public string GetCallbackResult()
    {
        return callbackResult;
    }

    public void RaiseCallbackEvent(string eventArgument)
    {

    }
    #endregion

    #region Landamrk Fencing
    /// <summary>
    /// Client-only: shows the type controls and calls Fencingpolygon in the browser.
    /// </summary>
    protected void btnFencing_Click(object sender, EventArgs e)
    {
        String cstext1 = string.Empty;
        string script1 = "<script>";
        script1 += "showControls(document.getElementById('ctl00_BodyContentPH_ddlType').selectedIndex);";
        script1 += "Fencingpolygon(); ";
        script1 += "</script>";
        ScriptManager.RegisterStartupScript(grvLandmarks, GetType(), "viewLandmark", script1, false);
    }

    /// <summary>
    /// Binds the companies available to the user's group and Session["LevelRights"]. Nothing is
    /// bound when the result is null or its first table has no rows.
    /// </summary>
    private void CompanyBinding()
    {
        DataSet dsCompany = new DataSet();
        dsCompany = objShift.SelectCompany(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), 0);
        // A non-null DataSet with no tables throws at Tables[0].
        if (dsCompany != null && dsCompany.Tables[0].Rows.Count > 0)
        {
            BindDropDown(dsCompany, ddlCompany);
        }
    }
    /// <summary>
    /// Expects CompanyName and CompanyId columns in the first table.
    /// </summary>
    private void BindDropDown(DataSet dsCompany, DropDownList ddl)
    {
        ddl.DataSource = dsCompany;
        ddl.DataTextField = "CompanyName";
        ddl.DataValueField = "CompanyId";
        ddl.DataBind();
        FillTitle(ddl);
    }
    /// <summary>
    /// Copies each item's text into its title attribute, so hovering an option shows its full name.
    /// </summary>
    private void FillTitle(DropDownList ddl)
    {
        foreach (ListItem li in ddl.Items)
        {

            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Needs a fencing name, a selected company, and at least one landmark selection in either
    /// hidden field before LoadLandmarkGrid saves.
    /// </summary>
    protected void lbtnAddFencing_Click(object sender, EventArgs e)
    {
        if (txtFencName.Text == string.Empty || ddlCompany.SelectedIndex < 0 || (hdnSelectLandamrkIdsRow.Value == "" && hdnSelectRow.Value == ""))
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('Enter Fencing Name, Company and Landmarks');", true);
            return;
        }
        LoadLandmarkGrid();
    }

    /// <summary>
    /// Saves a geofence from one of two landmark sources. If hdnSelectLandamrkIdsRow still holds
    /// IDs, they are matched against dt_Landmarkvalue to build the ID and coordinate lists.
    /// Otherwise the comma list in hdnSelectRow is sent as is. The form then returns to the fencing
    /// list whether or not a save took place.
    /// </summary>
    private void LoadLandmarkGrid()
    {
        if (hdnSelectLandamrkIdsRow.Value != "")
        {
            List<string> strLandmarkId = hdnSelectLandamrkIdsRow.Value.Split(',').ToList();            
            int intlandmarkCount = 0;
            if (dt_Landmarkvalue.Rows.Count > 0)
            {
                foreach (DataRow dr in dt_Landmarkvalue.Rows)
                {
                    // Stops once every requested ID has been found. For "4,9", the count is 2 and
                    // the loop ends after rows 4 and 9. A trailing comma, as in "4,9,", adds an
                    // empty entry that never matches, so the loop runs through every row.
                    if (strLandmarkId.Count == intlandmarkCount)
                        break;
                    
                    if (strLandmarkId.Contains(Convert.ToString(dr["id"])))
                    {
                        // Appends to the hidden fields rather than replacing them, so anything
                        // already there stays in front.
                        hdnSelectedLandmarkValue.Value += Convert.ToString(dr["id"]) + ",";
                        hdnSelectedLat.Value += dr["latitude"] + ",";
                        hdnSelectedLong.Value += dr["longitude"] + ",";
                        intlandmarkCount += 1;
                    }
                }
            }
            string scriptss = string.Empty;
            string script0 = "<script>";
            script0 += " FencingPolygon(1,1); ";
            script0 += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "viewLandmark", script0, false);
            // A non-numeric selected value throws FormatException here.
            CompanyID = Convert.ToInt32(ddlCompany.SelectedValue);
            string FencingName = txtFencName.Text;
            int EmpID = EmployeeID;
            string Landmark = hdnSelectedLandmarkValue.Value;           
            // If any of the four values is missing, nothing is saved and no message is shown.
            if (CompanyID != 0 && FencingName != "" && EmpID != 0 && Landmark != "")
            {
                DataSet dsfencing = new DataSet();
                // Convert.ToString turns a null ViewState entry into an empty string, so "no
                // FencingId" means insert mode.
                if (Convert.ToString(this.ViewState["FencingId"]) == "")
                {
                    objgeo.InsertUpdateGeoFencing("I", FencingName, CompanyID, EmpID, Landmark, 0);
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('Geofecning saved sucessfully');", true);
                    BindFencingGridview(0);
                    BindLandamrkIdsGridView(0);
                    UpdPanel4.Update();
                }
                else
                {

                    objgeo.InsertUpdateGeoFencing("U", FencingName, CompanyID, EmpID, Landmark, Convert.ToInt32(this.ViewState["FencingId"]));
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('Geofecing modify sucessfully');", true);
                    BindFencingGridview(0);
                    BindLandamrkIdsGridView(0);
                    UpdPanel4.Update();
                }

            
            }
                
        }
        else
        {
         
            string scriptss = string.Empty;
            string script0 = "<script>";
            script0 += " FencingPolygon(1,1); ";
            script0 += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "viewLandmark", script0, false);
            CompanyID = Convert.ToInt32(ddlCompany.SelectedValue);
            string FencingName = txtFencName.Text;
            int EmpID = EmployeeID;
            // Here the landmark list is taken directly from hdnSelectRow, without a coordinate
            // lookup.
            string Landmark = hdnSelectRow.Value;    
            if (CompanyID != 0 && FencingName != "" && EmpID != 0 && Landmark != "")
            {
                DataSet dsfencing = new DataSet();
                if (Convert.ToString(this.ViewState["FencingId"]) == "")
                {
                    objgeo.InsertUpdateGeoFencing("I", FencingName, CompanyID, EmpID, Landmark, 0);
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('Geofecning saved sucessfully');", true);
                    BindFencingGridview(0);
                    BindLandamrkIdsGridView(0);
                    UpdPanel4.Update();
                }
                else
                {
                    
                    objgeo.InsertUpdateGeoFencing("U", FencingName, CompanyID, EmpID, Landmark, Convert.ToInt32(this.ViewState["FencingId"]));
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('Geofecing modify sucessfully');", true);
                    BindFencingGridview(0);
                    BindLandamrkIdsGridView(0);
                    UpdPanel4.Update();
                }

            
            }
        }       
        // These lines run on every path, so the fencing form closes even when the save was
        // skipped.
        FencingGrid.Visible = true;
        lbtnFecingAdd.Visible = true;
        lbtnFencingDelete.Visible = false;
        FencingDiv.Visible = false;
        this.ViewState["strEditFencingId"] = null;
    }

    /// <summary>
    /// Same in-use check as for landmarks, keyed by the FencingId column: a fence in use has its
    /// checkbox and delete link disabled.
    /// </summary>
    protected void grvLandmarkFencing_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            HtmlInputCheckBox chked = (HtmlInputCheckBox)grvFencing.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            if (chked != null)
            {
                geoFencingID = Convert.ToInt64(e.GetValue("FencingId"));
                int numOfRows = objgeo.CheckGEOFencingUtilization(geoFencingID);
                LinkButton imdelFency = (LinkButton)grvFencing.FindRowCellTemplateControl(e.VisibleIndex, null, "ibFencingDelete");
                if (numOfRows > 0)
                {
                    chked.Disabled = true;
                    if (imdelFency != null)
                    {
                        imdelFency.Enabled = false;
                        imdelFency.OnClientClick = null;
                    }
                }
                else
                {
                    chked.Disabled = false;
                    if (imdelFency != null)
                    {
                        imdelFency.Enabled = true;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the clicked fence for editing. Its company and name go into the form, and its stored
    /// landmark ID list goes into hdnSelectLandamrkIdsRow. BindLandamrkIdsGridView(0) then ticks
    /// those rows and builds the coordinate lists that FencingPolygon draws.
    /// </summary>
    protected void ibtnFencingEdit_Click(object sender, EventArgs e)
    {
        LinkButton lnk = (LinkButton)sender;
        string hdnStrIds = lnk.CommandArgument.ToString();
        if (this.ViewState["strEditFencingId"] == null || this.ViewState["strEditFencingId"].ToString() != hdnStrIds)
        {
            // This resets the landmark form, not the fencing fields, which are overwritten just
            // below.
            ClearFields(this);
            var compId = Convert.ToString(grvFencing.GetRowValuesByKeyValue(hdnStrIds, "CompanyId"));
            var fencingname = Convert.ToString(grvFencing.GetRowValuesByKeyValue(hdnStrIds, "Fencing_Name"));
            var landmarkId = Convert.ToString(grvFencing.GetRowValuesByKeyValue(hdnStrIds, "LandmarkId"));
            
            this.ViewState["FencingId"] = hdnStrIds;                        
            // Throws ArgumentOutOfRangeException if the stored company is not among the bound
            // companies.
            ddlCompany.SelectedValue = compId;
            txtFencName.Text = fencingname;
            hdnSelectLandamrkIdsRow.Value = landmarkId;   
            BindLandamrkIdsGridView(0);
            FencingDiv.Visible = true;
            FencingGrid.Visible = false;
            string hdnStrScript = "<script>";            
            hdnStrScript += "FencingPolygon(1,1);";                
            hdnStrScript += "</script>";
            ScriptManager.RegisterStartupScript(grvFencing, GetType(), System.Guid.NewGuid().ToString(), hdnStrScript, false);
            UpdPanel2.Update();
            landmarkGrid.Visible = true;
            this.ViewState["strEditFencingId"] = hdnStrIds;
            BindFencingGridview(0);
            lbtnAddFencing.Text = "&nbsp;&nbsp;Modify Fencing";
            lbtnFecingAdd.Visible = false;
            lbtnFencingDelete.Visible = false;
        }
    }
        
    /// <summary>
    /// Deletes the single fence in the link's CommandArgument, then rebinds the list and resets the
    /// fencing form.
    /// </summary>
    protected void ibFencingDelete_Click(object sender, EventArgs e)
    {
        LinkButton lb = (LinkButton)sender;
        string hdnstring = lb.CommandArgument.ToString();
        if (hdnstring != null)
        {
            objgeo.DeleteGEOFencingDetails(Convert.ToString(hdnstring));
            BindFencingGridview(0);
            ClearFecningFields();
            string script = "";
            script += "<script language='javascript'>";
            script += "alert('Geofencing Details Deleted Successfully');";
            script += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", script, false);
        }
    }

    /// <summary>
    /// Resets the company to the first item and clears the name, rebinds the landmark ID grid,
    /// refreshes the three update panels and reloads the map.
    /// </summary>
    private void ClearFecningFields()
    {
        ddlCompany.SelectedIndex = 0;
        txtFencName.Text = ""; 
        BindLandamrkIdsGridView(0);
        UpdPanel2.Update();
        UpdPanel3.Update();
        UpdPanel4.Update();
        ScriptManager.RegisterStartupScript(this, GetType(), System.Guid.NewGuid().ToString(), "loadMapControl();", true);
    }

    /// <summary>
    /// All-or-nothing delete of the fences listed in hdnSelectFencingRow: any fence in use cancels
    /// the whole delete, and a non-numeric entry throws at Convert.ToInt32.
    /// </summary>
    protected void lbtnFencingDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectFencingRow.Value != string.Empty && hdnSelectFencingRow.Value != null)
        {
            string[] arayc = objLeave.commaStringToArray(hdnSelectFencingRow.Value);
            for (int nj = 0; nj < arayc.Length; nj++)
            {
                int number = Convert.ToInt32(arayc[nj]);
                long lanidvalid = Convert.ToInt64(number);
                int numOfRows = objgeo.CheckGEOFencingUtilization(lanidvalid);
                if (numOfRows > 0)
                {
                    Message("Geofencing cant be deleted");
                    return;
                }
            }
            objgeo.DeleteGEOFencingDetails(Convert.ToString(hdnSelectFencingRow.Value));
            BindFencingGridview(0);
            ClearFecningFields();
            Message("Geofencing details was deleted Successfully");
            return;
        }
        Message(rm.GetString("DeletionRecordAlert", ci));
    }

    /// <summary>
    /// Clears both fencing edit keys so the next save inserts, then reuses lbtnFencingCancel_Click
    /// to restore the panels and buttons.
    /// </summary>
    protected void lbtnCancel_Click(object sender, EventArgs e)
    {
        this.ViewState["strEditFencingId"] = null;
        this.ViewState["FencingId"] = null;
        grvFencing.Selection.UnselectAll();
        ClearFecningFields();
        lbtnFencingCancel_Click(sender, e);
    }
    #endregion

    /// <summary>
    /// Rebinds the landmark list again, after the rebind Page_Load already did in this request.
    /// </summary>
    protected void btn_Landmark_blur_Click(object sender, EventArgs e)
    {
        BindLandmarkGridview(0);
    }
    /// <summary>
    /// Opens an empty landmark form. Clearing ViewState["Id"] makes the next save run in insert
    /// mode. The map script is registered again because Page_Load registers it only on first load.
    /// </summary>
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        this.ViewState["Id"] = null;
        landamarkDiv.Visible = true;
        landmarkGrid.Visible = false;
        lnkbtnDelete.Visible = false;
        StringBuilder scriptsKey = new StringBuilder();
        scriptsKey.Append("<script type='text/javascript' src='" + System.Configuration.ConfigurationManager.AppSettings["googleMapKey"].ToString() + "'></script>");
        Page.ClientScript.RegisterStartupScript(this.GetType(), "scriptsKey", scriptsKey.ToString());

        string script = "";
        script += "<script language='javascript'>";
        script += "loadMapControl();";
        script += "</script>";
        Page.RegisterStartupScript("MaxLengthh", script);
        btn_Add.Visible = false;
        lnkbtnSave.Text = "&nbsp;&nbsp;" + rm.GetString("AddLocation", ci);
    }
    /// <summary>
    /// Returns to the list. Clearing strEditLandMarkId lets the same row be opened again through
    /// ibEdit_Click's guard.
    /// </summary>
    protected void btn_Back_Click(object sender, EventArgs e)
    {
        this.ViewState["strEditLandMarkId"] = null;
        btn_Add.Visible = true;
        landamarkDiv.Visible = false;
        landmarkGrid.Visible = true;
        lnkbtnDelete.Visible = true;
    }
    /// <summary>
    /// Opens the fencing form in insert mode by clearing both fencing edit keys.
    /// </summary>
    protected void lbtnFecingAdd_Click(object sender, EventArgs e)
    {
        this.ViewState["FencingId"] = null;
        this.ViewState["strEditFencingId"] = null;
        FencingDiv.Visible = true;
        FencingGrid.Visible = false;
        lbtnFencingCancel.Visible = true;
        lbtnFencingDelete.Visible = false;
        lbtnFecingAdd.Visible = false;

    }
    protected void lbtnFencingCancel_Click(object sender, EventArgs e)
    {
        lbtnAddFencing.Visible = true;
        FencingDiv.Visible = false;
        FencingGrid.Visible = true;
        lbtnFencingCancel.Visible = false;
        lbtnFencingDelete.Visible = true;
        lbtnFecingAdd.Visible = true;

    }
    /// <summary>
    /// Handler for a Label's event; the sender must be a Label or the cast throws. It sets the
    /// localized "no records" text.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label lbl = (Label)sender;
        lbl.Text = rm.GetString("Alert_Norecordsfound", ci);

    }
    protected void chkLandamrkIdsChecked_CheckedChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Sets every row's chkLandamrkIdsChecked box to match the header box.
    /// </summary>
    protected void chkAllLandamrkIdsChecked_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox chkAll = (CheckBox)grvLandmarkIds.HeaderRow.FindControl("chkAllLandamrkIdsChecked");
        foreach (GridViewRow row in grvLandmarkIds.Rows)
        {
            CheckBox chkLmSelect = (CheckBox)row.FindControl("chkLandamrkIdsChecked");
            if (chkAll.Checked)
            {
                chkLmSelect.Checked = true;
            }
            else
            {
                chkLmSelect.Checked = false;
            }
        }
    }
    /// <summary>
    /// The header lookup is replaced inside the loop; each row's "deletethis" box takes the checked
    /// state of the control that raised the event.
    /// </summary>
    protected void checkallLandmarkIds_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox chkAll = new CheckBox();
        chkAll = (CheckBox)grvLandmarkIds.HeaderRow.Cells[0].FindControl("checkallLandmarkIds");
        string pin1 = string.Empty;
        foreach (GridViewRow row in grvLandmarkIds.Rows)
        {
            chkAll = (CheckBox)row.Cells[0].FindControl("deletethis");
            chkAll.Checked = ((CheckBox)sender).Checked;
        }

    }
    protected void checkallIds_CheckedChanged(object sender, EventArgs e)
    {
    }
    protected void NewCheck_CheckedChanged(object sender, EventArgs e)
    {
    }
}
