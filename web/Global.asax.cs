/*
 * Handles application-wide errors and request endings. When an unhandled error wraps an inner
 * exception, it stores the exception and the requested page name in session state (if a session
 * exists), clears the error and redirects to an error page. At the end of each request, a 401
 * response has its body cleared. A small factory class builds instances of the application class.
 */
namespace ASP {
    using System;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.SessionState;
    
    
    [CompilerGlobalScope()]
    public class global_asax : Global {
        private static bool @__initialized;
        
        #region Functions
        
        #pragma warning disable 1591
        
        void Application_Error(object obj, EventArgs e) 
        {
            Exception exception = Server.GetLastError();
            if((exception != null))
            {
                // Exceptions without an inner exception are left alone, so the error stays set and
                // default error handling runs.
                if((exception.InnerException != null))
                {
                    if((Context.Session != null))
                    {
                        Session["Exception"] = exception;
                        // For a request to /app/Orders.aspx the last URL segment is "Orders.aspx".
                        Session["PageName"] = Convert.ToString(Request.Url.Segments[(Request.Url.Segments.Length - 1)]);
                    }
                    // The error is cleared before redirecting so that the default error response
                    // does not replace the redirect.
                    Server.ClearError();
                    Response.Redirect("~/Error Page/ErrorPage.aspx");
                }
            }
        }
        
        protected void Application_EndRequest(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            // Status holds text such as "401 Unauthorized", so its first three characters are the
            // numeric code.
            if ((context.Response.Status.Substring(0, 3).Equals("401")))
            {
                context.Response.ClearContent();
            }
        }
        
        #pragma warning restore 1591
        
        #endregion
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public global_asax() {
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
namespace __ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Security.Principal;
    using System.Web.Security;
    using System.Web.Compilation;
    using System.Web.UI;
   
    internal class FastObjectFactory_app_global_asax {
        
        private FastObjectFactory_app_global_asax() {
        }
        
        private static object Create_ASP_global_asax() {
            return new ASP.global_asax();
        }
    }
}
