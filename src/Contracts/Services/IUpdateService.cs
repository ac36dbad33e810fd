/*
 * Checks for, downloads and installs application updates, either as separate steps that each take
 * an UpdateInfo or as one combined call, and raises events for progress and for finished checks.
 * CurrentStatus, AvailableUpdate and CurrentVersion let callers read its state between calls.
 */
using VelreRia.Models;

namespace VelreRia.Contracts.Services;

public interface IUpdateService
{
    event EventHandler<UpdateProgress>? ProgressChanged;
    event EventHandler<UpdateCheckResult>? UpdateCheckCompleted;
    
    UpdateStatus CurrentStatus { get; }
    UpdateInfo? AvailableUpdate { get; }
    string CurrentVersion { get; }
    
    Task<UpdateCheckResult> CheckForUpdatesAsync();
    Task<bool> DownloadUpdateAsync(UpdateInfo updateInfo);
    Task<bool> InstallUpdateAsync(UpdateInfo updateInfo);
    Task<bool> PerformUpdateAsync(UpdateInfo updateInfo); // Combined download + install
    Task CancelUpdateAsync();
    
    // Background update checking for Lanrimex Connect integration
    Task<bool> IsUpdateAvailableAsync();
    Task<string> GetCurrentVersionAsync();
    
    // Local installer deployment methods
    string GetDownloadLocation();
    Task<bool> IsUpdateDownloadedAsync(UpdateInfo updateInfo);
    void CancelDownload();
}
