/*
 * Returns a "$"-delimited string describing a sample week or month range for an email schedule as
 * the raw response body. Page_Load copies Frequency, DayFrom, DayTo, Prev_DateFrom and Prev_DateTo
 * from the query string into fields. getValue then passes them to
 * EmailConfiguration.GetSampleWeekDays and writes Fromdate, Todate and frequency from the first
 * row of the first table. When no data set or no row comes back, the body is just "Fail".
 */
using System;
using System.Resources;
using System.Web;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Web.Security;
using ASP;
using System.Data.SqlClient;
using System.Data;

public partial class Masters_EmailSchedule_GetWeekMonthData : Base.BasePage
{
    private int Frequency;
    string DayFrom = "";
    string DayTo = "";
    int Prev_DateFrom=0;
    int Prev_DateTo=0;
    private ResourceManager rm;
    private CultureInfo ci;
    protected override void Page_Load(object sender, EventArgs e)
    {
           
         GC.Collect();
         base.Page_Load(sender, e);

         String lan = Convert.ToString(Session["Session_ActiveLanguage"]);
         rm = new ResourceManager(lan, Assembly.Load("App_GlobalResources"));
         ci = Thread.CurrentThread.CurrentCulture;
         // A missing or empty parameter keeps its default of 0 or "". Numeric parameters must
         // parse as Int32, or Convert.ToInt32 throws FormatException.
         if (Request.QueryString["Frequency"] != null && Request.QueryString["Frequency"] != "")
         {
             Frequency = Convert.ToInt32(Request.QueryString["Frequency"]);
         }

         if (Request.QueryString["DayFrom"] != null && Request.QueryString["DayFrom"] != "")
         {
             DayFrom = Convert.ToString(Request.QueryString["DayFrom"]);
         }

         if (Request.QueryString["DayTo"] != null && Request.QueryString["DayTo"] != "")
         {
             DayTo = Convert.ToString(Request.QueryString["DayTo"]);
         }
         if (Request.QueryString["Prev_DateFrom"] != null && Request.QueryString["Prev_DateFrom"] != "")
         {
             Prev_DateFrom = Convert.ToInt32(Request.QueryString["Prev_DateFrom"]);
         }
         if (Request.QueryString["Prev_DateTo"] != null && Request.QueryString["Prev_DateTo"] != "")
         {
             Prev_DateTo = Convert.ToInt32(Request.QueryString["Prev_DateTo"]);
         }
         getValue(Frequency, DayFrom, DayTo, Prev_DateFrom, Prev_DateTo);      
    }


    /// <summary>
    /// Accumulates the response text. Each non-null column adds a "$" before its value, so columns
    /// A, B and C give "$A$B$C", and a client splitting on "$" gets an empty first element.
    /// </summary>
    private string ConcatenateString = string.Empty;

    private void getValue(int Frequency, string DayFrom, string DayTo, int DateFrom, int DateTo)
    {
        EmailConfiguration objEconfig = new EmailConfiguration();
        DataSet ds = new DataSet();
        ds = objEconfig.GetSampleWeekDays(Frequency, DayFrom, DayTo, Prev_DateFrom, Prev_DateTo);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["Fromdate"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["Fromdate"]);
                }
                if (ds.Tables[0].Rows[0]["Todate"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["Todate"]);
                }

                if (ds.Tables[0].Rows[0]["frequency"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["frequency"]);
                }
            }
            else
            {
                // Response.End aborts the request here, so the final Write below is never reached
                // and "Fail" is the whole body.
                Response.Clear();
                Response.Write("Fail");
                Response.End();
            }
        }
        else
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
        // Null columns are skipped without a placeholder, so a null Fromdate shifts the remaining
        // values left. A row whose three columns are all null produces an empty body.
        Response.Write(ConcatenateString);
        Response.End();
    }
}
