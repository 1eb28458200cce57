using System;
using System.Data;
using System.Security.Cryptography;
using System.Web.UI;

namespace Base
{
    /// <summary>Base of every page: the login check, the page-rights check and the alert scripts.</summary>
    public class BasePage : Page
    {
        protected cls_Common objCommon = new cls_Common();
        protected string gstrDateFormat = string.Empty;

        protected virtual void Page_Load(object sender, EventArgs e)
        {
            // A scheduled run (ScheduleId: the report scheduler's link, the encrypted id of an e-mail schedule) runs without a login.
            if ((Session["user"] == null || Convert.ToString(Session["user"]) == string.Empty) && !IsSchedule(Request.QueryString["ScheduleId"]))
            {
                // Response.Redirect with a URL alone ends the response, so the rest of the load
                // does not run.
                Response.Redirect("~/Index.aspx");
            }
            // An empty string when the session has no format, as in a scheduled run.
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        }

        /// <summary>Whether the value decrypts to the id of an e-mail schedule.</summary>
        private static bool IsSchedule(string scheduleId)
        {
            int id;
            try
            {
                // A null value short-circuits. A value that will not decrypt throws one of the two
                // exceptions below and counts as no schedule; any other exception still
                // propagates.
                return scheduleId != null && int.TryParse(Encryption.Decrypt(scheduleId, ""), out id)
                    && new EmailConfiguration().SelectEmailScheduleBasedOnId(id).Tables[0].Rows.Count > 0;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>Sends a user whose group has no rights on the page to the landing page; 0 checks nothing.</summary>
        protected void CheckPages(int pageId)
        {
            if (pageId == 0)
            {
                return;
            }
            // Asks only for the view right of the user's group.
            DataSet ds = new Cls_CheckUser().checkRights(pageId, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
            if (ds.Tables[0].Rows.Count == 0)
            {
                Response.Redirect("~/Masters/MasterLandingPage.aspx");
            }
        }

        protected void Message(string message)
        {
            RegisterScript("alert('" + Escape(message) + "');");
        }

        protected void MessageWithRedirect(string message, string url)
        {
            RegisterScript("alert('" + Escape(message) + "');window.location.href='" + Escape(url) + "';");
        }

        protected void MessagewithClose(string message)
        {
            RegisterScript("alert('" + Escape(message) + "');window.close();");
        }

        private void RegisterScript(string script)
        {
            // A new key for each call, so several messages in one request all register; a repeated
            // key would register only once.
            ClientScript.RegisterStartupScript(GetType(), "Message" + Guid.NewGuid().ToString("N"), script, true);
        }

        private static string Escape(string text)
        {
            // Backslashes are escaped first, so the ones added for quotes are not doubled. Line
            // breaks become spaces because a quoted script string cannot span lines.
            return Convert.ToString(text).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", " ").Replace("\n", " ");
        }
    }
}
