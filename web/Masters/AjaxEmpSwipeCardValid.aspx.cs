/*
 * Answers an AJAX duplicate check for an employee swipe card with a bare "Success" or "Fail" body.
 * Page_Load reads the card, the operation type and the record id from the query string and passes
 * them to the employee data object. A zero result maps to "Success" and any other result to
 * "Fail".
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
using System.Resources;
using Base;

#endregion

public partial class Masters_AjaxEmpSwipeCardValid : Base.BasePage, IRequiresSessionState
{
    #region Declarations

    /// <summary>
    /// Data object whose duplicate check decides the response.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();
    private String gstrAutoId;
    private String gstrSwipeCard, gstrType;

    #endregion

    /// <summary>
    /// To handle Postbacks and call the method for processing a page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (Request.QueryString["EmpSwipeCard"] != null &&
            Request.QueryString["EmpSwipeCard"] != "")
        {
            gstrSwipeCard = Convert.ToString(Request.QueryString["EmpSwipeCard"]);
        }
        if (Request.QueryString["inType"] != null &&
            Request.QueryString["inType"] != "")
        {
            gstrType = Convert.ToString(Request.QueryString["inType"]);
        }
        if (Request.QueryString["AutoID"] != null &&
            Request.QueryString["AutoID"] != "")
        {
            gstrAutoId = Convert.ToString(Request.QueryString["AutoID"]);
        }
        // Starts at zero, so a missing inType, or one other than "Add" or "Modify", skips the
        // check and answers "Success".
        int intIsEmployeeSwipeCardExists = 0;

        // Both branches make the same call, and the type travels in the third argument.
        if (gstrType == "Add")
        {
            intIsEmployeeSwipeCardExists = objEmployee.CheckDuplicateEmployeeSwipeCardAddupdate(gstrSwipeCard, gstrAutoId, gstrType);
        }
        else if (gstrType == "Modify")
        {
            intIsEmployeeSwipeCardExists = objEmployee.CheckDuplicateEmployeeSwipeCardAddupdate(gstrSwipeCard, gstrAutoId, gstrType);
        }

        if (intIsEmployeeSwipeCardExists == 0)
        {
            // Clearing first leaves only the status word in the body, and End stops the page from
            // rendering its own markup after it.
            Response.Clear();
            Response.Write("Success");
            Response.End();
        }
        else
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }

    }
}
