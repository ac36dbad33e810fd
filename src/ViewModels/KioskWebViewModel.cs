using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml;
using Serilog;
using VelreRia.Contracts.Services;
using VelreRia.Models;

namespace VelreRia.ViewModels;

/// <summary>
/// Drives the kiosk web page from KioskSettings.WebBrowser: the start address, the address bar, the
/// control bar (shown when navigation is allowed), the top margin, the auto refresh timer and which
/// navigations are allowed. The start address is an absolute http or https URL passed as the
/// navigation parameter (string or Uri), otherwise HomeUrl.
/// </summary>
public partial class KioskWebViewModel : ObservableRecipient, IDisposable
{
    private readonly IKioskService _kioskService;
    private WebBrowserSettings? _settings;
    private Timer? _refreshTimer;

    [ObservableProperty]
    private Uri? _source;

    [ObservableProperty]
    private bool _showAddressBar;

    [ObservableProperty]
    private bool _showControlBar;

    [ObservableProperty]
    private Thickness _topMargin;

    /// <summary>
    /// Raised on a timer thread every RefreshInterval while auto refresh is on.
    /// </summary>
    public event EventHandler? RefreshRequested;

    /// <summary>
    /// Null when auto refresh is off or its interval is not a positive number of minutes.
    /// </summary>
    public TimeSpan? RefreshInterval =>
        _settings is { AutoRefresh: true, RefreshIntervalMinutes: > 0 }
            ? TimeSpan.FromMinutes(_settings.RefreshIntervalMinutes)
            : null;

    public KioskWebViewModel(IKioskService kioskService)
    {
        _kioskService = kioskService;
    }

    public async Task InitializeAsync(object? parameter)
    {
        var kioskSettings = await _kioskService.GetKioskSettingsAsync();
        _settings = kioskSettings.WebBrowser;

        ShowAddressBar = _settings.ShowAddressBar;
        ShowControlBar = _settings.AllowNavigation;
        TopMargin = new Thickness(0, _settings.TopMarginPixels, 0, 0);
        Source = GetStartUri(parameter, _settings.HomeUrl);
        Log.Information("Kiosk web page: start {Uri}, address bar {ShowAddressBar}, navigation allowed {AllowNavigation}",
            Source, ShowAddressBar, _settings.AllowNavigation);

        StartAutoRefresh();
    }

    /// <summary>
    /// With AllowNavigation off only addresses on the start address's host are allowed.
    /// </summary>
    public bool IsNavigationAllowed(string? uri)
    {
        if (_settings is null || _settings.AllowNavigation)
        {
            return true;
        }

        return Source is not null
            && Uri.TryCreate(uri, UriKind.Absolute, out var target)
            && string.Equals(target.Host, Source.Host, StringComparison.OrdinalIgnoreCase);
    }

    private static Uri? GetStartUri(object? parameter, string homeUrl)
    {
        var passed = parameter switch
        {
            Uri uri => uri,
            string text when Uri.TryCreate(text.Trim(), UriKind.Absolute, out var uri) => uri,
            _ => null
        };
        if (passed is { IsAbsoluteUri: true } && (passed.Scheme == Uri.UriSchemeHttp || passed.Scheme == Uri.UriSchemeHttps))
        {
            return passed;
        }

        if (Uri.TryCreate(homeUrl?.Trim(), UriKind.Absolute, out var home))
        {
            return home;
        }

        Log.Warning("Kiosk web page: HomeUrl {HomeUrl} is not an absolute address", homeUrl);
        return null;
    }

    private void StartAutoRefresh()
    {
        _refreshTimer?.Dispose();
        _refreshTimer = null;

        if (RefreshInterval is not { } interval)
        {
            return;
        }

        Log.Information("Kiosk web page: auto refresh every {Interval}", interval);
        _refreshTimer = new Timer(_ =>
        {
            Log.Information("Kiosk web page: auto refresh of {Uri}", Source);
            RefreshRequested?.Invoke(this, EventArgs.Empty);
        }, null, interval, interval);
    }

    public void Dispose()
    {
        _refreshTimer?.Dispose();
        _refreshTimer = null;
    }
}
