using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.Web.WebView2.Core;
using Serilog;
using VelreRia.Contracts.Services;
using Windows.System;

namespace VelreRia.UserControls;

/// <summary>
/// A WebView2 with an optional address bar and control bar (back, forward, reload, home). Source is
/// the home address: setting it hands it to the web view, and Home returns to it. Navigation,
/// history and the failure state go through the control's own IWebViewService.
/// </summary>
public sealed partial class KioskWebView : UserControl
{
    private readonly IWebViewService _webViewService;

    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register(nameof(Source), typeof(Uri), typeof(KioskWebView), new PropertyMetadata(null, OnSourceChanged));

    public static readonly DependencyProperty ShowAddressBarProperty =
        DependencyProperty.Register(nameof(ShowAddressBar), typeof(bool), typeof(KioskWebView), new PropertyMetadata(false));

    public static readonly DependencyProperty ShowControlBarProperty =
        DependencyProperty.Register(nameof(ShowControlBar), typeof(bool), typeof(KioskWebView), new PropertyMetadata(false));

    public static readonly DependencyProperty HasFailuresProperty =
        DependencyProperty.Register(nameof(HasFailures), typeof(bool), typeof(KioskWebView), new PropertyMetadata(false));

    public static readonly DependencyProperty IsLoadingProperty =
        DependencyProperty.Register(nameof(IsLoading), typeof(bool), typeof(KioskWebView), new PropertyMetadata(false));

    public Uri? Source
    {
        get => (Uri?)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public bool ShowAddressBar
    {
        get => (bool)GetValue(ShowAddressBarProperty);
        set => SetValue(ShowAddressBarProperty, value);
    }

    public bool ShowControlBar
    {
        get => (bool)GetValue(ShowControlBarProperty);
        set => SetValue(ShowControlBarProperty, value);
    }

    public bool HasFailures
    {
        get => (bool)GetValue(HasFailuresProperty);
        set => SetValue(HasFailuresProperty, value);
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public ICommand GoBackCommand { get; set; }

    public ICommand GoForwardCommand { get; set; }

    public ICommand ReloadCommand { get; set; }

    public ICommand HomeCommand { get; set; }

    public WebView2 WebViewControl => WebView;

    /// <summary>
    /// The command properties raise no change notice, so they are set before InitializeComponent
    /// and any binding that reads them.
    /// </summary>
    public KioskWebView()
    {
        _webViewService = App.GetService<IWebViewService>();
        GoBackCommand = new RelayCommand(GoBack, () => _webViewService.CanGoBack);
        GoForwardCommand = new RelayCommand(GoForward, () => _webViewService.CanGoForward);
        ReloadCommand = new RelayCommand(Reload);
        HomeCommand = new RelayCommand(GoHome);

        InitializeComponent();

        _webViewService.NavigationStarting += OnNavigationStarting;
        _webViewService.NavigationCompleted += OnNavigationCompleted;
        // Runs after InitializeComponent, which creates WebView.
        _webViewService.Initialize(WebView);
        Unloaded += OnUnloaded;
    }

    private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // A null Source is ignored: the current page stays, and Home then does nothing.
        if (d is KioskWebView control && e.NewValue is Uri uri)
        {
            Log.Information("Kiosk web view: opening {Uri}", uri);
            control.AddressBar.Text = uri.ToString();
            control.HasFailures = false;
            control.IsLoading = true;
            // A throw from the web view is shown as a failure rather than escaping the property
            // setter.
            try
            {
                control.WebView.Source = uri;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Kiosk web view: the web view did not take {Uri}", uri);
                control.IsLoading = false;
                control.HasFailures = true;
            }
        }
    }

    private void GoBack()
    {
        Log.Information("Kiosk web view: back");
        _webViewService.GoBack();
    }

    private void GoForward()
    {
        Log.Information("Kiosk web view: forward");
        _webViewService.GoForward();
    }

    private void Reload()
    {
        Log.Information("Kiosk web view: reload");
        HasFailures = false;
        IsLoading = true;
        _webViewService.Reload();
    }

    private void GoHome()
    {
        if (Source is null)
        {
            return;
        }

        Log.Information("Kiosk web view: home {Uri}", Source);
        HasFailures = false;
        IsLoading = true;
        _webViewService.Navigate(Source);
    }

    private void OnAddressBarKeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key != VirtualKey.Enter)
        {
            return;
        }

        // Enter is consumed even when the text is not an absolute address. Such text is ignored
        // and stays as typed.
        e.Handled = true;
        if (Uri.TryCreate(AddressBar.Text.Trim(), UriKind.Absolute, out var uri))
        {
            Log.Information("Kiosk web view: address bar {Uri}", uri);
            HasFailures = false;
            IsLoading = true;
            _webViewService.Navigate(uri);
        }
    }

    private void OnNavigationStarting(object? sender, CoreWebView2NavigationStartingEventArgs e)
    {
        HasFailures = false;
        IsLoading = true;
    }

    /// <summary>
    /// History changes with each navigation, so the back and forward commands query CanGoBack and
    /// CanGoForward again at the end.
    /// </summary>
    private void OnNavigationCompleted(object? sender, CoreWebView2WebErrorStatus webErrorStatus)
    {
        IsLoading = false;
        // Any status other than the enum's default value marks a failure. A failure stays shown
        // until the next navigation starts or is requested.
        if (webErrorStatus != default)
        {
            HasFailures = true;
        }

        // The address bar follows redirects and followed links, so it shows the address actually
        // reached rather than the one requested.
        if (_webViewService.Source is { } current)
        {
            AddressBar.Text = current.ToString();
        }

        (GoBackCommand as RelayCommand)?.NotifyCanExecuteChanged();
        (GoForwardCommand as RelayCommand)?.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Detaches the handlers when the control leaves the tree, so the service no longer holds this
    /// control through them.
    /// </summary>
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        _webViewService.NavigationStarting -= OnNavigationStarting;
        _webViewService.NavigationCompleted -= OnNavigationCompleted;
        _webViewService.UnregisterEvents();
    }
}
