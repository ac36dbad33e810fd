using Microsoft.UI.Xaml;
using VelreRia.Contracts.Services;
using VelreRia.Notifications;

namespace VelreRia.Activation;

/// <summary>
/// Handles a launch whose arguments came from a notification ("action=..."). The program passes
/// only --manager/--kiosk on this platform, so this handler declines every other launch.
/// </summary>
public class AppNotificationActivationHandler : ActivationHandler<LaunchActivatedEventArgs>
{
    private readonly INavigationService _navigationService;
    private readonly IAppNotificationService _notificationService;

    public AppNotificationActivationHandler(INavigationService navigationService, IAppNotificationService notificationService)
    {
        _navigationService = navigationService;
        _notificationService = notificationService;
    }

    protected override bool CanHandleInternal(LaunchActivatedEventArgs args) =>
        args.Arguments?.StartsWith("action=", StringComparison.Ordinal) == true;

    protected override Task HandleInternalAsync(LaunchActivatedEventArgs args)
    {
        var action = _notificationService.ParseArguments(args.Arguments)["action"];
        if (!string.IsNullOrEmpty(action))
        {
            _navigationService.NavigateTo(action);
        }

        return Task.CompletedTask;
    }
}
