/*
 * Keeps the app's theme in the Theme property, loading it by name from local settings at startup
 * and saving it by name on change. InitializeAsync only loads the value, SetRequestedThemeAsync
 * applies it to the main window and title bar, and SetThemeAsync applies it and then saves it.
 */
using VelreRia.Contracts.Services;
using VelreRia.Helpers;

using Microsoft.UI.Xaml;

namespace VelreRia.Services;

public class ThemeSelectorService : IThemeSelectorService
{
    private const string SettingsKey = "AppBackgroundRequestedTheme";

    private readonly ILocalSettingsService _localSettingsService;

    public ElementTheme Theme { get; set; } = ElementTheme.Default;

    public ThemeSelectorService(ILocalSettingsService localSettingsService)
    {
        _localSettingsService = localSettingsService;
    }

    public async Task InitializeAsync()
    {
        Theme = await LoadThemeFromSettingsAsync();
        await Task.CompletedTask;
    }

    public async Task SetThemeAsync(ElementTheme theme)
    {
        Theme = theme;

        await SetRequestedThemeAsync();
        await SaveThemeInSettingsAsync(Theme);
    }

    public async Task SetRequestedThemeAsync()
    {
        // If the window content is not yet a FrameworkElement, nothing is applied and no error is
        // raised.
        if (App.MainWindow.Content is FrameworkElement rootElement)
        {
            rootElement.RequestedTheme = Theme;
            TitleBarHelper.UpdateTitleBar(Theme);
        }

        await Task.CompletedTask;
    }

    private async Task<ElementTheme> LoadThemeFromSettingsAsync()
    {
        var themeName = await _localSettingsService.ReadSettingAsync<string>(SettingsKey);

        // A missing or unrecognised name, such as "Blue", falls back to ElementTheme.Default.
        // Saving uses ToString, so "Dark" round-trips.
        if (Enum.TryParse(themeName, out ElementTheme cacheTheme))
        {
            return cacheTheme;
        }

        return ElementTheme.Default;
    }

    private async Task SaveThemeInSettingsAsync(ElementTheme theme)
    {
        await _localSettingsService.SaveSettingAsync(SettingsKey, theme.ToString());
    }
}
