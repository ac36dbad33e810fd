using System.Collections.Specialized;

namespace VelreRia.Notifications;

public interface IAppNotificationService
{
    void Initialize();

    /// <summary>
    /// Splits a notification's argument string into named values.
    /// </summary>
    NameValueCollection ParseArguments(string arguments);
}
