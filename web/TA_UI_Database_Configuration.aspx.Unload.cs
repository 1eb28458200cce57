using System;
using System.Threading;
using System.Web;

/// <summary>Under Mono the application unloads the moment web.config changes, which would cut off a save that has just written
/// web.config and is still writing the service configs and answering: the unload waits until this page's
/// requests have ended (at most 30 s), and a second more for their answers to leave.</summary>
public partial class TA_UI_Database_Configuration
{
    private static int running;

    static TA_UI_Database_Configuration()
    {
        AppDomain.CurrentDomain.DomainUnload += delegate
        {
            for (int i = 0; i < 300 && Volatile.Read(ref running) > 0; i++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(1000);
        };
    }

    public override void ProcessRequest(HttpContext context)
    {
        Interlocked.Increment(ref running);
        try
        {
            base.ProcessRequest(context);
        }
        finally
        {
            Interlocked.Decrement(ref running);
        }
    }
}
