namespace VelreRia.Models;

public enum FileChangeType
{
    Modified,
    Added,
    Deleted
}

public enum KioskMode
{
    MediaPlayer,
    WebBrowser,
    MixedDesktop
}

// Kiosk window mode determines what UI elements are visible
public enum KioskWindowMode
{
    /// <summary>
    /// FullScreen hides the title bar; Overlapped keeps it and a bounded window size.
    /// </summary>
    FullScreen,    // No title bar, maximized, fullscreen
    Overlapped     // Title bar, constrained size, normal window
}

public enum PairingOperationType
{
    Pair,
    Unpair,
    Validate,
    StatusCheck
}

public enum TimeFormat
{
    /// <summary>
    /// Disabled hides the clock, so it is not a 24 or 12 hour format.
    /// </summary>
    Disabled,
    Hour24,
    Hour12
}

/// <summary>
/// Error is a final state alongside Completed; both end an update attempt.
/// </summary>
public enum UpdateStatus
{
    Idle,
    Checking,
    Downloading,
    Installing,
    Completed,
    Error
}
