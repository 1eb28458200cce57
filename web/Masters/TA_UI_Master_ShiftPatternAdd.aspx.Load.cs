/*
 * Fills the company list and a 1 to 31 day count on first load, then rebuilds one shift list per
 * day on every request so that their posted choices can be read back. Saving stops with a
 * localized alert on a blank name, on any day left at the "0" placeholder, or on a name the
 * company already uses. Otherwise it stores the pattern with its shifts as a comma list in day
 * order. All texts come from the session's language resources in the current thread culture.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>The shift pattern add page as it loads and saves: company list, number of days, a shift list a day, the insert.</summary>
public partial class Masters_TA_UI_Master_ShiftPatternAdd
{
    private int Count;
    private int intCompanyId;
    private ResourceManager rm;
    private CultureInfo ci;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        if (!Page.IsPostBack)
        {
            CheckPages(201);
            objCommon.menu("ShiftPattern", "201");
            LoadStrings();
            ddlCompany.DataSource = objShift.SelectCompany(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0);
            ddlCompany.DataTextField = "CompanyName";
            ddlCompany.DataValueField = "CompanyId";
            ddlCompany.DataBind();
            // Company "0" is the placeholder. SelectShiftByCompany returns no shifts for it, so
            // each day list holds only its own placeholder until a company is chosen.
            ddlCompany.Items.Insert(0, new ListItem(rm.GetString("ddl_Select", ci), "0"));
            for (int i = 1; i <= 31; i++)
            {
                ddl_NoDays.Items.Add(Convert.ToString(i));
            }
        }
        // This runs on postbacks too. Without it, FindControl in InsertShiftPattern would find no
        // "ddlShiftDay" lists and no posted shift choices would be restored.
        CreateDayShiftLists();
    }

    private void LoadStrings()
    {
        lbl_Header.Text = rm.GetString("ShiftPattern_Header", ci);
        lbl_Company.Text = rm.GetString("ShiftPattern_Company", ci);
        lbl_PatternName.Text = rm.GetString("ShiftPattern_Name", ci);
        lbl_NoDays.Text = rm.GetString("ShiftPattern_NoOfDays", ci);
        btn_Add.Text = rm.GetString("btn_Add", ci);
        btn_Cancel.Text = rm.GetString("btn_Cancel", ci);
    }

    /// <summary>One shift list a day of the pattern, with the chosen company's shifts (rebuilt on every request).</summary>
    private void CreateDayShiftLists()
    {
        DataSet ds = objShiftpattern.SelectShiftByCompany(Convert.ToInt32(ddlCompany.SelectedValue));
        // On first load no day count has been picked yet, so the first item, "1", is read and one
        // list is built.
        int days = Convert.ToInt32(ddl_NoDays.SelectedValue);
        for (int i = 1; i <= days; i++)
        {
            DropDownList ddl = new DropDownList();
            ddl.ID = "ddlShiftDay" + i;
            ddl.DataSource = ds;
            ddl.DataTextField = "Shift_Name";
            ddl.DataValueField = "Shift_Id";
            ddl.DataBind();
            ddl.Items.Insert(0, new ListItem(rm.GetString("ddl_Select", ci), "0"));
            phDays.Controls.Add(new LiteralControl("<p>" + rm.GetString("ShiftPattern_Day", ci) + " " + i + "<br />"));
            phDays.Controls.Add(ddl);
            phDays.Controls.Add(new LiteralControl("</p>"));
        }
    }

    private void InsertShiftPattern()
    {
        string name = txtPatternName.Text.Trim();
        if (name == string.Empty)
        {
            Alert("Alert_Enter_ShiftPatternName");
            return;
        }
        int days = Convert.ToInt32(ddl_NoDays.SelectedValue);
        string shiftIds = string.Empty;
        for (int i = 1; i <= days; i++)
        {
            DropDownList ddl = (DropDownList)phDays.FindControl("ddlShiftDay" + i);
            // A missing list or the "0" placeholder stops the save, so every day of the pattern
            // gets a shift.
            if (ddl == null || ddl.SelectedValue == "0")
            {
                Alert("Alert_SelectShiftForEachDay");
                return;
            }
            // For example, three days with shifts 4, 7 and 4 give "4,7,4", which
            // InsertShiftPattern stores as DayNo 1 to 3.
            shiftIds += (i > 1 ? "," : "") + ddl.SelectedValue;
        }
        // Any count above 0 means a live pattern of this name exists.
        Count = objShiftpattern.CheckShiftPatternName(intCompanyId, name);
        if (Count > 0)
        {
            Alert("Alert_ShiftPatternalreadyexists");
            return;
        }
        objShiftpattern.InsertShiftPattern(intCompanyId, name, days, shiftIds, Convert.ToInt32(Session["EmpAutoID"]));
    }

    private void Alert(string key)
    {
        strflag = "true";
        // All alerts share the key "Alert" on this page type, so at most one is registered per
        // request.
        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString(key, ci) + "');", true);
    }
}
