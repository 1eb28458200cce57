/*
 * Returns an HTML fragment for one editable range row: a From box, a To box, a RoundedAs box and a
 * Delete button, for a client script to insert into a list of rows. Page_Load picks the resource
 * set named by the session language. When a controlID is given, GenerateControls writes the
 * fragment as the whole response. The controlID is appended to every element id and name and
 * passed to the client functions, so each row is told apart by its number.
 */
#region List of NameSpaces

using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using Base;

#endregion

public partial class Masters_ConfigurationControlsCreation : Base.BasePage, IRequiresSessionState
{
    #region Declarations
    private int PolicyID;
    private string Policy;
    /// <summary>
    /// Row number from the query string; with 3 the elements become txt_From3, txt_To3,
    /// txt_RoundedAs3 and Del_Button3.
    /// </summary>
    private int controlID;
    ResourceManager rm;
    CultureInfo ci;

    #endregion

    #region ExcecutionFlow
    /// <summary>
    /// Tri gering Page load and call the user defind functions
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        GC.Collect();
        base.Page_Load(sender, e);

        string strActiveLanguage;
        // The session must hold this entry, as ToString on a missing value throws; its text is
        // used as the resource base name.
        strActiveLanguage = Session["Session_ActiveLanguage"].ToString();

        rm = new ResourceManager(strActiveLanguage, Assembly.Load("App_GlobalResources"));
        // The current thread culture picks which translation GetString returns.
        ci = Thread.CurrentThread.CurrentCulture;


        // Without a controlID nothing is written and the page renders normally; a non-numeric
        // value makes Convert.ToInt32 throw.
        if (Request.QueryString["controlID"] != null && Request.QueryString["controlID"] != "")
        {
            controlID = Convert.ToInt32(Request.QueryString["controlID"].ToString());
            GenerateControls();
        }

    }
    #endregion

    #region User Defined Functions
    /// <summary>
    /// Method to Generate Controls.
    /// </summary>
    private void GenerateControls()
    {
        // Discards anything already buffered so the body holds only the table.
        Response.Clear();
        string builder = "";

        builder += "<table id='tbl_LeavePolicy' width='100%'>";
        builder += "<tr class='pull-left-button'>";
        // The blur call passes the element, the row number and thirteen localized messages by
        // position, so their order must match the parameters of RoundoffValidation. Each message
        // sits inside single quotes, so translations must not contain one. MaxLength 5 fits an
        // hh:mm value.
        builder += "<td class='td pull-left-button'><input type='text' name='txt_From" + controlID + "'  "
        + "ID='txt_From" + controlID + "' "
        + "Class='textbox_short' onpaste='return false' ondrop='return false' oncut='return false' "
        + "EnableViewState='true' runat='server' MaxLength='5' onblur=\"javascript:return RoundoffValidation(this," + controlID + ",'" + rm.GetString("Alert_EnterStartTimeTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidStartTime", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbegreaterthanoneminuteofpreviousEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbelesserthancurrentEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_EntervalidEndTimehhmm", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTimeandmaximumof", ci) + "','" + rm.GetString("Alert_EndTimeshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbelesserthanoneminuteofnextStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbegreaterthancurrentStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidRoundedAs", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "');\"/>";
        builder += "</td>";
        // The To box sends the same thirteen messages in the same order, so one client function
        // serves both boxes of a row.
        builder += "<td class='td pull-left-button'><input type='text' name='txt_To" + controlID + "'  "
        + "ID='txt_To" + controlID + "' "
        + "Class='textbox_short' onpaste='return false' ondrop='return false' oncut='return false' "
        + "EnableViewState='true' runat='server' MaxLength='5' onblur=\"javascript:return RoundoffValidation(this," + controlID + ",'" + rm.GetString("Alert_EnterStartTimeTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidStartTime", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbegreaterthanoneminuteofpreviousEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbelesserthancurrentEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_EntervalidEndTimehhmm", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTimeandmaximumof", ci) + "','" + rm.GetString("Alert_EndTimeshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbelesserthanoneminuteofnextStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbegreaterthancurrentStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidRoundedAs", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "');\"/>";
        builder += "</td>";
        // The RoundedAs box has no blur handler; the RoundedAs messages are carried only by the
        // From and To calls.
        builder += "<td class='td pull-left-button'><input type='text' name='txt_RoundedAs" + controlID + "'  "
        + "ID='txt_RoundedAs" + controlID + "' "
        + "Class='textbox_short' onpaste='return false' ondrop='return false' oncut='return false' "
        + "EnableViewState='true' runat='server' MaxLength='5'/>";
        builder += "</td>";
        // runat and EnableViewState are sent as plain text in a response string, so ASP.NET does
        // not process them here. The button calls removeRowOT with the row number, itself and a
        // localized message.
        builder += "<td class='td pull-left-button'><input Class=\"but\" id=\"Del_Button" + controlID + "\" type=\"button\" value=\"" + rm.GetString("btn_Delete", ci) + "\" "
        + "runat=\"server\" "
        + "OnClick=\"javascript:return removeRowOT(" + controlID + ",this,'" + rm.GetString("Alert_Deleteonebyonefromlastdata", ci) + "');\"/>";
        builder += "</td></tr>";
        builder += "</table >";

        Response.Write(builder);
        // Ends the request so the page's own markup is not appended to the fragment.
        Response.End();
    }
    #endregion
}
