/*
 * Drives a WebView2 handed to Initialize: it navigates to a Uri, goes back or forward, reloads,
 * and reports Source and whether history allows moving back or forward. Its events carry
 * CoreWebView2 navigation-starting, new-window and web-error-status data, and UnregisterEvents
 * detaches what Initialize set up.
 */
using Microsoft.UI.Xaml.Controls;
using Microsoft.Web.WebView2.Core;

namespace VelreRia.Contracts.Services;

public interface IWebViewService
{
    Uri Source
    {
        get;
    }

    bool CanGoBack
    {
        get;
    }

    bool CanGoForward
    {
        get;
    }

    event EventHandler<CoreWebView2WebErrorStatus>? NavigationCompleted;

    event EventHandler<CoreWebView2NavigationStartingEventArgs>? NavigationStarting;

    event EventHandler<CoreWebView2NewWindowRequestedEventArgs>? NewWindowRequested;

    event EventHandler<CoreWebView2NavigationStartingEventArgs> ExternalNavigationStarting;

    void Initialize(WebView2 webView);

    void GoBack();

    void GoForward();

    void Reload();

    void Navigate(Uri uri);

    void UnregisterEvents();
}
