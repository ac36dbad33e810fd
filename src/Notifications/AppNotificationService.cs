using System.Collections.Specialized;
using System.Web;
using Serilog;

namespace VelreRia.Notifications;

/// <summary>
/// Windows app notifications are not available on this platform: a notification is written to the
/// log and its arguments are parsed for the activation handler.
/// </summary>
public class AppNotificationService : IAppNotificationService
{
    private bool _isRegistered;

    public void Initialize()
    {
        _isRegistered = true;
        Log.Information("App notifications registered (shown in the log on this platform)");
    }

    public bool Show(string payload)
    {
        if (!_isRegistered)
        {
            return false;
        }

        Log.Information("Notification: {Payload}", payload);
        return true;
    }

    public NameValueCollection ParseArguments(string arguments) => HttpUtility.ParseQueryString(arguments);

    public void Unregister() => _isRegistered = false;
}
