/*
 * Starts, detects and stops a companion WatchKiosk process. TryLaunchWatchKioskAsync first reads
 * kiosk settings through IKioskService, then asks IsWatchKioskRunning, and only then calls
 * FindWatchKioskExecutable to pick an executable from a fixed list of paths relative to
 * AppContext.BaseDirectory. Detection and stopping both match running processes by the name
 * WatchKiosk. Every public method catches exceptions, logs them through Serilog and reports the
 * outcome as a bool instead of throwing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using VelreRia.Contracts.Services;
using Serilog;

namespace VelreRia.Services;

/// <summary>
/// Service for managing WatchKiosk application lifecycle
/// </summary>
public class WatchKioskService : IWatchKioskService
{
    private readonly IKioskService _kioskService;
    private readonly ILogger _logger;
    private const string WatchKioskExeName = "WatchKiosk.exe";

    public WatchKioskService(IKioskService kioskService)
    {
        _kioskService = kioskService;
        _logger = Log.ForContext<WatchKioskService>();
    }

    /// <summary>
    /// Launches the WatchKiosk application if it's not already running
    /// </summary>
    public async Task<bool> TryLaunchWatchKioskAsync()
    {
        try
        {
            var settings = await _kioskService.GetKioskSettingsAsync();
            // Only an explicit false skips the launch. A missing WatchKiosk section or a null
            // Enabled value lets the launch continue.
            if (settings.WatchKiosk?.Enabled == false)
            {
                _logger.Information("WatchKiosk is disabled in settings, skipping launch");
                return false;
            }

            // Check if WatchKiosk is already running
            if (IsWatchKioskRunning())
            {
                _logger.Information("WatchKiosk is already running, skipping launch");
                // A process that is already running counts as success. Because IsWatchKioskRunning
                // returns false when its own check throws, a failed check leads to a launch
                // attempt instead.
                return true;
            }

            // Find WatchKiosk.exe in the same directory as the current application
            var watchKioskPath = FindWatchKioskExecutable();
            // FindWatchKioskExecutable returns null both when no candidate exists and when the
            // search throws.
            if (string.IsNullOrEmpty(watchKioskPath))
            {
                _logger.Warning("WatchKiosk.exe not found in application directory, skipping launch");
                return false;
            }

            _logger.Information("Launching WatchKiosk from: {Path}", watchKioskPath);

            // Start the WatchKiosk process
            var processStartInfo = new ProcessStartInfo
            {
                FileName = watchKioskPath,
                UseShellExecute = true,
                WorkingDirectory = Path.GetDirectoryName(watchKioskPath)
            };
            
            // The using declaration disposes only this Process handle when the method returns. The
            // launched program keeps running.
            using var process = Process.Start(processStartInfo);
            // A process that has already exited at this point is reported as a failed launch. A
            // null result from Process.Start takes the same branch.
            if (process != null && !process.HasExited)
            {
                _logger.Information("WatchKiosk launched successfully with PID: {PID}", process.Id);
                return true;
            }
            else
            {
                _logger.Warning("Failed to launch WatchKiosk");
                return false;
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error launching WatchKiosk");
            return false;
        }
    }

    /// <summary>
    /// Checks if WatchKiosk is currently running
    /// </summary>
    public bool IsWatchKioskRunning()
    {
        try
        {
            // The name is matched without the .exe extension, so a running WatchKiosk.exe counts.
            // Each match adds one to the count.
            var processes = Process.GetProcessesByName("WatchKiosk");
            var isRunning = processes.Length > 0;
            
            if (isRunning)
            {
                _logger.Debug("WatchKiosk is running (found {Count} processes)", processes.Length);
            }
            else
            {
                _logger.Debug("WatchKiosk is not running");
            }
            
            return isRunning;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error checking if WatchKiosk is running");
            return false;
        }
    }

    /// <summary>
    /// Stops WatchKiosk if it's running
    /// </summary>
    public bool StopWatchKiosk()
    {
        try
        {
            var processes = Process.GetProcessesByName("WatchKiosk");
            if (processes.Length == 0)
            {
                _logger.Information("WatchKiosk is not running, nothing to stop");
                // Having nothing to stop still returns true, so callers cannot tell this case
                // apart from a successful kill.
                return true;
            }

            _logger.Information("Stopping {Count} WatchKiosk processes", processes.Length);
            
            foreach (var process in processes)
            {
                // The per-process try keeps one failing Kill from stopping the loop over the
                // remaining processes.
                try
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                        _logger.Information("Stopped WatchKiosk process with PID: {PID}", process.Id);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Warning(ex, "Error stopping WatchKiosk process with PID: {PID}", process.Id);
                }
                finally
                {
                    // Each Process from GetProcessesByName is disposed here whether or not its
                    // kill succeeded.
                    process.Dispose();
                }
            }
            
            // Returns true even when some individual kills failed. Those failures appear only as
            // warnings in the log.
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error stopping WatchKiosk");
            return false;
        }
    }

    /// <summary>
    /// Finds the WatchKiosk executable in the application directory
    /// </summary>
    private string? FindWatchKioskExecutable()
    {
        try
        {
            // Look for WatchKiosk.exe in various locations
            var searchPaths = new[]
            {
                // Same directory as current app
                Path.Combine(AppContext.BaseDirectory, WatchKioskExeName),
                // Parent directory
                Path.Combine(AppContext.BaseDirectory, "..", WatchKioskExeName),
                // In a WatchKiosk subdirectory
                Path.Combine(AppContext.BaseDirectory, "WatchKiosk", WatchKioskExeName),
                // In a WatchKiosk subdirectory relative to parent
                Path.Combine(AppContext.BaseDirectory, "..", "WatchKiosk", WatchKioskExeName)
            };

            // Candidates are checked in array order and the first existing file wins. If the
            // executable sits both beside the app and in a WatchKiosk subfolder, the copy beside
            // the app is used.
            foreach (var path in searchPaths)
            {
                if (File.Exists(path))
                {
                    _logger.Debug("Found WatchKiosk.exe at: {Path}", path);
                    return path;
                }
            }

            _logger.Warning("WatchKiosk.exe not found in any of the expected locations");
            return null;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error searching for WatchKiosk.exe");
            return null;
        }
    }
}
