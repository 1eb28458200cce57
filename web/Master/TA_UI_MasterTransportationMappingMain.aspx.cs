/*
 * Serves an ASP.NET page that localizes its header and the vehicle and route labels. On first load
 * it calls CheckPages(0) and sets up the "OrgSettings" menu. On every request it builds a
 * ResourceManager from the session's active language, points the breadcrumb at the session's site
 * map provider, and fills the labels using the current thread culture.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

public class Master_TA_UI_MasterTransportationMappingMain : Base.BasePage
{
    protected Label lbl_HeaderTransportation;
    protected SiteMapPath site;
    protected Label lbl_VehicleMaster;
    protected Label lbl_RouteMaster;

    ResourceManager rm;
    private cls_Common objCommon = new cls_Common();
    
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }

    }
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // CheckPages and the menu setup run only on the first request, not on postbacks.
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objCommon.menu("OrgSettings", "Transportation ");
        }
        CultureInfo ci;
        string LangCulture = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The resource base name comes from the session language, and it is rebuilt on every
        // request because LoadStrings reads it.
        rm = new ResourceManager(LangCulture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        this.site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci); 
    }
    /// <summary>
    /// This needs rm to be assigned first, and it rewrites the labels on every request, postbacks
    /// included.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        this.lbl_HeaderTransportation.Text = rm.GetString("Masters_Transportation_Transportatipn", ci);
        this.lbl_VehicleMaster.Text = rm.GetString("Masters_Transportation_Vehicle_Master", ci);
        this.lbl_RouteMaster.Text = rm.GetString("Masters_Transportation_Route_Master", ci);
    }
}
