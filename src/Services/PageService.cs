using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml.Controls;
using VelreRia.Contracts.Services;
using VelreRia.ViewModels;
using VelreRia.Views;

namespace VelreRia.Services;

public class PageService : IPageService
{
    /// <summary>
    /// Key is the view model's full type name; value is the page type.
    /// </summary>
    private readonly Dictionary<string, Type> _pages = new();

    public PageService()
    {
        Configure<MainViewModel, MainPage>();
        Configure<DataGridViewModel, DataGridPage>();
        Configure<ContentGridViewModel, ContentGridPage>();
        Configure<ContentGridDetailViewModel, ContentGridDetailPage>();
        Configure<ListDetailsViewModel, ListDetailsPage>();
        Configure<MediaViewModel, MediaPage>();
        Configure<WebViewViewModel, WebViewPage>();
        Configure<ContentViewModel, ContentPage>();
        Configure<SettingsViewModel, SettingsPage>();
        Configure<PlaylistViewModel, PlaylistPage>();
        Configure<AppsViewModel, AppsPage>();
        Configure<KioskMediaViewModel, KioskMediaPage>();
        Configure<KioskWebViewModel, KioskWebPage>();
        Configure<KioskDesktopViewModel, KioskDesktopPage>();
        Configure<KioskDashboardViewModel, KioskDashboardPage>();
    }

    public Type GetPageType(string key)
    {
        Type? pageType;
        lock (_pages)
        {
            if (!_pages.TryGetValue(key, out pageType))
            {
                // An unknown key throws rather than returning null, so NavigateTo and the menu
                // lookup get an ArgumentException.
                throw new ArgumentException($"Page not found: {key}. Did you forget to call PageService.Configure?");
            }
        }

        return pageType;
    }

    private void Configure<VM, V>()
        where VM : ObservableObject
        where V : Page
    {
        lock (_pages)
        {
            var key = typeof(VM).FullName!;
            // Each view model and each page may be mapped only once. A duplicate throws here, so a
            // wrong registration fails when the service is constructed.
            if (_pages.ContainsKey(key))
            {
                throw new ArgumentException($"The key {key} is already configured in PageService");
            }

            var type = typeof(V);
            if (_pages.ContainsValue(type))
            {
                // Names the key already holding this page, to show where the clash is.
                throw new ArgumentException($"This type is already configured with key {_pages.First(p => p.Value == type).Key}");
            }

            _pages.Add(key, type);
        }
    }
}
