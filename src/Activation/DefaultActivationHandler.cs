using Microsoft.UI.Xaml;
using VelreRia.Contracts.Services;
using VelreRia.Models;
using VelreRia.ViewModels;

namespace VelreRia.Activation;

/// <summary>
/// Navigates to the first page: the shell in manager mode, otherwise the kiosk page that
/// KioskSettings.Mode names.
/// </summary>
public class DefaultActivationHandler : ActivationHandler<LaunchActivatedEventArgs>
{
    private readonly INavigationService _navigationService;
    private readonly IKioskService _kioskService;

    public DefaultActivationHandler(INavigationService navigationService, IKioskService kioskService)
    {
        _navigationService = navigationService;
        _kioskService = kioskService;
    }

    protected override bool CanHandleInternal(LaunchActivatedEventArgs args)
    {
        // None of the ActivationHandlers has handled the activation.
        return _navigationService.Frame?.Content == null;
    }

    /// <summary>
    /// Manager mode takes priority over KioskSettings.Mode. The launch arguments go to whichever
    /// page is chosen.
    /// </summary>
    protected async override Task HandleInternalAsync(LaunchActivatedEventArgs args)
    {
        if (await _kioskService.IsManagerModeAsync())
        {
            _navigationService.NavigateTo(typeof(MainViewModel).FullName!, args.Arguments);
            return;
        }

        var settings = await _kioskService.GetKioskSettingsAsync();
        // Any mode other than WebBrowser and MixedDesktop, including undefined values, falls back
        // to the media page.
        var pageKey = settings.Mode switch
        {
            KioskMode.WebBrowser => typeof(KioskWebViewModel).FullName!,
            KioskMode.MixedDesktop => typeof(KioskDesktopViewModel).FullName!,
            _ => typeof(KioskMediaViewModel).FullName!,
        };
        _navigationService.NavigateTo(pageKey, args.Arguments);
    }
}
