using System.Web;

/// <summary>The application class that ASP.global_asax (Global.asax.cs) derives from.</summary>
public class Global : HttpApplication
{
}
