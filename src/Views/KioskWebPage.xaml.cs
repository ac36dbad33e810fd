using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.Web.WebView2.Core;
using Serilog;
using VelreRia.ViewModels;

namespace VelreRia.Views;

/// <summary>
/// The kiosk browser. The navigation parameter may carry the address to open instead of HomeUrl
/// (see KioskWebViewModel).
/// </summary>
public sealed partial class KioskWebPage : Page
{
    public KioskWebViewModel ViewModel
    {
        get;
    }

    public KioskWebPage()
    {
        ViewModel = App.GetService<KioskWebViewModel>();
        InitializeComponent();
    }

    protected override async void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);
        ViewModel.RefreshRequested += OnRefreshRequested;
        KioskWebViewControl.WebViewControl.NavigationStarting += OnNavigationStarting;
        try
        {
            await ViewModel.InitializeAsync(e.Parameter);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Kiosk web page: could not read the web browser settings");
        }
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        ViewModel.RefreshRequested -= OnRefreshRequested;
        KioskWebViewControl.WebViewControl.NavigationStarting -= OnNavigationStarting;
        ViewModel.Dispose();
    }

    private void OnRefreshRequested(object? sender, EventArgs e)
    {
        DispatcherQueue.TryEnqueue(() => KioskWebViewControl.ReloadCommand.Execute(null));
    }

    private void OnNavigationStarting(WebView2 sender, CoreWebView2NavigationStartingEventArgs args)
    {
        if (!ViewModel.IsNavigationAllowed(args.Uri))
        {
            Log.Information("Kiosk web page: navigation to {Uri} refused", args.Uri);
            args.Cancel = true;
        }
    }
}
