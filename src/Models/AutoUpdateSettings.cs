/*
 * Holds the auto-update preferences and the record of the last update check as one observable
 * object. Each property's setter writes its backing field and raises PropertyChanged only when the
 * new value differs from the current one, so assigning an equal value is silent. Strings are
 * compared by value, and no setter validates or clamps its input.
 */
using System.ComponentModel;

namespace VelreRia.Models;

public class AutoUpdateSettings : INotifyPropertyChanged
{
    private bool _enabled = true;
    private bool _checkOnStartup = true;
    private bool _autoInstallEnabled = false;
    /// <summary>
    /// Defaults to 24 hours. The setter accepts any int, including zero or negative values, and
    /// stores it as given.
    /// </summary>
    private int _checkIntervalHours = 24;
    private string _updateServerUrl = "https://kioskupdates.example/updates";
    /// <summary>
    /// Starts at DateTime.MinValue, which is earlier than any real timestamp until a value is
    /// assigned.
    /// </summary>
    private DateTime _lastCheckTime = DateTime.MinValue;
    /// <summary>
    /// Starts empty rather than null, so a fresh instance exposes an empty string here.
    /// </summary>
    private string _lastCheckedVersion = string.Empty;

    public bool Enabled
    {
        get => _enabled;
        set
        {
            // The equality guard keeps repeated identical assignments from raising change
            // notifications. For example, setting Enabled to true on a fresh instance raises
            // nothing, because the field already defaults to true.
            if (_enabled != value)
            {
                _enabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Enabled)));
            }
        }
    }

    public bool CheckOnStartup
    {
        get => _checkOnStartup;
        set
        {
            if (_checkOnStartup != value)
            {
                _checkOnStartup = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CheckOnStartup)));
            }
        }
    }

    public bool AutoInstallEnabled
    {
        get => _autoInstallEnabled;
        set
        {
            if (_autoInstallEnabled != value)
            {
                _autoInstallEnabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AutoInstallEnabled)));
            }
        }
    }

    public int CheckIntervalHours
    {
        get => _checkIntervalHours;
        set
        {
            if (_checkIntervalHours != value)
            {
                // Setting 24 on a fresh instance raises nothing. Setting 12 stores it and raises
                // one notification naming CheckIntervalHours.
                _checkIntervalHours = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CheckIntervalHours)));
            }
        }
    }

    public string UpdateServerUrl
    {
        get => _updateServerUrl;
        set
        {
            if (_updateServerUrl != value)
            {
                _updateServerUrl = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(UpdateServerUrl)));
            }
        }
    }

    public DateTime LastCheckTime
    {
        get => _lastCheckTime;
        set
        {
            if (_lastCheckTime != value)
            {
                _lastCheckTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LastCheckTime)));
            }
        }
    }

    public string LastCheckedVersion
    {
        get => _lastCheckedVersion;
        set
        {
            if (_lastCheckedVersion != value)
            {
                _lastCheckedVersion = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LastCheckedVersion)));
            }
        }
    }

    /// <summary>
    /// Raised synchronously on the thread that runs the setter. It is null until a handler
    /// subscribes, which is why every setter invokes it with ?.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;
}
