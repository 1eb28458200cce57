/*
 * Answers an AJAX request with the number of restricted holidays an employee has left for a leave
 * type, using the employee, leave type and year settings id from the query string. It reads the
 * year's maximum through GetMaximumNoOfHolidays and sums the rows from GetNumberOfHolidaysTaken.
 * It then writes "remaining,from,to" with the dates in the session's date format, or "Fail", or an
 * exception message, and ends the response. This work runs only on the first request, not on
 * postback.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;

 
public partial class Transactions_AjaxRemainingNoOfHolidays : Base.BasePage
{
    DataSet dsRemainingNoOfHolidays = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    DataSet dsMaximumHolidays = new DataSet();
    string FromDate;
    private string ToDate;
    int intYearSettingsId;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["EmpId"]) && !string.IsNullOrEmpty(Request.QueryString["leaveTypeId"]))
            {
                int intEmpId = Convert.ToInt32(Request.QueryString["EmpId"]);
                int intLeaveTypeId = Convert.ToInt32(Request.QueryString["leaveTypeId"]);

                if (Request.QueryString["ApplicationYear"] != string.Empty && Request.QueryString["ApplicationYear"] != null)
                {
                    // Without ApplicationYear the field keeps its default of 0, and that 0 is
                    // passed to both data calls.
                    intYearSettingsId = Convert.ToInt32(Request.QueryString["ApplicationYear"].ToString());
                }

                try
                {
                    /* Get the Restricted hoidays from the General tab LeaveConfiguration */
                    dsMaximumHolidays = objLeaveApplicationEventData.GetMaximumNoOfHolidays(intYearSettingsId);

                    // Naming the table "Details" lets the later Tables["Details"] lookup find it
                    // and sets the element names GetXml emits.
                    dsMaximumHolidays.Tables[0].TableName = "Details";

                    if ((dsMaximumHolidays.Tables[0].Rows[0]["RetrictedHolidays"].ToString() != null))
                    {
                        decimal remainingHolidays;
                        decimal holidaysTaken = 0m;
                        dsRemainingNoOfHolidays = objLeaveApplicationEventData.GetNumberOfHolidaysTaken(intEmpId, intLeaveTypeId, intYearSettingsId);

                        if (dsRemainingNoOfHolidays.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsRemainingNoOfHolidays.Tables[0].Rows)
                            {
                                // The total counts every returned row, whatever its holiday_Id.
                                holidaysTaken = holidaysTaken + Convert.ToDecimal(dr["HolidaysTaken"]);
                                // The dates come from the last row whose holiday_Id equals the
                                // leave type id. If no row matches, FromDate stays null and the
                                // reply is "Fail" even though rows exist.
                                if (Convert.ToInt32(dr["holiday_Id"]) == intLeaveTypeId)
                                {
                                    FromDate = dr["Holiday_FromDate"].ToString();
                                    ToDate = dr["Holiday_ToDate"].ToString();
                                }
                            }

                            // The maximum is read as an integer, and the decimal total is taken
                            // from it: maximum 3 with rows of 1 and 0.5 gives 1.5.
                            remainingHolidays = (Convert.ToInt32(dsMaximumHolidays.Tables[0].Rows[0]["RetrictedHolidays"])) - holidaysTaken;

                            Response.Clear();
                            Response.ContentType = "text/xml";

                            // A reply looks like "1.5,<from>,<to>". The stored dates are parsed
                            // with DateTime.Parse under the current culture, then formatted with
                            // Session["MDateFormat"].
                            Response.Write(FromDate == null ? "Fail" : Convert.ToString(remainingHolidays) + "," + DateTime.Parse(FromDate).ToString(Session["MDateFormat"].ToString()) + "," + DateTime.Parse(ToDate).ToString(Session["MDateFormat"].ToString()));
                        }
                        else
                        {
                            Response.Clear();
                            Response.ContentType = "text/xml";
                            Response.Write("Fail");
                        }
                    }
                    else if (dsMaximumHolidays.Tables["Details"].Rows.Count > 0)
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write(dsMaximumHolidays.GetXml());
                        dsMaximumHolidays.Dispose();
                    }
                    else
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write("Fail");
                    }
                }
                catch (Exception ex)
                {
                    // The message is written without clearing the response, so any text already
                    // written stays ahead of it.
                    Response.Write(ex.Message);
                }
            }
            else
            {
                Response.Write("Fail");
            }
            // Response.End stops page processing, so no page markup is added after the reply. It
            // sits outside the try block, so that catch does not handle it.
            Response.End();
        
        }
    }
}
