using System.Collections.Concurrent;
using Windows.UI;

namespace VelreRia.Models;

/// <summary>
/// Service configuration model corresponding to Service/activation_config.json
/// </summary>
public class ServiceActivationConfig
{
    /// <summary>
    /// Every section starts as a new instance so a missing section in the file leaves defaults in
    /// place rather than null.
    /// </summary>
    public DatabaseConfig Database { get; set; } = new();
    public RestApiConfig RestApi { get; set; } = new();
    public TimeSettings TimeSettings { get; set; } = new();
    public TimeFormatSettings TimeFormatSettings { get; set; } = new();
    public UpdateSettings UpdateSettings { get; set; } = new();
    public LinkSettings LinkSettings { get; set; } = new();
    public FormattedCaptionConfig FormattedCaptionConfig { get; set; } = new();

    public ServiceBusConfig ServiceBusConfig { get; set; } = new();
    public AzureConfig AzureConfig { get; set; } = new();

    // Secondary view settings stored in database
    public string SecondaryViewUrl { get; set; } = "";
    /// <summary>
    /// The secondary view defaults to 1920 by 1080 and is off until enabled.
    /// </summary>
    public int SecondaryViewWidth { get; set; } = 1920;
    public int SecondaryViewHeight { get; set; } = 1080;
    public bool SecondaryViewEnabled { get; set; } = false;

    // Night mode settings
    public NightModeConfig NightModeConfig { get; set; } = new();

    /// <summary>
    /// Unlike the other sections this one is nullable and is null when absent from the file.
    /// </summary>
    public AzureManagementConfig? AzureManagement { get; set; }
}

public class DatabaseConfig
{
    public int ConnectionTimeout { get; set; } = 30;
    public bool WalMode { get; set; } = true;
    /// <summary>
    /// BusyTimeout is in milliseconds (5000 is five seconds), while ConnectionTimeout of 30 is in
    /// seconds.
    /// </summary>
    public int BusyTimeout { get; set; } = 5000;
}

public class RestApiConfig
{
    public bool Enabled { get; set; } = false;
    /// <summary>
    /// Serves on localhost port 8080 over plain HTTP unless HTTPS and a certificate are configured.
    /// </summary>
    public int Port { get; set; } = 8080;
    public string Host { get; set; } = "localhost";
    public bool HttpsEnabled { get; set; } = false;
    public string CertificatePath { get; set; } = "";
    public string CertificatePassword { get; set; } = "";
}

public class WebView2Config
{
    /// <summary>
    /// The default URL to load when the WebView is not using NavigateToString
    /// </summary>
    public string DefaultUrl { get; set; } = "";
    
    /// <summary>
    /// Whether to allow developer tools in the WebView2
    /// </summary>
    public bool DevToolsEnabled { get; set; } = false;
    
    /// <summary>
    /// Whether to allow context menus in the WebView2
    /// </summary>
    public bool AllowContextMenus { get; set; } = true;
    
    /// <summary>
    /// CSS to inject into the WebView2 for custom styling
    /// </summary>
    public string CustomCss { get; set; } = "";
    
    /// <summary>
    /// JavaScript to inject on page load
    /// </summary>
    public string CustomJavaScript { get; set; } = "";
    
    /// <summary>
    /// Whether to allow navigation to different domains
    /// </summary>
    public bool AllowCrossDomainNavigation { get; set; } = true;
    
    /// <summary>
    /// List of allowed domains for navigation (empty = all allowed)
    /// </summary>
    public string[] AllowedDomains { get; set; } = Array.Empty<string>();
    
    /// <summary>
    /// MIME types that should not be downloaded (to force HTML rendering instead of download dialogs).
    /// </summary>
    public string[] DownloadExclusionMimeTypes { get; set; } = new[] 
    {
        "text/plain",           // Prevent .txt file downloads
        "application/json"      // Prevent .json file downloads
    };
}

public class TimeSettings
{
    public bool SystemTimeEnabled { get; set; } = true;
    public TimeFormat TimeFormat { get; set; } = TimeFormat.Hour12;
}

public class TimeFormatSettings
{
    public string Format { get; set; } = "Hour12";
    public bool AutoRefresh { get; set; } = true;
    /// <summary>
    /// 60000 ms refreshes the clock once a minute.
    /// </summary>
    public int RefreshIntervalMs { get; set; } = 60000;
}

public class UpdateSettings
{
    public bool AutoUpdateEnabled { get; set; } = true;
    /// <summary>
    /// With 6 hours, checks run four times a day.
    /// </summary>
    public int CheckIntervalHours { get; set; } = 6;
    public bool DownloadOnBackground { get; set; } = true;
    public bool InstallOnSchedule { get; set; } = false;
    /// <summary>
    /// Once this many minutes pass without the app reporting ready, the install goes ahead anyway.
    /// </summary>
    public int AppReadyTimeoutMinutes { get; set; } = 30; // How long to wait for app to be ready before forcing install
    public int MaxDownloadRetries { get; set; } = 3;
}

public class LinkSettings
{
    public bool AllowExternalLinks { get; set; } = false;
    public bool OpenLinksInNewWindow { get; set; } = true;
    public string[] AllowedDomains { get; set; } = Array.Empty<string>();
}

public class ServiceBusConfig
{
    public string ConnectionString { get; set; } = "";
    /// <summary>
    /// Queue names must match those used on the cloud side, or commands and events go unseen.
    /// </summary>
    public string ActionsQueue { get; set; } = "ra1002b";
    public string EventsQueue { get; set; } = "er1002b";
    public bool Enabled { get; set; } = false;
}

public class AzureConfig
{
    public string IoTHubConnectionString { get; set; } = "";
    public string ServicebusAppName { get; set; } = "default";
    /// <summary>
    /// 5000 ms between tries and 10 attempts gives about 50 seconds of reconnecting before giving
    /// up.
    /// </summary>
    public int ReconnectIntervalMs { get; set; } = 5000;
    public int MaxReconnectAttempts { get; set; } = 10;
    /// <summary>
    /// A health check every 30 seconds.
    /// </summary>
    public int HealthCheckIntervalMs { get; set; } = 30000;
}

/// <summary>
/// Azure management configuration for IoT Hub device management
/// </summary>
public class AzureManagementConfig
{
    public string DeviceConnectionString { get; set; } = "";
    public string ServicebusNamespace { get; set; } = "";
    public string ServicebusConnectionString { get; set; } = "";
    public string UpdateQueueName { get; set; } = "di-updates";
    public bool Enabled { get; set; } = false;
}

public class KioskStatus
{
    public bool IsRunning
    {
        get; set;
    }
    public string CurrentPage { get; set; } = "";
    public int ActiveTiles
    {
        get; set;
    }
    public bool IsConnectedToCloud
    {
        get; set;
    }
    public DateTime LastUpdate
    {
        get; set;
    }
    public string CurrentUrl { get; set; } = "";
    public bool CanGoBack
    {
        get; set;
    }
    public bool CanGoForward
    {
        get; set;
    }
}

public class UpdateProgress
{
    public string Message { get; set; } = "";
    public int PercentComplete
    {
        get; set;
    }
    public int Percentage { get; set; }
    public string Status { get; set; } = "";
    public TimeSpan EstimatedTimeRemaining { get; set; }
    public Exception? Error
    {
        get; set;
    }
    
    // MSIX-specific details
    public long? BytesDownloaded { get; set; }
    public long? TotalBytes { get; set; }
    public string? FormattedBytesDownloaded { get; set; }
    public string? FormattedTotalBytes { get; set; }
}

public class UpdateCheckResult
{
    public bool HasUpdate { get; set; }
    public string CurrentVersion { get; set; } = "";
    public string? AvailableVersion { get; set; }
    public DateTime CheckTime { get; set; }
    public bool IsUpdateAvailable
    {
        get; set;
    }
    public UpdateInfo? UpdateInfo
    {
        get; set;
    }
    public bool IsSuccess
    {
        get; set;
    }
    public string? ErrorMessage
    {
        get; set;
    }
}

public class NightModeConfig
{
}

public class FormattedCaptionConfig
{
}
