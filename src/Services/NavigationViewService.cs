using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml.Controls;
using VelreRia.Contracts.Services;
using VelreRia.Helpers;
using VelreRia.ViewModels;

namespace VelreRia.Services;

public class NavigationViewService : INavigationViewService
{
    private readonly INavigationService _navigationService;
    private readonly IPageService _pageService;
    private NavigationView? _navigationView;

    public IList<object>? MenuItems => _navigationView?.MenuItems;

    public object? SettingsItem => _navigationView?.SettingsItem;

    public NavigationViewService(INavigationService navigationService, IPageService pageService)
    {
        _navigationService = navigationService;
        _pageService = pageService;
    }

    /// <summary>
    /// Handlers on a previously passed view stay attached; UnregisterEvents only detaches the
    /// current one.
    /// </summary>
    [MemberNotNull(nameof(_navigationView))]
    public void Initialize(NavigationView navigationView)
    {
        _navigationView = navigationView;
        _navigationView.BackRequested += OnBackRequested;
        _navigationView.ItemInvoked += OnItemInvoked;
    }

    public void UnregisterEvents()
    {
        if (_navigationView != null)
        {
            _navigationView.BackRequested -= OnBackRequested;
            _navigationView.ItemInvoked -= OnItemInvoked;
        }
    }

    /// <summary>
    /// MenuItems are searched before FooterMenuItems, and the first match wins.
    /// </summary>
    public NavigationViewItem? GetSelectedItem(Type pageType) =>
        _navigationView != null ? GetSelectedItem(_navigationView.MenuItems, pageType) ?? GetSelectedItem(_navigationView.FooterMenuItems, pageType) : null;

    private void OnBackRequested(NavigationView sender, NavigationViewBackRequestedEventArgs args) => _navigationService.GoBack();

    private void OnItemInvoked(NavigationView sender, NavigationViewItemInvokedEventArgs args)
    {
        if (args.IsSettingsInvoked)
        {
            // The settings item carries no NavigateTo value, so its key is built the way
            // PageService keys pages: the view model's full name.
            _navigationService.NavigateTo(typeof(SettingsViewModel).FullName!);
        }
        else if (args.InvokedItemContainer is NavigationViewItem selectedItem && selectedItem.GetValue(NavigationHelper.NavigateToProperty) is string pageKey)
        {
            _navigationService.NavigateTo(pageKey);
        }
    }

    /// <summary>
    /// Depth-first: an item is matched before any of its children.
    /// </summary>
    private NavigationViewItem? GetSelectedItem(IEnumerable<object> menuItems, Type pageType)
    {
        foreach (var item in menuItems.OfType<NavigationViewItem>())
        {
            if (IsMenuItemForPageType(item, pageType))
            {
                return item;
            }

            var selectedChild = GetSelectedItem(item.MenuItems, pageType);
            if (selectedChild != null)
            {
                return selectedChild;
            }
        }

        return null;
    }

    /// <summary>
    /// GetPageType throws for a key that is not configured, so a menu item with such a key throws
    /// here.
    /// </summary>
    private bool IsMenuItemForPageType(NavigationViewItem menuItem, Type sourcePageType) =>
        menuItem.GetValue(NavigationHelper.NavigateToProperty) is string pageKey && _pageService.GetPageType(pageKey) == sourcePageType;
}
