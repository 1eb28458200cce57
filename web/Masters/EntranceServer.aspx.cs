/*
 * Lets the client change the reader of one entrance terminal in a DataSet held in session,
 * returning an empty body. Page_Load needs newvalue, ddlno and type. "In" updates the in-terminal
 * set and "Out" the out-terminal set; any other type changes nothing.
 */
#region List of NameSpaces
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DataAccessLayer;
using System.Resources;
using Base;
#endregion

public partial class Masters_EntranceServer : Base.BasePage, IRequiresSessionState
{
    #region User Defined Functions

    /// <summary>
    /// To handle Postbacks and call the method for processing a page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        Response.Clear();

        // Both numbers must parse as integers or Convert.ToInt32 throws.
        if (Request.QueryString["newvalue"] != null && Request.QueryString["ddlno"] != null && Request.QueryString["type"] != null)
        {
            string strType = Request.QueryString["type"].ToString();
            if (strType == "In")
                UpdateEntranceInDetails(Convert.ToInt32(Request.QueryString["ddlno"].ToString()), Convert.ToInt32(Request.QueryString["newvalue"].ToString()));
            else if (strType == "Out")
                UpdateEntranceOutDetails(Convert.ToInt32(Request.QueryString["ddlno"].ToString()), Convert.ToInt32(Request.QueryString["newvalue"].ToString()));
        }

        Response.End();
    }

    /// <summary>
    /// ddlno counts from 1, so ddlno 2 with newvalue 7 sets Reader_Id of row index 1 to 7. An
    /// absent session set returns without change, and a ddlno outside the rows throws.
    /// </summary>
    private void UpdateEntranceInDetails(int ddlno, int newvalue)
    {
        DataSet ds_InTerminals = new DataSet();

        ds_InTerminals = (DataSet)Session["ds_InTerminals"];
        if (ds_InTerminals == null)
            return;

        DataRow dr = ds_InTerminals.Tables[0].Rows[ddlno - 1];
        {
            dr["Reader_Id"] = newvalue;
        }

        // Writing the set back keeps the session entry on the changed DataSet.
        Session["ds_InTerminals"] = ds_InTerminals;

    }


    /// <summary>
    /// Same steps on the out-terminal set kept under ds_OutTerminals.
    /// </summary>
    private void UpdateEntranceOutDetails(int ddlno, int newvalue)
    {
        DataSet ds_OutTerminals = new DataSet();

        ds_OutTerminals = (DataSet)Session["ds_OutTerminals"];
        if (ds_OutTerminals == null)
            return;

        DataRow dr = ds_OutTerminals.Tables[0].Rows[ddlno - 1];
        {
            dr["Reader_Id"] = newvalue;
        }

        Session["ds_OutTerminals"] = ds_OutTerminals;

    }
    #endregion
}
