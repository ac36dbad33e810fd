using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml.Controls;
using VelreRia.Contracts.Services;
using Microsoft.Web.WebView2.Core;

namespace VelreRia.Services;

/// <summary>
/// Wraps one WebView2 control. Until Initialize runs, navigation calls do nothing and Source,
/// CanGoBack and CanGoForward return null or false.
/// </summary>
public class WebViewService : IWebViewService
{
    private WebView2? _webView;
    private const string FixedVersionFolderName = "WebView2Runtime";
    /// <summary>
    /// Static, so every instance shares it for the life of the process. Only a found path is
    /// cached; a miss is checked on disk again next time.
    /// </summary>
    private static string? _fixedVersionPath;

    /// <summary>
    /// Gets the current source URL of the WebView
    /// </summary>
    public Uri? Source => _webView?.Source;

    /// <summary>
    /// Gets a value indicating whether the WebView can navigate back
    /// </summary>
    [MemberNotNullWhen(true, nameof(_webView))]
    public bool CanGoBack => _webView != null && _webView.CanGoBack;

    /// <summary>
    /// Gets a value indicating whether the WebView can navigate forward
    /// </summary>
    [MemberNotNullWhen(true, nameof(_webView))]
    public bool CanGoForward => _webView != null && _webView.CanGoForward;

    /// <summary>
    /// Event raised when navigation is completed
    /// </summary>
    public event EventHandler<CoreWebView2WebErrorStatus>? NavigationCompleted;

    /// <summary>
    /// Event raised when navigation is starting
    /// </summary>
    public event EventHandler<CoreWebView2NavigationStartingEventArgs>? NavigationStarting;

    public event EventHandler<CoreWebView2NewWindowRequestedEventArgs>? NewWindowRequested;
    public event EventHandler<CoreWebView2NavigationStartingEventArgs>? ExternalNavigationStarting;

    [MemberNotNull(nameof(_webView))]
    public void Initialize(WebView2 webView)
    {
        _webView = webView;

        // Register event handlers
        _webView.NavigationCompleted += OnWebViewNavigationCompleted;
        _webView.NavigationStarting += OnWebViewNavigationStarting;

        // Initialize WebView with proper environment
        _ = InitializeWebViewAsync();
    }

    /// <summary>
    /// Detects if the Fixed Version WebView2 Runtime exists in the app directory
    /// </summary>
    private static string? GetFixedVersionPath()
    {
        if (_fixedVersionPath != null)
            return _fixedVersionPath;

        var appDir = AppContext.BaseDirectory;

        // Check if WebView2Runtime folder exists in app directory
        var fixedPath = Path.Combine(appDir, FixedVersionFolderName);
        if (File.Exists(Path.Combine(fixedPath, "msedgewebview2.exe")))
        {
            _fixedVersionPath = fixedPath;
            return fixedPath;
        }

        // Also check parent directory
        var parentFixedPath = Path.Combine(Directory.GetParent(appDir)?.FullName ?? "", FixedVersionFolderName);
        if (File.Exists(Path.Combine(parentFixedPath, "msedgewebview2.exe")))
        {
            _fixedVersionPath = parentFixedPath;
            return parentFixedPath;
        }

        return null;
    }

    /// <summary>
    /// Follows Microsoft's recommended WebView2 environment resolution pattern:
    /// 1. Check if WebView2 Runtime is available
    /// 2. If available, use default evergreen runtime
    /// 3. If not available, check for fixed version in app directory
    /// 4. Fall back to default initialization if neither available
    /// </summary>
    private async Task InitializeWebViewAsync()
    {
        if (_webView == null) return;

        // Test if WebView2 Runtime is available
        bool isRuntimeAvailable = await IsRuntimeAvailableAsync();

        // Only check for fixed version if runtime is not available
        string? fixedVersionPath = null;
        // An installed evergreen runtime always wins. The bundled fixed-version folder is only
        // looked up when none is installed.
        if (!isRuntimeAvailable)
        {
            fixedVersionPath = GetFixedVersionPath();
        }

        try
        {
            if (fixedVersionPath != null)
            {
                // Use fixed version WebView2 Runtime
                var fixedVersionEnv = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateWithOptionsAsync(
                    fixedVersionPath,
                    null,
                    null);

                await _webView.EnsureCoreWebView2Async(fixedVersionEnv);
            }
            else
            {
                // Use default evergreen runtime
                await _webView.EnsureCoreWebView2Async();
            }

            SetupKioskSecurity();
        }
        catch (Exception)
        {
            // Fallback to default initialization
            try
            {
                await _webView.EnsureCoreWebView2Async();
                SetupKioskSecurity();
            }
            catch (Exception)
            {
                SetupKioskSecurity();
            }
        }
    }

    /// <summary>
    /// Simple runtime availability test - follows Microsoft's recommended pattern
    /// </summary>
    private static async Task<bool> IsRuntimeAvailableAsync()
    {
        try
        {
            // No installed runtime shows up as either an exception or an empty string, and both
            // count as unavailable.
            var version = Microsoft.Web.WebView2.Core.CoreWebView2Environment.GetAvailableBrowserVersionString();
            return !string.IsNullOrEmpty(version);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Navigates back in the WebView history
    /// </summary>
    public void GoBack()
    {
        _webView?.GoBack();
    }

    /// <summary>
    /// Navigates forward in the WebView history
    /// </summary>
    public void GoForward()
    {
        _webView?.GoForward();
    }

    /// <summary>
    /// Reloads the current page in the WebView
    /// </summary>
    public void Reload()
    {
        _webView?.Reload();
    }

    /// <summary>
    /// Navigates to the specified URI
    /// </summary>
    public void Navigate(Uri uri)
    {
        _webView?.CoreWebView2?.Navigate(uri.ToString());
    }

    /// <summary>
    /// Unregisters event handlers to prevent memory leaks
    /// </summary>
    public void UnregisterEvents()
    {
        if (_webView is not null)
        {
            _webView.NavigationCompleted -= OnWebViewNavigationCompleted;
            _webView.NavigationStarting -= OnWebViewNavigationStarting;
            
            // Unregister CoreWebView2 specific events
            if (_webView.CoreWebView2 is not null)
            {
                _webView.CoreWebView2.NewWindowRequested -= OnNewWindowRequested;
                _webView.CoreWebView2.NavigationStarting -= OnCoreWebView2NavigationStarting;
            }
        }
    }

    /// <summary>
    /// Handles the WebView NavigationCompleted event
    /// </summary>
    private void OnWebViewNavigationCompleted(WebView2 sender, CoreWebView2NavigationCompletedEventArgs args)
    {
        NavigationCompleted?.Invoke(this, args.WebErrorStatus);
    }

    /// <summary>
    /// Handles the WebView NavigationStarting event
    /// </summary>
    private void OnWebViewNavigationStarting(WebView2 sender, CoreWebView2NavigationStartingEventArgs args)
    {
        NavigationStarting?.Invoke(this, args);
    }

    private void SetupKioskSecurity()
    {
        if (_webView?.CoreWebView2 != null)
        {
            // Restrict navigation and popup windows for kiosk security
            _webView.CoreWebView2.NewWindowRequested += OnNewWindowRequested;
            _webView.CoreWebView2.NavigationStarting += OnCoreWebView2NavigationStarting;

            // Configure WebView2 settings for kiosk environment
            var settings = _webView.CoreWebView2.Settings;
            settings.AreDefaultContextMenusEnabled = false;
            settings.AreDevToolsEnabled = false;
            settings.IsStatusBarEnabled = false;
            // Turns off browser keyboard shortcuts, so users cannot reload, print or open browser
            // tools from the keyboard.
            settings.AreBrowserAcceleratorKeysEnabled = false;
            settings.IsGeneralAutofillEnabled = false;
            settings.IsPasswordAutosaveEnabled = false;
            settings.IsPinchZoomEnabled = false;
            settings.IsSwipeNavigationEnabled = false;
            // alert, confirm and prompt no longer show the built-in dialogs.
            settings.AreDefaultScriptDialogsEnabled = false;
        }
        else
        {
            // If CoreWebView2 is not ready yet, try again after a short delay
            App.MainWindow.DispatcherQueue.TryEnqueue(async () =>
            {
                await Task.Delay(1000);
                SetupKioskSecurity();
            });
        }
    }

    private void OnNewWindowRequested(object? sender, CoreWebView2NewWindowRequestedEventArgs e)
    {
        // Instead of opening new windows, navigate in the same WebView
        e.Handled = true;

        // Requests with an empty Uri are swallowed without navigating.
        if (!string.IsNullOrEmpty(e.Uri))
        {
            _webView?.CoreWebView2?.Navigate(e.Uri);
        }

        // Raise the event after handling
        NewWindowRequested?.Invoke(this, e);
    }

    private void OnCoreWebView2NavigationStarting(object? sender, CoreWebView2NavigationStartingEventArgs e)
    {
        // Allow all navigation within the kiosk
        if (e.Uri != null)
        {
            var uri = new Uri(e.Uri);

            e.Cancel = false;

            // Raise the event for external monitoring
            ExternalNavigationStarting?.Invoke(this, e);
        }
    }
}
