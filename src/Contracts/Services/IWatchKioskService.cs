namespace VelreRia.Contracts.Services;

/// <summary>
/// Service interface for managing the LanrimexWatchKiosk companion process.
/// </summary>
public interface IWatchKioskService
{
    /// <summary>
    /// Attempts to launch LanrimexWatchKiosk if it's not already running.
    /// </summary>
    /// <returns>True if launch was successful or Watch Kiosk was already running</returns>
    Task<bool> TryLaunchWatchKioskAsync();
    
    /// <summary>
    /// Checks if LanrimexWatchKiosk is currently running.
    /// </summary>
    /// <returns>True if Watch Kiosk process is found running</returns>
    bool IsWatchKioskRunning();
    
    /// <summary>
    /// Attempts to stop the LanrimexWatchKiosk process.
    /// </summary>
    /// <returns>True if stop command was sent successfully</returns>
    bool StopWatchKiosk();
}
