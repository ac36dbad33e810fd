using Microsoft.UI;
using Microsoft.UI.Xaml;
using Windows.UI;

namespace VelreRia.Helpers;

/// <summary>
/// Gives the window's title bar buttons the colours of the requested theme.
/// </summary>
internal class TitleBarHelper
{
    public static void UpdateTitleBar(ElementTheme theme)
    {
        // With no content and no extended title bar, there is nothing to colour yet.
        if (!App.MainWindow.AppWindow.TitleBar.ExtendsContentIntoTitleBar && App.MainWindow.Content is null)
        {
            return;
        }

        // Default follows the application theme, so the colours below only ever see Light or Dark.
        if (theme == ElementTheme.Default)
        {
            theme = Application.Current.RequestedTheme == ApplicationTheme.Light ? ElementTheme.Light : ElementTheme.Dark;
        }

        var foreground = theme == ElementTheme.Dark ? Colors.White : Colors.Black;
        // Alpha 0x33 is 51 of 255, about a 20% white or black tint on hover.
        var hover = theme == ElementTheme.Dark ? Color.FromArgb(0x33, 0xFF, 0xFF, 0xFF) : Color.FromArgb(0x33, 0x00, 0x00, 0x00);

        var titleBar = App.MainWindow.AppWindow.TitleBar;
        titleBar.ButtonForegroundColor = foreground;
        titleBar.ButtonHoverForegroundColor = foreground;
        titleBar.ButtonHoverBackgroundColor = hover;
        titleBar.ButtonBackgroundColor = Colors.Transparent;
        titleBar.ButtonInactiveBackgroundColor = Colors.Transparent;
    }
}
