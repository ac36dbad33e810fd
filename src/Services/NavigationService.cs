using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using VelreRia.Contracts.Services;
using VelreRia.Contracts.ViewModels;

namespace VelreRia.Services;

// For more information on navigation between pages see
// https://github.com/microsoft/TemplateStudio/blob/main/docs/WinUI/navigation.md
public class NavigationService : INavigationService
{
    private readonly IPageService _pageService;
    private object? _lastParameterUsed;
    private Frame? _frame;

    public event NavigatedEventHandler? Navigated;

    public Frame? Frame
    {
        get
        {
            // Taken lazily from the main window. If its content is not a Frame, this stays null
            // and is looked up again on the next get.
            if (_frame == null)
            {
                _frame = App.MainWindow.Content as Frame;
                RegisterFrameEvents();
            }

            return _frame;
        }

        set
        {
            // Unhooking the old frame first stops it from raising Navigated into this service.
            UnregisterFrameEvents();
            _frame = value;
            RegisterFrameEvents();
        }
    }

    [MemberNotNullWhen(true, nameof(Frame), nameof(_frame))]
    public bool CanGoBack => Frame != null && Frame.CanGoBack;

    public NavigationService(IPageService pageService)
    {
        _pageService = pageService;
    }

    private void RegisterFrameEvents()
    {
        if (_frame != null)
        {
            _frame.Navigated += OnNavigated;
        }
    }

    private void UnregisterFrameEvents()
    {
        if (_frame != null)
        {
            _frame.Navigated -= OnNavigated;
        }
    }

    public bool GoBack()
    {
        if (CanGoBack)
        {
            // Captured before GoBack because the frame's Content changes during it.
            // OnNavigatedFrom is called only once the frame has moved.
            var vmBeforeNavigation = GetViewModel(_frame.Content);
            _frame.GoBack();
            if (vmBeforeNavigation is INavigationAware navigationAware)
            {
                navigationAware.OnNavigatedFrom();
            }

            return true;
        }

        return false;
    }

    public bool NavigateTo(string pageKey, object? parameter = null, bool clearNavigation = false)
    {
        var pageType = _pageService.GetPageType(pageKey);

        // Reads _frame rather than Frame, so this returns false until something has read Frame.
        // Navigation is skipped when the same page type is shown and the parameter is null or
        // equal to the last one.
        if (_frame != null && (_frame.Content?.GetType() != pageType || (parameter != null && !parameter.Equals(_lastParameterUsed))))
        {
            // Tag carries the flag to OnNavigated, which clears the back stack once the new page
            // is in.
            _frame.Tag = clearNavigation;
            var vmBeforeNavigation = GetViewModel(_frame.Content);
            var navigated = _frame.Navigate(pageType, parameter);
            if (navigated)
            {
                // Recorded only after a successful Navigate, so a refused navigation does not
                // change the comparison.
                _lastParameterUsed = parameter;
                if (vmBeforeNavigation is INavigationAware navigationAware)
                {
                    navigationAware.OnNavigatedFrom();
                }
            }

            return navigated;
        }

        return false;
    }

    /// <summary>
    /// Works for any page with a public ViewModel property. A null page, or a page without that
    /// property, gives null.
    /// </summary>
    private static object? GetViewModel(object? page) =>
        page?.GetType().GetProperty("ViewModel")?.GetValue(page);

    private void OnNavigated(object sender, NavigationEventArgs e)
    {
        if (sender is Frame frame)
        {
            var clearNavigation = (bool?)frame.Tag ?? false;
            if (clearNavigation)
            {
                frame.BackStack.Clear();
            }

            if (GetViewModel(frame.Content) is INavigationAware navigationAware)
            {
                navigationAware.OnNavigatedTo(e.Parameter);
            }

            Navigated?.Invoke(sender, e);
        }
    }
}
