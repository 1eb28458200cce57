/*
 * Builds an employee's leave-policy summary as a bare HTML fragment and writes it straight to the
 * response. Page_Load reads the EmpID query value, loads resources for the session language and
 * calls GenerateControls. GenerateControls writes two sections: one row per policy with its date
 * range, then one table per policy listing each leave type with its number of days. The response
 * is cleared before writing and ended afterwards, so only the fragment is sent.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Net.Mail;

using DataAccessLayer;

public partial class Masters_LeavePolicy_RemoteView : Base.BasePage
{
    CultureInfo ci;
    ResourceManager rm;
    string source_Language;
    private EmployeeEventData objEmployee = new EmployeeEventData();
    int EmpID;
    protected override void Page_Load(Object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // With no EmpID, or an empty one, nothing extra is written. A non-numeric value makes
        // Convert.ToInt32 throw.
        if (Request.QueryString["EmpID"] != null && Request.QueryString["EmpID"] != "")
        {
            EmpID = Convert.ToInt32(Request.QueryString["EmpID"].ToString());

            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The resource base name is the session language, looked up in App_GlobalResources. It
            // supplies the Caption_Policy label used in the table headers.
            rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            GenerateControls();
        }
    }
    private void GenerateControls()
    {
        Response.Clear();
        DataSet ds = new DataSet();

        ds = objEmployee.select_EmpLeavepolicyDetails(EmpID);
        string strHTML = "";
        strHTML = strHTML + "<div id='tbl_LeavePolicy'>";
        string FrmDat; string TDat;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Both dates are parsed from their string form and formatted with the session's
            // MDateFormat pattern.
            FrmDat = Convert.ToDateTime(dr["FromDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            TDat = Convert.ToDateTime(dr["ToDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            strHTML = strHTML + "<div class='row form-group'><div class='col-md-2'>" + HttpUtility.HtmlEncode(Convert.ToString(dr["PolicyName"])) + "</div>" +
                     "<div class='col-md-3'><label class='form-control'>" + FrmDat + "</label></div>" +
                     "<div class='col-md-3'><label class='form-control'>" + TDat + "</label></div></div>";
        }
        strHTML = strHTML + "</div>";
        ds.Dispose();
        {
            DataSet _ds = new DataSet();
            _ds = objEmployee.select_EmpLeavepolicyLeaveDetails(EmpID);
            strHTML = strHTML + "<div id='div_LeavePolicydetails'><table id='tbl_LeavePolicydetails'class='table das-table1 TableWidth1'>";

            int leavePolicyId = 0;
            // The colspan counts every leave row for every policy, not one policy's rows. For
            // example, five rows over two policies give colspan=5 on both headers.
            int totalcolspan = _ds.Tables[0].Rows.Count;
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                // The first row opens the first table's header and its data row.
                if (leavePolicyId == 0)
                {
                    strHTML = strHTML + "<tr><th class='empheader pull-left-button' colspan=" + totalcolspan + " style='padding:5px 10px 0px 10px'><label>" + rm.GetString("Caption_Policy", ci) + "</label> : <b>" +
                                   HttpUtility.HtmlEncode(Convert.ToString(dr["PolicyName"])) + "</b></th></tr>" + "<tr>";
                }
                // A change in Emp_LeavePolicyId closes the current row and table and opens a new
                // one. Rows must therefore arrive grouped by policy to give one table per policy.
                // The new table's id uses the previous policy's id.
                if (leavePolicyId != 0 && leavePolicyId != Convert.ToInt32(dr["Emp_LeavePolicyId"]))
                {
                    strHTML = strHTML + "</tr>" +
                       "</table><br/>" +
                       "<table id='tbl_LeavePolicydetails" + (leavePolicyId) + "' class='table das-table1 TableWidth1'>" +
                       "<tr><th class='empheader pull-left-button' colspan=" + totalcolspan + " style='padding:5px 10px 0px 10px'><label>" + rm.GetString("Caption_Policy", ci) + "</label> : <b>" +
                                    HttpUtility.HtmlEncode(Convert.ToString(dr["PolicyName"])) + "</b></th></tr>" + "<tr>";
                }
                if (leavePolicyId == 0 || leavePolicyId != Convert.ToInt32(dr["Emp_LeavePolicyId"]))
                {
                    leavePolicyId = Convert.ToInt32(dr["Emp_LeavePolicyId"]);
                }
                strHTML = strHTML + "<td><b>" + HttpUtility.HtmlEncode(Convert.ToString(dr["LeaveType"])) + "</b><br>";
                strHTML = strHTML + "<br>" + Convert.ToString(dr["No_Of_Days"]) + "</td>";
            }
            strHTML = strHTML + "</tr></table></div><br>";
            Response.Write(strHTML);
            // Response.End stops page processing, so no page markup follows the fragment.
            Response.End(); 
        }
        
        
    }
}
