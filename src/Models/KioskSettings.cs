/*
 * Holds the kiosk's configuration as a tree of observable settings objects. KioskSettings is the
 * root, and most feature areas (media player, browser, desktop, content sync, IoT, night mode,
 * watch) are their own INotifyPropertyChanged classes hanging off it. Each property is a private
 * field with a default value and a setter that raises PropertyChanged, naming the property with
 * nameof. Setters come in two styles: most raise the event on every assignment, while a few
 * compare first and stay silent when the value is unchanged. The child objects on the root are
 * plain auto-properties, so listeners must subscribe to each child object separately.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace VelreRia.Models;

/// <summary>
/// Root object where only Mode and StartOnBoot notify. Assigning a child property or WindowMode
/// raises no event. A handler attached to an old child keeps listening to that object, not to the
/// one that replaced it.
/// </summary>
public class KioskSettings : INotifyPropertyChanged
{
    private KioskMode _mode;
    private bool _startOnBoot;

    public KioskMode Mode
    {
        get => _mode;
        // Raises PropertyChanged on every assignment, even when the value is unchanged, so
        // handlers can see repeated events carrying the same value.
        set
        {
            _mode = value;
            // nameof keeps the event's property name in step with the property if it is renamed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Mode)));
        }
    }

    public bool StartOnBoot
    {
        get => _startOnBoot;
        set
        {
            _startOnBoot = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StartOnBoot)));
        }
    }

    /// <summary>
    /// Each child is created per instance by its initializer, so two KioskSettings objects never
    /// share a child unless a caller assigns the same object to both.
    /// </summary>
    public MediaPlayerSettings MediaPlayer { get; set; } = new();
    public WebBrowserSettings WebBrowser { get; set; } = new();
    public DesktopSettings Desktop { get; set; } = new();
    public ContentSyncSettings ContentSync { get; set; } = new();
    public IoTSettings IoT { get; set; } = new();
    public NightModeSettings NightMode { get; set; } = new();
    public AutoUpdateSettings AutoUpdate { get; set; } = new();
    public WatchKioskSettings WatchKiosk { get; set; } = new();
    /// <summary>
    /// Starts as Overlapped; as an auto-property, changes to it are not announced.
    /// </summary>
    public KioskWindowMode WindowMode { get; set; } = KioskWindowMode.Overlapped;

    public event PropertyChangedEventHandler? PropertyChanged;
}

/// <summary>
/// Unlike the root, Enabled compares before writing, so assigning the current value raises no
/// event; it starts true.
/// </summary>
public class WatchKioskSettings : INotifyPropertyChanged
{
    private bool _enabled = true;

    public bool Enabled
    {
        get => _enabled;
        set
        {
            if (_enabled != value)
            {
                _enabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Enabled)));
            }
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}

/// <summary>
/// All five setters notify unconditionally. The defaults turn on serverless, automatic and startup
/// sync with a 30-minute interval.
/// </summary>
public class ContentSyncSettings : INotifyPropertyChanged
{
    private bool _useServerlessSync = true; // Default to new method
    private bool _autoSyncEnabled = true;
    private bool _startupSyncEnabled = true;
    private int _syncIntervalMinutes = 30;
    private string _blobStorageBaseUrl = "https://kiosk-content.example";

    public bool UseServerlessSync
    {
        get => _useServerlessSync;
        set
        {
            _useServerlessSync = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(UseServerlessSync)));
        }
    }

    public bool AutoSyncEnabled
    {
        get => _autoSyncEnabled;
        set
        {
            _autoSyncEnabled = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AutoSyncEnabled)));
        }
    }

    public bool StartupSyncEnabled
    {
        get => _startupSyncEnabled;
        set
        {
            _startupSyncEnabled = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StartupSyncEnabled)));
        }
    }

    public int SyncIntervalMinutes
    {
        get => _syncIntervalMinutes;
        // Stored as given with no range check, so whatever schedules from it receives the raw
        // number, including zero or a negative value.
        set
        {
            _syncIntervalMinutes = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SyncIntervalMinutes)));
        }
    }

    public string BlobStorageBaseUrl
    {
        get => _blobStorageBaseUrl;
        set
        {
            _blobStorageBaseUrl = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BlobStorageBaseUrl)));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}

/// <summary>
/// Every setter notifies unconditionally. By default, playback starts automatically and loops with
/// hidden controls.
/// </summary>
public class MediaPlayerSettings : INotifyPropertyChanged
{
    private bool _autoPlay = true;
    private bool _loopPlaylist = true;
    private bool _showControls = false;
    /// <summary>
    /// Default 80; the setter stores any int and does not clamp it to a volume range.
    /// </summary>
    private int _defaultVolume = 80;
    private string _defaultPlaylistPath = "";

    public bool AutoPlay
    {
        get => _autoPlay;
        set
        {
            _autoPlay = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AutoPlay)));
        }
    }

    public bool LoopPlaylist
    {
        get => _loopPlaylist;
        set
        {
            _loopPlaylist = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LoopPlaylist)));
        }
    }

    public bool ShowControls
    {
        get => _showControls;
        set
        {
            _showControls = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ShowControls)));
        }
    }

    public int DefaultVolume
    {
        get => _defaultVolume;
        set
        {
            _defaultVolume = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DefaultVolume)));
        }
    }

    public string DefaultPlaylistPath
    {
        get => _defaultPlaylistPath;
        set
        {
            _defaultPlaylistPath = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DefaultPlaylistPath)));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}

/// <summary>
/// HomeUrl is kept as a plain string that nothing here parses or validates; every setter notifies
/// on each assignment.
/// </summary>
public class WebBrowserSettings : INotifyPropertyChanged
{
    private string _homeUrl = "https://www.example.com";
    private bool _allowNavigation = true;
    private bool _showAddressBar = false;
    private bool _autoRefresh = false;
    private int _refreshIntervalMinutes = 30;
    /// <summary>
    /// Default 32 pixels. Like the interval fields, it is stored without range checks.
    /// </summary>
    private int _topMarginPixels = 32;

    public string HomeUrl
    {
        get => _homeUrl;
        set
        {
            _homeUrl = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HomeUrl)));
        }
    }

    public bool AllowNavigation
    {
        get => _allowNavigation;
        set
        {
            _allowNavigation = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AllowNavigation)));
        }
    }

    public bool ShowAddressBar
    {
        get => _showAddressBar;
        set
        {
            _showAddressBar = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ShowAddressBar)));
        }
    }

    public bool AutoRefresh
    {
        get => _autoRefresh;
        set
        {
            _autoRefresh = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AutoRefresh)));
        }
    }

    public int RefreshIntervalMinutes
    {
        get => _refreshIntervalMinutes;
        set
        {
            _refreshIntervalMinutes = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RefreshIntervalMinutes)));
        }
    }

    public int TopMarginPixels
    {
        get => _topMarginPixels;
        set
        {
            _topMarginPixels = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TopMarginPixels)));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}

public class DesktopSettings : INotifyPropertyChanged
{
    /// <summary>
    /// The field initializer builds a fresh three-tile list per instance. The setter notifies only
    /// when the whole list is replaced. Calling Add or Remove on the List&lt;T&gt;, or editing a
    /// tile's fields, raises no Tiles event, though a tile's own setters still raise that tile's
    /// PropertyChanged.
    /// </summary>
    private List<DesktopTile> _tiles = new()
    {
        new DesktopTile { Title = "Media Player", Icon = "&#xE714;", Action = "OpenMediaPlayer", Background = "#0078D4" },
        new DesktopTile { Title = "Web Browser", Icon = "&#xE774;", Action = "OpenWebBrowser", Background = "#107C10" },
        new DesktopTile { Title = "Settings", Icon = "&#xE713;", Action = "OpenSettings", Background = "#D13438" }
    };

    private string _backgroundImage = "";
    private string _tileBackgroundImage = "";
    private TimeFormat _timeFormat = TimeFormat.Hour12;
    private int _browserIdleTimeoutSeconds = 300; // 5 minutes
    private bool _dualScreenEnabled = false;

    public List<DesktopTile> Tiles
    {
        get => _tiles;
        set
        {
            _tiles = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Tiles)));
        }
    }

    public string BackgroundImage
    {
        get => _backgroundImage;
        set
        {
            _backgroundImage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BackgroundImage)));
        }
    }

    public string TileBackgroundImage
    {
        get => _tileBackgroundImage;
        set
        {
            _tileBackgroundImage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TileBackgroundImage)));
        }
    }

    public TimeFormat TimeFormat
    {
        get => _timeFormat;
        set
        {
            _timeFormat = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TimeFormat)));
        }
    }

    /// <summary>
    /// Measured in seconds, unlike the minute-based intervals elsewhere. It compares before
    /// notifying, so setting the same value is silent.
    /// </summary>
    public int BrowserIdleTimeoutSeconds
    {
        get => _browserIdleTimeoutSeconds;
        set
        {
            if (_browserIdleTimeoutSeconds != value)
            {
                _browserIdleTimeoutSeconds = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BrowserIdleTimeoutSeconds)));
            }
        }
    }

    /// <summary>
    /// Starts false. It compares before notifying, like BrowserIdleTimeoutSeconds but unlike the
    /// other Desktop setters.
    /// </summary>
    public bool DualScreenEnabled
    {
        get => _dualScreenEnabled;
        set
        {
            if (_dualScreenEnabled != value)
            {
                _dualScreenEnabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DualScreenEnabled)));
            }
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}

/// <summary>
/// One desktop tile. Action holds a command name as text, as in the defaults such as OpenSettings,
/// and Background holds a color string. A new tile starts with empty text fields and the same color
/// as the first default tile.
/// </summary>
public class DesktopTile : INotifyPropertyChanged
{
    private string _title = "";
    private string _icon = "";
    private string _action = "";
    private string _background = "#0078D4";

    public string Title
    {
        get => _title;
        set
        {
            _title = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Title)));
        }
    }

    public string Icon
    {
        get => _icon;
        set
        {
            _icon = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Icon)));
        }
    }

    public string Action
    {
        get => _action;
        set
        {
            _action = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Action)));
        }
    }

    public string Background
    {
        get => _background;
        set
        {
            _background = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Background)));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}

/// <summary>
/// Notifies on every assignment. ConnectionString starts empty here and is separate from the
/// connection string that IoTConfiguration keeps in its own JSON file; nothing in this class reads
/// that file.
/// </summary>
public class IoTSettings : INotifyPropertyChanged
{
    private string _connectionString = "";
    private bool _enableTelemetry = true;
    private int _telemetryIntervalMinutes = 5;
    /// <summary>
    /// The default life-sign interval of 1 minute is shorter than the 5-minute telemetry default;
    /// both are stored as whole minutes with no range check.
    /// </summary>
    private int _lifeSignIntervalMinutes = 1;
    private bool _enableRemoteControl = true;
    private bool _enableContentSync = true;

    public string ConnectionString
    {
        get => _connectionString;
        set
        {
            _connectionString = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ConnectionString)));
        }
    }

    public bool EnableTelemetry
    {
        get => _enableTelemetry;
        set
        {
            _enableTelemetry = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableTelemetry)));
        }
    }

    public int TelemetryIntervalMinutes
    {
        get => _telemetryIntervalMinutes;
        set
        {
            _telemetryIntervalMinutes = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TelemetryIntervalMinutes)));
        }
    }

    public int LifeSignIntervalMinutes
    {
        get => _lifeSignIntervalMinutes;
        set
        {
            _lifeSignIntervalMinutes = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LifeSignIntervalMinutes)));
        }
    }

    public bool EnableRemoteControl
    {
        get => _enableRemoteControl;
        set
        {
            _enableRemoteControl = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableRemoteControl)));
        }
    }

    public bool EnableContentSync
    {
        get => _enableContentSync;
        set
        {
            _enableContentSync = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableContentSync)));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}

/// <summary>
/// Every setter compares before notifying, so re-assigning the current value is silent.
/// </summary>
public class NightModeSettings : INotifyPropertyChanged
{
    private bool _enabled = true;
    /// <summary>
    /// The default StartTime (22:00) is later in the day than EndTime (06:00), so the stored window
    /// crosses midnight; neither setter checks the order of the two times.
    /// </summary>
    private TimeSpan _startTime = new TimeSpan(22, 0, 0); // 10:00 PM
    private TimeSpan _endTime = new TimeSpan(6, 0, 0); // 6:00 AM
    private bool _enableMotionDetection = false;
    /// <summary>
    /// Default 5, stored independently of EnableMotionDetection, which starts false.
    /// </summary>
    private int _motionDetectionTimeoutMinutes = 5;

    public bool Enabled
    {
        get => _enabled;
        set
        {
            if (_enabled != value)
            {
                _enabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Enabled)));
            }
        }
    }

    public TimeSpan StartTime
    {
        get => _startTime;
        set
        {
            // TimeSpan equality compares ticks, so a value that differs by even one tick counts as
            // a change and notifies.
            if (_startTime != value)
            {
                _startTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StartTime)));
            }
        }
    }

    public TimeSpan EndTime
    {
        get => _endTime;
        set
        {
            if (_endTime != value)
            {
                _endTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EndTime)));
            }
        }
    }

    public bool EnableMotionDetection
    {
        get => _enableMotionDetection;
        set
        {
            if (_enableMotionDetection != value)
            {
                _enableMotionDetection = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EnableMotionDetection)));
            }
        }
    }

    public int MotionDetectionTimeoutMinutes
    {
        get => _motionDetectionTimeoutMinutes;
        set
        {
            if (_motionDetectionTimeoutMinutes != value)
            {
                _motionDetectionTimeoutMinutes = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MotionDetectionTimeoutMinutes)));
            }
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}
