using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using VelreRia.ViewModels;

namespace VelreRia.Views;

/// <summary>
/// The kiosk desktop: its frame shows the dashboard, and a browser tile's page
/// (KioskWebPage) until nobody has touched the screen for DesktopSettings.BrowserIdleTimeoutSeconds.
/// </summary>
public sealed partial class KioskDesktopPage : Page
{
    private readonly KioskDesktopViewModel _viewModel;
    private readonly DispatcherTimer _browserIdleTimer = new();

    public KioskDesktopPage()
    {
        _viewModel = App.GetService<KioskDesktopViewModel>();
        InitializeComponent();

        KioskFrameInstance.Navigated += OnKioskFrameNavigated;
        _browserIdleTimer.Tick += OnBrowserIdle;
        AddHandler(PointerMovedEvent, new PointerEventHandler(OnUserActivity), true);
        AddHandler(PointerPressedEvent, new PointerEventHandler(OnUserActivity), true);
        AddHandler(PointerWheelChangedEvent, new PointerEventHandler(OnUserActivity), true);
        AddHandler(KeyDownEvent, new KeyEventHandler(OnUserActivity), true);
    }

    protected override async void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);
        await _viewModel.InitializeAsync();
        KioskFrameInstance.Navigate(typeof(KioskDashboardPage));
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        _browserIdleTimer.Stop();
    }

    private void OnKioskFrameNavigated(object sender, NavigationEventArgs e)
    {
        _browserIdleTimer.Stop();
        var idleSeconds = _viewModel.Settings?.BrowserIdleTimeoutSeconds ?? 0;
        // A timeout of zero or less keeps the browser open.
        if (e.SourcePageType == typeof(KioskWebPage) && idleSeconds > 0)
        {
            _browserIdleTimer.Interval = TimeSpan.FromSeconds(idleSeconds);
            _browserIdleTimer.Start();
        }
    }

    private void OnUserActivity(object sender, RoutedEventArgs e)
    {
        if (_browserIdleTimer.IsEnabled)
        {
            // Restarting the timer starts the idle time again.
            _browserIdleTimer.Stop();
            _browserIdleTimer.Start();
        }
    }

    private void OnBrowserIdle(object? sender, object e)
    {
        _browserIdleTimer.Stop();
        if (KioskFrameInstance.CanGoBack)
        {
            KioskFrameInstance.GoBack();
        }
        else
        {
            KioskFrameInstance.Navigate(typeof(KioskDashboardPage));
        }
    }
}
