// Stand-in for the WinUIEx package (not served here): WindowEx and the types the project and its
// XAML type info name, mapped onto WinUI's Window and AppWindow as Uno implements them.
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;

namespace WinUIEx;

public enum WindowState { Normal, Minimized, Maximized }

/// <summary>A window icon loaded from a file.</summary>
public class Icon
{
    private Icon(string path) => Path = path;

    public string Path { get; }

    public static Icon FromFile(string path) => new(path);
}

/// <summary>A backdrop that applies a WinUI <see cref="Microsoft.UI.Xaml.Media.SystemBackdrop"/>.</summary>
public class SystemBackdrop
{
    public Microsoft.UI.Xaml.Media.SystemBackdrop? Backdrop { get; set; }
}

[ContentProperty(Name = nameof(WindowContent))]
public class WindowEx : Window
{
    private Icon? _taskBarIcon;
    private SystemBackdrop? _backdrop;

    public object? WindowContent
    {
        get => Content;
        set => Content = value as UIElement;
    }

    /// <summary>
    /// WinUIEx also holds user resizing within these bounds; in this stub only the Width and Height
    /// setters clamp to them.
    /// </summary>
    public double MinWidth { get; set; } = 136;
    public double MinHeight { get; set; } = 39;
    public double MaxWidth { get; set; } = double.PositiveInfinity;
    public double MaxHeight { get; set; } = double.PositiveInfinity;

    public double Width
    {
        get => AppWindow.Size.Width;
        set => AppWindow.Resize(new Windows.Graphics.SizeInt32((int)Math.Clamp(value, MinWidth, MaxWidth), AppWindow.Size.Height));
    }

    public double Height
    {
        get => AppWindow.Size.Height;
        set => AppWindow.Resize(new Windows.Graphics.SizeInt32(AppWindow.Size.Width, (int)Math.Clamp(value, MinHeight, MaxHeight)));
    }

    /// <summary>
    /// Only stored in this stub, unlike WinUIEx, which saves and restores the window's size and
    /// position under this id.
    /// </summary>
    public string? PersistenceId { get; set; }

    public Icon? TaskBarIcon
    {
        get => _taskBarIcon;
        set
        {
            _taskBarIcon = value;
            if (value is not null)
            {
                AppWindow.SetIcon(value.Path);
            }
        }
    }

    public SystemBackdrop? Backdrop
    {
        get => _backdrop;
        set
        {
            _backdrop = value;
            SystemBackdrop = value?.Backdrop;
        }
    }

    public AppWindowPresenter Presenter => AppWindow.Presenter;

    public AppWindowPresenterKind PresenterKind
    {
        get => AppWindow.Presenter.Kind;
        set => AppWindow.SetPresenter(value);
    }

    private OverlappedPresenter? Overlapped => AppWindow.Presenter as OverlappedPresenter;

    public bool IsTitleBarVisible
    {
        get => Overlapped?.HasTitleBar ?? false;
        set => Overlapped?.SetBorderAndTitleBar(Overlapped.HasBorder, value);
    }

    public bool IsMinimizable
    {
        get => Overlapped?.IsMinimizable ?? false;
        set { if (Overlapped is { } p) p.IsMinimizable = value; }
    }

    public bool IsMaximizable
    {
        get => Overlapped?.IsMaximizable ?? false;
        set { if (Overlapped is { } p) p.IsMaximizable = value; }
    }

    public bool IsResizable
    {
        get => Overlapped?.IsResizable ?? false;
        set { if (Overlapped is { } p) p.IsResizable = value; }
    }

    public bool IsAlwaysOnTop
    {
        get => Overlapped?.IsAlwaysOnTop ?? false;
        set { if (Overlapped is { } p) p.IsAlwaysOnTop = value; }
    }

    public bool IsShownInSwitchers
    {
        get => AppWindow.IsShownInSwitchers;
        set => AppWindow.IsShownInSwitchers = value;
    }

    public WindowState WindowState
    {
        get => Overlapped?.State switch
        {
            OverlappedPresenterState.Maximized => WindowState.Maximized,
            OverlappedPresenterState.Minimized => WindowState.Minimized,
            _ => WindowState.Normal,
        };
        set
        {
            switch (value)
            {
                case WindowState.Maximized: Overlapped?.Maximize(); break;
                case WindowState.Minimized: Overlapped?.Minimize(); break;
                default: Overlapped?.Restore(); break;
            }
        }
    }
}
