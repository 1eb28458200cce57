/*
 * Saves a new shift pattern from the add form and returns the user to the shift pattern list. The
 * Add button requires a company to be chosen, then calls InsertShiftPattern. Cancel goes back to
 * the list without saving, and the company list's DataBound handler gives each option a tooltip.
 */
#region NameSpaces

using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Resources;

#endregion NameSpaces

public partial class Masters_TA_UI_Master_ShiftPatternAdd : Base.BasePage
{
    private string strflag = "";
    DataSet ds_Shift = new DataSet();
    ShiftPatternEventData objShiftpattern = new ShiftPatternEventData();
    ShiftEvenData objShift = new ShiftEvenData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objCommon = new cls_Common();
    string gstrUserGroupName = string.Empty;
    #region EventHandlers

    protected void btn_Add_Click(object sender, EventArgs e)
    {
        //==============================
        //INSERT RECORDS INTO THE DATABASE
        //==============================
        if (ddlCompany.SelectedValue != "0")
        {
            // Any value other than "0" counts as a chosen company; "0" means none and leads to the
            // alert below, so InsertShiftPattern is never reached without a company.
            intCompanyId = Convert.ToInt32(ddlCompany.SelectedValue);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Select_Company", ci) + "');", true);
            return;
        }
        InsertShiftPattern();
        //==============
        //Dispay Success Message
        //================
        if (Count == 0 && strflag != "true")
        {
            // The success alert appears only when Count is 0 and strflag is not "true" after the
            // insert; location.replace then swaps this page for the list, so Back does not return
            // to the filled form.
            string scriptString = "";
            scriptString += "<script language='javascript'>";
            scriptString += "alert('" + rm.GetString("Alert_ShiftPatternsavedsuccessfully", ci) + "');";
            scriptString += "location.replace('TA_UI_Master_ShiftPattern.aspx');";
            scriptString += "</script>";

            // The last argument is false because scriptString already carries its own script tags.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", scriptString, false);
        }

    }

    //======================
    // STATE CHANGED
    //======================

    protected void ddl_NoDays_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    //=================
    // CANCEL
    //=================
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Masters/TA_UI_Master_ShiftPattern.aspx");
    }

    protected void butSelect_Click(object sender, EventArgs e)
    {
    }

    #endregion EventHandlers


    #region  Functions

    protected void ddlCompany_DataBound(object sender, System.EventArgs e)
    {
        DropDownList lstView = sender as DropDownList;
        if (lstView != null)
        {
            foreach (ListItem li in lstView.Items)
            {
                // Copying the text into the title attribute lets a name cut off by the dropdown
                // width be read on hover.
                li.Attributes["title"] = li.Text;
            }
        }
    }
    #endregion Functions
}
