using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Web.WebView2.Core;
using Serilog;
using VelreRia.Contracts.Services;
using VelreRia.Contracts.ViewModels;

namespace VelreRia.ViewModels;

public partial class WebViewViewModel : ObservableRecipient, INavigationAware
{
    [ObservableProperty]
    private Uri source = new("https://docs.microsoft.com/windows/apps/");

    [ObservableProperty]
    private bool isLoading = true;

    [ObservableProperty]
    private bool hasFailures;

    public IWebViewService WebViewService
    {
        get;
    }

    public WebViewViewModel(IWebViewService webViewService)
    {
        WebViewService = webViewService;
    }

    [RelayCommand]
    private void Reload()
    {
        Log.Information("WebView page: reload");
        // The flags are reset before reloading so the error view hides until NavigationCompleted
        // reports again.
        HasFailures = false;
        IsLoading = true;
        WebViewService.Reload();
    }

    [RelayCommand(CanExecute = nameof(BrowserCanGoForward))]
    private void BrowserForward()
    {
        Log.Information("WebView page: forward");
        // CanExecute can lag between notifications, so the service is asked again.
        if (WebViewService.CanGoForward)
        {
            WebViewService.GoForward();
        }
    }

    private bool BrowserCanGoForward() => WebViewService.CanGoForward;

    [RelayCommand(CanExecute = nameof(BrowserCanGoBack))]
    private void BrowserBack()
    {
        Log.Information("WebView page: back");
        if (WebViewService.CanGoBack)
        {
            WebViewService.GoBack();
        }
    }

    private bool BrowserCanGoBack() => WebViewService.CanGoBack;

    public void OnNavigatedTo(object parameter)
    {
        Log.Information("WebView page: opening {Uri}", Source);
        // The handler is added on each arrival and removed in OnNavigatedFrom, keeping one handler
        // per visit.
        WebViewService.NavigationCompleted += OnNavigationCompleted;
    }

    public void OnNavigatedFrom()
    {
        WebViewService.UnregisterEvents();
        WebViewService.NavigationCompleted -= OnNavigationCompleted;
    }

    private void OnNavigationCompleted(object? sender, CoreWebView2WebErrorStatus webErrorStatus)
    {
        IsLoading = false;
        // Back and forward availability changes only after a navigation, so the commands are
        // re-queried here.
        BrowserBackCommand.NotifyCanExecuteChanged();
        BrowserForwardCommand.NotifyCanExecuteChanged();

        // Any status but the enum's default marks a failure, and only Reload clears it.
        if (webErrorStatus != default)
        {
            HasFailures = true;
        }
    }
}
