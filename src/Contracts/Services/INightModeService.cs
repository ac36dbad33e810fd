namespace VelreRia.Contracts.Services;

/// <summary>
/// Contract for night dimming and display power; results report success as a bool rather than
/// throwing.
/// </summary>
public interface INightModeService
{
    /// <summary>
    /// Gets whether night mode is currently active
    /// </summary>
    bool IsNightModeActive { get; }
    
    /// <summary>
    /// Gets whether the display is currently powered off
    /// </summary>
    bool IsDisplayPoweredOff { get; }
    
    /// <summary>
    /// Initializes the night mode service
    /// </summary>
    Task<bool> InitializeAsync();
    
    /// <summary>
    /// Starts the night mode monitoring service
    /// </summary>
    Task StartAsync();
    
    /// <summary>
    /// Stops the night mode monitoring service
    /// </summary>
    Task StopAsync();
    
    /// <summary>
    /// Manually enables night mode
    /// </summary>
    Task<bool> EnableNightModeAsync();
    
    /// <summary>
    /// Manually disables night mode
    /// </summary>
    Task<bool> DisableNightModeAsync();
    
    /// <summary>
    /// Turns off the display
    /// </summary>
    Task<bool> TurnOffDisplayAsync();
    
    /// <summary>
    /// Turns on the display
    /// </summary>
    Task<bool> TurnOnDisplayAsync();
    
    /// <summary>
    /// Sets the display brightness
    /// </summary>
    Task<bool> SetBrightnessAsync(int brightness);
    
    /// <summary>
    /// Gets the current brightness level
    /// </summary>
    Task<int> GetCurrentBrightnessAsync();
    
    /// <summary>
    /// Event fired when night mode status changes
    /// </summary>
    event EventHandler<bool> NightModeChanged;
    
    /// <summary>
    /// Event fired when display power status changes
    /// </summary>
    event EventHandler<bool> DisplayPowerChanged;
}
