using System.Web;

/// <summary>The application class that ASP.global_asax (004_part) derives from.</summary>
public class Global : HttpApplication
{
}
