/*
 * Shows the page name and the exception message stored in the session, HTML-encoded. The inner
 * exception's message is preferred, so the cause of a wrapped exception is shown.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>Shows the error that Global's Application_Error kept in the session.</summary>
public class Error_Page_ErrorPage : Page
{
    protected Label lblPageName;
    protected Label lblError;

    protected void Page_Load(object sender, EventArgs e)
    {
        Exception exception = Session["Exception"] as Exception;
        lblPageName.Text = Server.HtmlEncode(Convert.ToString(Session["PageName"]));
        if (exception != null)
        {
            lblError.Text = Server.HtmlEncode((exception.InnerException ?? exception).Message);
        }
    }
}
