/*
 * Loads the on-duty entry page and saves one entry. Page_Load builds the message resources and
 * checks access on every request, and it fills the employee list only on the first load.
 * btn_Save_Click checks its inputs in a fixed order and stops with a message at the first failure:
 * employee, dates, parsable date-times, then out after in. Only then does it insert the entry and
 * clear the text boxes.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web.UI.WebControls;

/// <summary>The on-duty entry page as it loads and saves an entry, its dates put in form by ToConvertProperFormat.</summary>
public partial class Transactions_TA_UI_Transactions_OnDutyAdd
{
    OnDutyEventData objOnDutyEventData = new OnDutyEventData();
    ResourceManager rm;
    CultureInfo ci;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // rm and ci are rebuilt on every request, postbacks included, because btn_Save_Click reads
        // both and page fields do not survive between requests.
        rm = new ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        CheckPages(301);
        if (!IsPostBack)
        {
            ddl_Employee.DataSource = objOnDutyEventData.GetEmployees();
            ddl_Employee.DataTextField = "Employee_Name";
            ddl_Employee.DataValueField = "Employee_Id";
            ddl_Employee.DataBind();
            // The placeholder is inserted after DataBind so it stays first. Its empty value is
            // what the save treats as no employee selected.
            ddl_Employee.Items.Insert(0, new ListItem("-Select-", ""));
            rbSingleDayYes.Checked = true;
        }
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        if (ddl_Employee.SelectedValue == string.Empty)
        {
            Message(rm.GetString("Alert_SelectEmployee", ci));
            return;
        }
        // In single-day mode only the shift date is required. Otherwise both the in date and the
        // out date must be filled.
        if (rbSingleDayYes.Checked ? txt_ShiftDate.Text.Trim() == string.Empty : (txt_InDate.Text.Trim() == string.Empty || txt_OutDate.Text.Trim() == string.Empty))
        {
            Message(rm.GetString("Alert_EnterOnDutyDate", ci));
            return;
        }
        string strInDate = string.Empty, strOutDate = string.Empty;
        // The parse below needs both strings back in yyyy-MM-dd form.
        ToConvertProperFormat(ref strInDate, ref strOutDate);
        DateTime dtmIn, dtmOut;
        // The second format accepts a one-digit hour: "9:05" passes, "09:05" matches the first
        // format, and "9:5" fails both.
        string[] formats = { "yyyy-MM-dd HH:mm", "yyyy-MM-dd H:mm" };
        if (!DateTime.TryParseExact(strInDate + " " + txt_InTime.Text.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtmIn)
            || !DateTime.TryParseExact(strOutDate + " " + txt_OutTime.Text.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtmOut))
        {
            Message(string.Format(rm.GetString("Alert_EnterValidDatesAndTimes", ci), gstrDateFormat));
            return;
        }
        // Equal in and out times are rejected as well.
        if (dtmOut <= dtmIn)
        {
            Message(rm.GetString("Alert_OutLaterThanIn", ci));
            return;
        }
        objOnDutyEventData.InsertOnDuty(Convert.ToInt32(ddl_Employee.SelectedValue), dtmIn, dtmOut, txt_Reason.Text.Trim());
        // After a save only the text boxes are cleared. The selected employee and the single-day
        // choice stay as they were.
        txt_ShiftDate.Text = txt_InDate.Text = txt_OutDate.Text = txt_InTime.Text = txt_OutTime.Text = txt_Reason.Text = string.Empty;
        Message(rm.GetString("Alert_OnDutyEntrySaved", ci));
    }
}
