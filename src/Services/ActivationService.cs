using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Serilog;
using VelreRia.Activation;
using VelreRia.Contracts.Services;
using VelreRia.Models;
using VelreRia.Views;

namespace VelreRia.Services;

/// <summary>
/// Sets the window content (the shell in manager mode, a frame for the kiosk pages otherwise),
/// applies the theme and the kiosk window mode, runs the activation handlers and shows the window.
/// </summary>
public class ActivationService : IActivationService
{
    private readonly ActivationHandler<LaunchActivatedEventArgs> _defaultHandler;
    private readonly IEnumerable<IActivationHandler> _activationHandlers;
    private readonly IThemeSelectorService _themeSelectorService;
    private readonly INavigationService _navigationService;
    private readonly IKioskService _kioskService;
    private readonly IAppTileService _appTileService;
    private UIElement? _shell = null;

    public ActivationService(ActivationHandler<LaunchActivatedEventArgs> defaultHandler, IEnumerable<IActivationHandler> activationHandlers,
        IThemeSelectorService themeSelectorService, INavigationService navigationService, IKioskService kioskService, IAppTileService appTileService)
    {
        _defaultHandler = defaultHandler;
        _activationHandlers = activationHandlers;
        _themeSelectorService = themeSelectorService;
        _navigationService = navigationService;
        _kioskService = kioskService;
        _appTileService = appTileService;
    }

    public async Task ActivateAsync(object activationArgs)
    {
        await _themeSelectorService.InitializeAsync();

        // Content is set only on the first activation. Later activations keep the shell already in
        // place.
        if (App.MainWindow.Content == null)
        {
            if (await _kioskService.IsManagerModeAsync())
            {
                Log.Information("Starting in manager mode");
                _shell = App.GetService<ShellPage>();
            }
            else
            {
                var settings = await _kioskService.GetKioskSettingsAsync();
                Log.Information("Starting in kiosk mode {Mode}, window mode {WindowMode}", settings.Mode, settings.WindowMode);
                var frame = new Frame();
                // Kiosk pages navigate inside this frame, so the navigation service must hold it
                // before any handler navigates.
                _navigationService.Frame = frame;
                _shell = frame;
                ApplyWindowMode(settings.WindowMode);
            }

            App.MainWindow.Content = _shell;
        }

        // Only the first handler that accepts the arguments runs. The default launch handler is
        // asked separately below.
        var handler = _activationHandlers.FirstOrDefault(h => h.CanHandle(activationArgs));
        if (handler != null)
        {
            await handler.HandleAsync(activationArgs);
        }

        if (_defaultHandler.CanHandle(activationArgs))
        {
            await _defaultHandler.HandleAsync(activationArgs);
        }

        App.MainWindow.Activate();
        await _themeSelectorService.SetRequestedThemeAsync();

        // The local Apps table that every content sync refills.
        await _appTileService.InitializeDefaultTilesAsync();

        // The startup sync runs beside the rest of the launch; it decides itself whether to sync.
        _ = Task.Run(async () => Log.Information("Startup sync finished: {Synced}", await _kioskService.PerformStartupSyncAsync()));
    }

    private static void ApplyWindowMode(KioskWindowMode windowMode)
    {
        try
        {
            // Any mode other than FullScreen gets a fixed 1280 × 800 window.
            if (windowMode == KioskWindowMode.FullScreen)
            {
                App.MainWindow.AppWindow.SetPresenter(AppWindowPresenterKind.FullScreen);
            }
            else
            {
                App.MainWindow.AppWindow.Resize(new Windows.Graphics.SizeInt32(1280, 800));
            }
        }
        catch (Exception ex)
        {
            // A failed mode change is only logged, and the launch carries on.
            Log.Warning(ex, "Could not apply window mode {WindowMode}", windowMode);
        }
    }
}
