/*
 * Holds the current ElementTheme and offers async calls to initialize, change and apply the
 * requested theme.
 */
using Microsoft.UI.Xaml;

namespace VelreRia.Contracts.Services;

public interface IThemeSelectorService
{
    ElementTheme Theme
    {
        get;
    }

    Task InitializeAsync();

    Task SetThemeAsync(ElementTheme theme);

    Task SetRequestedThemeAsync();
}
