/*
 * ASP.NET code-behind page that runs no code of its own on load; it only exposes the request's
 * profile and application objects cast to their specific types.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using System.Net.Mail;
using System.Web.SessionState;


using AjaxControlToolkit;



using System.Drawing.Imaging;
using System.Drawing.Drawing2D;




public partial class mypage : System.Web.UI.Page
{


    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            // A direct cast throws InvalidCastException if the profile is not a DefaultProfile.
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Empty, so page loading relies solely on markup and base Page behavior.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
