using VelreRia.Models;
using VelreRia.Services;
using VelreRia.ViewModels;

namespace VelreRia.Tests;

public class KioskWebTests
{
    /// <summary>
    /// Settings are saved through one KioskService and read by the view model through another, so
    /// only persisted values count. HomeUrl is reset on every call so no earlier test's page
    /// carries over.
    /// </summary>
    private static async Task<KioskWebViewModel> StartAsync(Action<WebBrowserSettings> configure, object? parameter = null)
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        var settings = await kioskService.GetKioskSettingsAsync();
        settings.Mode = KioskMode.WebBrowser;
        settings.WebBrowser = new WebBrowserSettings { HomeUrl = "https://kiosk-home.example/start" };
        configure(settings.WebBrowser);
        await kioskService.SaveKioskSettingsAsync(settings);

        var viewModel = new KioskWebViewModel(new KioskService(TestProfile.NewSettings()));
        await viewModel.InitializeAsync(parameter);
        return viewModel;
    }

    [Fact]
    public async Task KioskWebPageIsDrivenByTheSavedWebBrowserSettings()
    {
        using var viewModel = await StartAsync(s =>
        {
            s.ShowAddressBar = true;
            s.AllowNavigation = false;
            s.AutoRefresh = true;
            s.RefreshIntervalMinutes = 15;
            s.TopMarginPixels = 48;
        });

        Assert.Equal(new Uri("https://kiosk-home.example/start"), viewModel.Source);
        Assert.True(viewModel.ShowAddressBar);
        // With navigation off the control bar stays hidden even though the address bar is shown.
        Assert.False(viewModel.ShowControlBar);
        Assert.Equal(48, viewModel.TopMargin.Top);
        Assert.Equal(TimeSpan.FromMinutes(15), viewModel.RefreshInterval);
    }

    /// <summary>
    /// The interval stays null unless AutoRefresh is on and the minutes are above zero. Zero and
    /// negative values both mean no refresh.
    /// </summary>
    [Theory]
    [InlineData(false, 30)]
    [InlineData(true, 0)]
    [InlineData(true, -5)]
    public async Task NoAutoRefreshWhenItIsOffOrTheIntervalIsNotPositive(bool autoRefresh, int minutes)
    {
        using var viewModel = await StartAsync(s =>
        {
            s.AutoRefresh = autoRefresh;
            s.RefreshIntervalMinutes = minutes;
        });

        Assert.Null(viewModel.RefreshInterval);
    }

    /// <summary>
    /// When navigation is off, only the start host passes, compared without regard to case and
    /// ignoring path and query. A matching path on another host is refused, and so is a target that
    /// does not parse.
    /// </summary>
    [Theory]
    [InlineData(true, "https://elsewhere.example/page", true)]
    [InlineData(false, "https://KIOSK-HOME.example/other?x=1", true)]
    [InlineData(false, "https://elsewhere.example/start", false)]
    [InlineData(false, "not an address", false)]
    public async Task NavigationIsLimitedToTheStartHostWhenNotAllowed(bool allowNavigation, string target, bool allowed)
    {
        using var viewModel = await StartAsync(s => s.AllowNavigation = allowNavigation);

        Assert.Equal(allowed, viewModel.IsNavigationAllowed(target));
    }

    /// <summary>
    /// Only http and https values replace the home URL, whether given as a string or a Uri.
    /// Switches, other schemes and null fall back to HomeUrl.
    /// </summary>
    public static TheoryData<object?, string> StartParameters => new()
    {
        { "https://tile.example/menu", "https://tile.example/menu" },
        { new Uri("http://tile.example/"), "http://tile.example/" },
        { "--kiosk", "https://kiosk-home.example/start" },
        { "file:///etc/hosts", "https://kiosk-home.example/start" },
        { null, "https://kiosk-home.example/start" },
    };

    [Theory]
    [MemberData(nameof(StartParameters))]
    public async Task AnHttpAddressPassedAsParameterReplacesTheHomeUrl(object? parameter, string expected)
    {
        using var viewModel = await StartAsync(_ => { }, parameter);

        Assert.Equal(new Uri(expected), viewModel.Source);
    }
}
