/*
 * Binds to a NavigationView, exposes its menu and settings items, and finds the item matching a
 * page type.
 */
using Microsoft.UI.Xaml.Controls;

namespace VelreRia.Contracts.Services;

public interface INavigationViewService
{
    IList<object>? MenuItems
    {
        get;
    }

    object? SettingsItem
    {
        get;
    }

    void Initialize(NavigationView navigationView);

    void UnregisterEvents();

    NavigationViewItem? GetSelectedItem(Type pageType);
}
