using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.Xaml.Interactivity;
using VelreRia.Contracts.Services;

namespace VelreRia.Behaviors;

// Sets the shell NavigationView's header from the page shown in its frame. A page chooses with the
// attached properties below: HeaderMode (Always, Never, Minimal), HeaderContext (its own header
// instead of DefaultHeader) and HeaderTemplate (instead of DefaultHeaderTemplate).
public partial class NavigationViewHeaderBehavior : Behavior<NavigationView>
{
    private static NavigationViewHeaderBehavior? _current;

    private Page? _currentPage;

    public DataTemplate? DefaultHeaderTemplate
    {
        get; set;
    }

    public object DefaultHeader
    {
        get => GetValue(DefaultHeaderProperty);
        set => SetValue(DefaultHeaderProperty, value);
    }

    public static readonly DependencyProperty DefaultHeaderProperty =
        DependencyProperty.Register("DefaultHeader", typeof(object), typeof(NavigationViewHeaderBehavior), new PropertyMetadata(null, (d, e) => ((NavigationViewHeaderBehavior)d).UpdateHeader()));

    public static NavigationViewHeaderMode GetHeaderMode(Page item) => (NavigationViewHeaderMode)item.GetValue(HeaderModeProperty);

    public static void SetHeaderMode(Page item, NavigationViewHeaderMode value) => item.SetValue(HeaderModeProperty, value);

    public static readonly DependencyProperty HeaderModeProperty =
        DependencyProperty.RegisterAttached("HeaderMode", typeof(NavigationViewHeaderMode), typeof(NavigationViewHeaderBehavior), new PropertyMetadata(NavigationViewHeaderMode.Always, (d, e) => _current?.UpdateHeader()));

    public static object GetHeaderContext(Page item) => item.GetValue(HeaderContextProperty);

    public static void SetHeaderContext(Page item, object value) => item.SetValue(HeaderContextProperty, value);

    public static readonly DependencyProperty HeaderContextProperty =
        DependencyProperty.RegisterAttached("HeaderContext", typeof(object), typeof(NavigationViewHeaderBehavior), new PropertyMetadata(null, (d, e) => _current?.UpdateHeader()));

    public static DataTemplate GetHeaderTemplate(Page item) => (DataTemplate)item.GetValue(HeaderTemplateProperty);

    public static void SetHeaderTemplate(Page item, DataTemplate value) => item.SetValue(HeaderTemplateProperty, value);

    public static readonly DependencyProperty HeaderTemplateProperty =
        DependencyProperty.RegisterAttached("HeaderTemplate", typeof(DataTemplate), typeof(NavigationViewHeaderBehavior), new PropertyMetadata(null, (d, e) => _current?.UpdateHeaderTemplate()));

    // The header a page's mode gives: Never shows none; Always and Minimal show the page's own
    // header, or the default one when the page sets none. Always keeps it shown in every display
    // mode, Minimal only while the NavigationView is in its minimal display mode.
    public static (object? Header, bool AlwaysShowHeader) GetHeader(NavigationViewHeaderMode headerMode, object? headerContext, object? defaultHeader) =>
        headerMode == NavigationViewHeaderMode.Never
            ? (null, false)
            : (headerContext ?? defaultHeader, headerMode == NavigationViewHeaderMode.Always);

    protected override void OnAttached()
    {
        base.OnAttached();

        var navigationService = App.GetService<INavigationService>();
        navigationService.Navigated += OnNavigated;

        _current = this;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();

        var navigationService = App.GetService<INavigationService>();
        navigationService.Navigated -= OnNavigated;
    }

    private void OnNavigated(object sender, NavigationEventArgs e)
    {
        if (sender is Frame frame && frame.Content is Page page)
        {
            _currentPage = page;

            UpdateHeader();
            UpdateHeaderTemplate();
        }
    }

    private void UpdateHeader()
    {
        if (_currentPage != null && AssociatedObject != null)
        {
            (AssociatedObject.Header, AssociatedObject.AlwaysShowHeader) =
                GetHeader(GetHeaderMode(_currentPage), GetHeaderContext(_currentPage), DefaultHeader);
        }
    }

    private void UpdateHeaderTemplate()
    {
        if (_currentPage != null && AssociatedObject != null)
        {
            AssociatedObject.HeaderTemplate = GetHeaderTemplate(_currentPage) ?? DefaultHeaderTemplate;
        }
    }
}
