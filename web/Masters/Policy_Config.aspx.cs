/*
 * Loads a single policy configuration row through SMSNotification, fills the page's check boxes
 * and text boxes from it, and saves edits back through the same object. On the first request
 * Page_Load checks the user group's rights for menu 307, sets labels and binds the row. The row is
 * kept in ViewState under PolicyConfig, so later binds reuse it until a save clears that entry.
 * Each option check box gets a startup script that calls the client function EnableDisableControls
 * with its own number. Saving validates each enabled option, turns the daily hours text into
 * minutes, sends every field to InsertUpdatingPolicyConfigDetails and then rebinds from the
 * database.
 */
using System;
using System.Data;
using System.IO;
using System.Resources;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Masters_Policy_Config : Base.BasePage
{
    /// <summary>
    /// Page fields are rebuilt on every request; only ViewState and Session carry values from one
    /// postback to the next.
    /// </summary>
    SMSNotification objSMS = new SMSNotification();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    ResourceManager rm;
    System.Globalization.CultureInfo ci;
    /// <summary>
    /// Set in Page_Load on every request, including postbacks, so btn_save_Click, which runs after
    /// Page_Load, can pass it to the save call. A missing EmpAutoID session value becomes an empty
    /// string, and Convert.ToInt32 rejects that with a FormatException.
    /// </summary>
    int empAutoID;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string sessLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session holds the base name of a resource set in App_GlobalResources. rm is rebuilt
        // on each request because fields do not survive postbacks.
        rm = new ResourceManager(sessLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // Rights, labels and binding run only on the first request. On postbacks the controls keep
        // their posted values, and binding again would overwrite the user's edits before the click
        // handler reads them.
        if (!Page.IsPostBack)
        {
            objcommon.menu("Configuration", "307");
            UserRights();
            LoadStrings(ci);
            // Exposes the IDateFormat session value to the page through a hidden field.
            hdnProcessDate.Value = Convert.ToString(Session["IDateFormat"]);
            BindPolicyDetails();
        }
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        empAutoID = Convert.ToInt32(Convert.ToString(Session["EmpAutoID"]));
    }

    #region "Methods"

    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
    }

    private void UserRights()
    {
        // Reads the rights row for menu 307 and the session's user group. With no row the user is
        // redirected to MasterLandingPage.aspx. Otherwise the save button shows only when addPrv
        // is non-null and equals 1.
        ds_Checkuser = objCheckUser.checkRights(307, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_save.Visible = true;
            }
            else
            {
                btn_save.Visible = false;
            }
        }
        else
        {
            // Response.Redirect with only a URL ends the response, so the remaining first-load
            // steps in Page_Load do not run.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Turns an "H:M" string into total minutes: for "08:30" the parts are 8 and 30, giving 8*60+30
    /// = 510. Each part must parse as Int16. Text without a colon leaves hSplit with one entry, so
    /// hSplit[1] throws IndexOutOfRangeException. Extra colon parts are ignored, and minutes above
    /// 59 are simply added, so "1:90" gives 150.
    /// </summary>
    public int ConvertHoursMinsToMinutes(string inHoursMins)
    {
        int totalMin = 0;
        int hour = 0;
        int mins = 0;
        string[] hSplit = inHoursMins.Split(':');
        hour = Int16.Parse(hSplit[0]);
        mins = Int16.Parse(hSplit[1]);
        totalMin = hour * 60 + mins;
        return totalMin;
    }

    private void BindPolicyDetails()
    {
        DataSet ds = new DataSet();
        // Convert.ToString yields "" both when nothing is stored and after btn_save_Click writes
        // "", which forces a fresh load. A stored DataSet converts to its type name, so the cached
        // copy is used instead.
        if (Convert.ToString(ViewState["PolicyConfig"]) == "")
        {
            ds = objSMS.GetPolicyConfigurationDetails();
            // The same DataSet object is stored, so changes made to it later in this method are
            // what view state serializes at the end of the request.
            ViewState["PolicyConfig"] = ds;
        }
        else
        {
            ds = (DataSet)ViewState["PolicyConfig"];
        }
        // With no table or no row, every control keeps its current value and no client scripts are
        // registered.
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            String cstext6 = "";
            cstext6 += "<script language='javascript'>";
            // Flag columns are compared through their string form, so only a value that converts
            // to "True" checks the box. DBNull converts to "" and clears it.
            if (Convert.ToString(ds.Tables[0].Rows[0]["Daily_Rrd"]) == "True")
            {
                chkboxDailyRqrd.Checked = true;
            }
            else
            {
                chkboxDailyRqrd.Checked = false;
            }
            cstext6 = "";
            cstext6 += "<script language='javascript'>";

            cstext6 += "EnableDisableControls(1);";
            cstext6 += "</script>";
            // Each script has its own key, SetCounts1 to SetCounts5. A repeated key would drop the
            // later registration, so all five calls need distinct keys. The scripts run in the
            // browser after the controls render with the Checked states set just above.
            ClientScript.RegisterStartupScript(Page.GetType(), "SetCounts1", cstext6);

            if (Convert.ToString(ds.Tables[0].Rows[0]["Day_Rqrd"]) == "True")
            {
                chkboxDayDeviation.Checked = true;
            }
            else
            {
                chkboxDayDeviation.Checked = false;
            }
            cstext6 = "";
            cstext6 += "<script language='javascript'>";

            cstext6 += "EnableDisableControls(2);";
            cstext6 += "</script>";
            ClientScript.RegisterStartupScript(Page.GetType(), "SetCounts2", cstext6);

            if (Convert.ToString(ds.Tables[0].Rows[0]["Weekly_Rqrd"]) == "True")
            {
                chkboxWeeklyDeviation.Checked = true;
            }
            else
            {
                chkboxWeeklyDeviation.Checked = false;
            }
            cstext6 = "";
            cstext6 += "<script language='javascript'>";

            cstext6 += "EnableDisableControls(3);";
            cstext6 += "</script>";
            ClientScript.RegisterStartupScript(Page.GetType(), "SetCounts3", cstext6);

            if (Convert.ToString(ds.Tables[0].Rows[0]["Quarterly_Rqrd"]) == "True")
            {
                chkboxQuarterlyDeviation.Checked = true;
            }
            else
            {
                chkboxQuarterlyDeviation.Checked = false;
            }
            cstext6 = "";
            cstext6 += "<script language='javascript'>";

            cstext6 += "EnableDisableControls(4);";
            cstext6 += "</script>";
            ClientScript.RegisterStartupScript(Page.GetType(), "SetCounts4", cstext6);

            if (Convert.ToString(ds.Tables[0].Rows[0]["Cont_Absent"]) == "True")
            {
                chkboxContinuousAbsent.Checked = true;
            }
            else
            {
                chkboxContinuousAbsent.Checked = false;
            }
            cstext6 = "";
            cstext6 += "<script language='javascript'>";
            cstext6 += "EnableDisableControls(5);";
            cstext6 += "</script>";
            ClientScript.RegisterStartupScript(Page.GetType(), "SetCounts5", cstext6);

            // Each text box is overwritten only when its column is non-empty; a null or empty
            // value leaves whatever the box already holds.
            if (Convert.ToString(ds.Tables[0].Rows[0]["Daily_Hrs"]) != "")
            {
                txtDailyHrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Daily_Hrs"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["Day_Value"]) != "")
            {
                txtdayDeviation.Text = Convert.ToString(ds.Tables[0].Rows[0]["Day_Value"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["Weekly_Hrs"]) != "")
            {
                txtWeeklyDeviationHrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Weekly_Hrs"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["Quarterly_Hrs"]) != "")
            {
                txtQuarterDeviationHrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Quarterly_Hrs"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["Cont_Value"]) != "")
            {
                txtContinuousAbsentdays.Text = Convert.ToString(ds.Tables[0].Rows[0]["Cont_Value"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["ApproFolderPath"]) != "")
            {
                txtApprovedAttendance.Text = Convert.ToString(ds.Tables[0].Rows[0]["ApproFolderPath"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI1"]) != "")
            {
                txtboxEMPServer1.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI1"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI2"]) != "")
            {
                txtboxEmpServer2.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI2"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI3"]) != "")
            {
                txtboxEmpServer3.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI3"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["BlockAPI"]) != "")
            {
                txtblockingUnblocking.Text = Convert.ToString(ds.Tables[0].Rows[0]["BlockAPI"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["LogDownloadAPI"]) != "")
            {
                txtlogDownloading.Text = Convert.ToString(ds.Tables[0].Rows[0]["LogDownloadAPI"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["userName"]) != "")
            {
                txtuserName.Text = Convert.ToString(ds.Tables[0].Rows[0]["userName"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["password"]) != "")
            {
                // The stored password stays on the server: the box is left empty and the view state keeps this row without it.
                ds.Tables[0].Rows[0]["password"] = string.Empty;
                ds.AcceptChanges();
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["DataProcessDate"]) != "")
            {
                DateTime dt;
                dt = new DateTime();
                // The raw value is shown first and then replaced by the date reformatted with the
                // MDateFormat session pattern. Convert.ToDateTime throws if the column holds text
                // it cannot parse in the current culture.
                txtProcessDate.Text = Convert.ToString(ds.Tables[0].Rows[0]["DataProcessDate"]);
                dt = Convert.ToDateTime(ds.Tables[0].Rows[0]["DataProcessDate"]);
                txtProcessDate.Text = dt.ToString(Convert.ToString(Session["MDateFormat"]));
            }
        }
    }
    #endregion

    #region "Button Events"

    /// <summary>
    /// Checks that each enabled option has a value, and that any folder path given exists, before
    /// saving.
    /// </summary>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        String cstext1 = "";
        // These checks run in a fixed order: daily, day, weekly, quarterly, continuous absence,
        // folder. Each one returns on failure, so only the first missing value is reported.
        if (chkboxDailyRqrd.Checked && txtDailyHrs.Text == "")
        {
            cstext1 += "<script language='javascript'>";
            cstext1 += "alert('Enter Daily Hours Value before saving');";
            cstext1 += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", cstext1, false);
            return;
        }
        if (chkboxDayDeviation.Checked && txtdayDeviation.Text == "")
        {
            cstext1 += "<script language='javascript'>";
            cstext1 += "alert('Enter Day Value before saving');";
            cstext1 += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", cstext1, false);
            return;
        }
        if (chkboxWeeklyDeviation.Checked && txtWeeklyDeviationHrs.Text == "")
        {
            Message("Enter Weekly Hours value before saving");
            return;
        }
        if (chkboxQuarterlyDeviation.Checked && txtQuarterDeviationHrs.Text == "")
        {
            cstext1 += "<script language='javascript'>";
            cstext1 += "alert('Enter Quarterly OT Hours value before saving');";
            cstext1 += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", cstext1, false);
            return;
        }
        if (chkboxContinuousAbsent.Checked)
        {
            if (txtContinuousAbsentdays.Text == "" || txtContinuousAbsentdays.Text == "")
            {
                cstext1 += "<script language='javascript'>";
                cstext1 += "alert('Enter continuously Absent Day value before saving');";
                cstext1 += "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", cstext1, false);
                return;
            }
        }
        // Directory.Exists looks at the file system of the server running this page, not the
        // browser's machine. An empty box skips the check.
        if (txtApprovedAttendance.Text != "" && !Directory.Exists(txtApprovedAttendance.Text))
        {
            cstext1 += "<script language='javascript'>";
            cstext1 += "alert('Specified Folder is not available in the current System');";
            cstext1 += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", cstext1, false);
            return;
        }
        try
        {
            int dailyHour = 0;
            String dtformat = "";
            dtformat = Convert.ToString(Session["MDateFormat"]);
            cls_Common objcls = new cls_Common();
            // An unchecked daily option sends "00:00", which converts to 0 minutes. A checked one
            // needs H:M text; for example, "07:45" gives 465.
            dailyHour = ConvertHoursMinsToMinutes(chkboxDailyRqrd.Checked ? Convert.ToString(txtDailyHrs.Text) : "00:00");
            String procesdate = objcls.DateConvertion(dtformat, Convert.ToString(txtProcessDate.Text));
            // The password box left empty keeps the stored password.
            DataTable stored = objSMS.GetPolicyConfigurationDetails().Tables[0];
            String password = txtpwd.Text == "" && stored.Rows.Count > 0 ? Convert.ToString(stored.Rows[0]["password"]) : Convert.ToString(txtpwd.Text);
            // Each disabled option sends 0 for both its flag and its value, so its text box is not
            // parsed. A checked option's text must be a whole number, or Convert.ToInt32 throws
            // and the catch below reports it.
            objSMS.InsertUpdatingPolicyConfigDetails(chkboxDailyRqrd.Checked ? 1 : 0, Convert.ToInt32(dailyHour),
                chkboxDayDeviation.Checked ? 1 : 0, chkboxDayDeviation.Checked ? Convert.ToInt32(txtdayDeviation.Text) : 0,
                chkboxWeeklyDeviation.Checked ? 1 : 0, chkboxWeeklyDeviation.Checked ? Convert.ToInt32(txtWeeklyDeviationHrs.Text) : 0,
                chkboxQuarterlyDeviation.Checked ? 1 : 0, chkboxQuarterlyDeviation.Checked ? Convert.ToInt32(txtQuarterDeviationHrs.Text) : 0,
                chkboxContinuousAbsent.Checked ? 1 : 0, chkboxContinuousAbsent.Checked ? Convert.ToInt32(txtContinuousAbsentdays.Text) : 0, empAutoID,
                Convert.ToString(txtApprovedAttendance.Text), Convert.ToString(txtboxEMPServer1.Text),
                Convert.ToString(txtboxEmpServer2.Text), Convert.ToString(txtboxEmpServer3.Text), Convert.ToString(txtblockingUnblocking.Text),
                Convert.ToString(txtlogDownloading.Text), Convert.ToString(txtuserName.Text), password, procesdate);
            // Clearing the cache makes BindPolicyDetails reload the saved row instead of the copy
            // held in view state.
            ViewState["PolicyConfig"] = "";
            BindPolicyDetails();
            cstext1 += "<script language='javascript'>";
            cstext1 += "alert('Policy Configuration is saved successfully');";
            cstext1 += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", cstext1, false);
        }
        catch (Exception ex)
        {
            // Any failure in parsing, date conversion or the database calls is shown through
            // Message with the full exception text. Nothing after the failing call runs, so no
            // success alert appears.
            Message(ex.ToString());
        }
    }
    #endregion


}
