using System.Collections.Specialized;
using System.Web;
using Serilog;

namespace VelreRia.Notifications;

/// <summary>
/// Windows app notifications are not available on this platform: registering is written to the
/// log and a notification's arguments are parsed for the activation handler.
/// </summary>
public class AppNotificationService : IAppNotificationService
{
    public void Initialize()
    {
        Log.Information("App notifications registered (not shown on this platform)");
    }

    public NameValueCollection ParseArguments(string arguments) => HttpUtility.ParseQueryString(arguments);
}
