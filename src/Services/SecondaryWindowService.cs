using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Serilog;
using VelreRia.Contracts.Services;
using VelreRia.UserControls;

namespace VelreRia.Services;

/// <summary>
/// Shows a picture of a media player in a window of its own, full screen on a display other than
/// the main window's when there is one. The picture is taken when the window opens and again on
/// each UpdateMirror. Closing the window by hand counts as closing it here.
/// </summary>
public class SecondaryWindowService : ISecondaryWindowService
{
    private Window? _window;
    private Image? _mirror;
    private MediaPlayer? _mediaPlayer;

    public bool IsSecondaryWindowOpen => _window != null;

    public async Task<bool> CreateSecondaryWindowAsync(MediaPlayer mediaPlayer)
    {
        try
        {
            CloseSecondaryWindow();

            var mirror = new Image { Stretch = Stretch.Uniform };
            var window = new Window
            {
                Content = new Grid { Background = new SolidColorBrush(Colors.Black), Children = { mirror } }
            };
            window.Closed += (s, e) =>
            {
                if (_window == window)
                {
                    _window = null;
                    _mirror = null;
                    _mediaPlayer = null;
                }
            };

            _window = window;
            _mirror = mirror;
            _mediaPlayer = mediaPlayer;
            MoveToOtherDisplay(window);
            window.Activate();
            await RenderMirrorAsync();
            Log.Information("Secondary window opened");
            return true;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Could not open the secondary window");
            CloseSecondaryWindow();
            return false;
        }
    }

    public void CloseSecondaryWindow()
    {
        var window = _window;
        _window = null;
        _mirror = null;
        _mediaPlayer = null;
        window?.Close();
    }

    public void UpdateMirror()
    {
        if (IsSecondaryWindowOpen)
        {
            _ = RenderMirrorAsync();
        }
    }

    private async Task RenderMirrorAsync()
    {
        try
        {
            // The player draws a new entry on a later frame, so the picture is taken a moment after.
            await Task.Delay(500);
            var bitmap = new RenderTargetBitmap();
            await bitmap.RenderAsync(_mediaPlayer);
            if (_mirror != null)
            {
                _mirror.Source = bitmap;
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Could not update the secondary window");
        }
    }

    private static void MoveToOtherDisplay(Window window)
    {
        // With a single display the window opens where the system puts it, as it does where the
        // platform cannot list displays.
        try
        {
            var mainDisplay = DisplayArea.GetFromWindowId(App.MainWindow.AppWindow.Id, DisplayAreaFallback.Primary);
            var displays = DisplayArea.FindAll();
            for (var i = 0; i < displays.Count; i++)
            {
                if (displays[i].DisplayId.Value != mainDisplay.DisplayId.Value)
                {
                    window.AppWindow.Move(new Windows.Graphics.PointInt32(displays[i].OuterBounds.X, displays[i].OuterBounds.Y));
                    window.AppWindow.SetPresenter(AppWindowPresenterKind.FullScreen);
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning("Could not place the secondary window on another display: {Message}", ex.Message);
        }
    }
}
