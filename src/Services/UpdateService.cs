/*
 * Checks a remote feed for a newer build of the running app, downloads the matching ZIP package
 * into a per-user folder, verifies its SHA-256 hash and hands it to an external updater process
 * before ending the current process. CheckForUpdatesAsync reads the version feed and per-version
 * details and caches the result in _availableUpdate. PerformUpdateAsync then reuses a stored ZIP
 * whose hash matches or calls DownloadUpdateAsync, and calls InstallUpdateAsync only after a
 * successful download. Download, reuse check and install each derive the same file name from
 * version and platform, so a ZIP written by one call is found by the others, even in later runs of
 * the app. Status changes and download progress go out through ProgressChanged, and every check
 * result goes out through UpdateCheckCompleted.
 */
using VelreRia.Contracts.Services;
using VelreRia.Models;
using Microsoft.Extensions.Logging;
using System.Net.Http;
using System.Text.Json;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Diagnostics;

namespace VelreRia.Services;

/// <summary>
/// One instance owns its HttpClient and the token source of the current download; both cancel
/// methods act on whichever download started last.
/// </summary>
public class UpdateService : IUpdateService
{
    private readonly ILogger<UpdateService> _logger;
    private readonly HttpClient _httpClient;
    private readonly string _appDirectory;
    private readonly string _tempDirectory;
    /// <summary>
    /// Base address of the update store; the feed, detail, manifest, release-notes and fallback
    /// package URLs built in this class all add a path under versions/ to it.
    /// </summary>
    private readonly string _blobBaseUrl = "https://lanrimex.blob.core.windows.net/kioskapp";
    /// <summary>
    /// Case-insensitive matching applies only to the typed deserialization of latest.json and
    /// info.json; the JsonElement lookups in CreateBasicUpdateInfoFromBlob match property names
    /// exactly.
    /// </summary>
    private readonly JsonSerializerOptions _jsonOptions = new() { PropertyNameCaseInsensitive = true };
    
    /// <summary>
    /// Written only through SetStatus, so each change is also announced on ProgressChanged.
    /// </summary>
    private UpdateStatus _currentStatus = UpdateStatus.Idle;
    /// <summary>
    /// Set only when a check finds a newer version; a later check that finds none, or fails, leaves
    /// the previous value in place.
    /// </summary>
    private UpdateInfo? _availableUpdate;
    /// <summary>
    /// Replaced by each DownloadUpdateAsync call; before the first download it is null, and
    /// cancelling does nothing.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;

    /// <summary>
    /// Raised by SetStatus on each status change and by the download loop with byte counts, on the
    /// thread running the operation.
    /// </summary>
    public event EventHandler<UpdateProgress>? ProgressChanged;
    /// <summary>
    /// Raised once on each return path of CheckForUpdatesAsync, including failures and the
    /// no-update case.
    /// </summary>
    public event EventHandler<UpdateCheckResult>? UpdateCheckCompleted;

    public UpdateStatus CurrentStatus => _currentStatus;
    public UpdateInfo? AvailableUpdate => _availableUpdate;
    /// <summary>
    /// GetCurrentVersionAsync contains no await, so its task is already complete and Result returns
    /// at once.
    /// </summary>
    public string CurrentVersion => GetCurrentVersionAsync().Result;

    /// <summary>
    /// Signals the token of the latest download; the next read or write in the download loop then
    /// throws OperationCanceledException, which DownloadUpdateAsync turns into status Idle and a
    /// false result.
    /// </summary>
    public void CancelDownload()
    {
        try
        {
            _cancellationTokenSource?.Cancel();
            _logger.LogInformation("Download cancellation requested");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error cancelling download");
        }
    }

    public UpdateService(ILogger<UpdateService> logger)
    {
        _logger = logger;
        // All requests of this instance share this client; HttpClient requires the timeout to be
        // set before the first request is sent.
        _httpClient = new HttpClient();
        _httpClient.Timeout = TimeSpan.FromMinutes(5);
        
        // Used to locate both the main executable and the updater subfolder, and passed to the
        // updater as the target folder.
        _appDirectory = AppContext.BaseDirectory;
        
        // Use consistent temp directory for downloads that persists between app instances
        var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        _tempDirectory = Path.Combine(localAppData, "VelreRia", "Updates");
        // CreateDirectory does nothing when the folder exists; keeping downloads here lets a later
        // run find and reuse a ZIP that has already been verified.
        Directory.CreateDirectory(_tempDirectory);
        
        _logger.LogInformation("Update downloads will be stored in: {Path}", _tempDirectory);
    }

    /// <summary>
    /// Returns a result instead of throwing. Network, format and platform failures end in status
    /// Error. A feed version that is equal or older ends in Idle with HasUpdate false. A newer one
    /// ends in Idle with HasUpdate true, and its details are cached in _availableUpdate.
    /// </summary>
    public async Task<UpdateCheckResult> CheckForUpdatesAsync()
    {
        try
        {
            _logger.LogInformation("Checking for updates from blob storage...");
            SetStatus(UpdateStatus.Checking, "Checking for updates...");

            var currentVersion = await GetCurrentVersionAsync();
            _logger.LogInformation("Current version: {CurrentVersion}", currentVersion);
            
            // latest.json is the one source of the newest version number and the per-platform
            // package data.
            var latestUrl = $"{_blobBaseUrl}/versions/latest.json";
            var latestResponse = await _httpClient.GetAsync(latestUrl);
            if (!latestResponse.IsSuccessStatusCode)
            {
                var errorMsg = $"Failed to get latest version info: {latestResponse.StatusCode}";
                _logger.LogWarning(errorMsg);
                return CheckFailed(currentVersion, errorMsg);
            }
            var latestJson = await latestResponse.Content.ReadAsStringAsync();
            _logger.LogInformation("Received blob JSON: {Json}", latestJson);
            // A JSON null literal yields null and is handled next; malformed JSON throws and
            // reaches the catch below, which ends in status Error.
            var blobInfo = JsonSerializer.Deserialize<BlobUpdateInfo>(latestJson, _jsonOptions);
            if (blobInfo == null)
            {
                return CheckFailed(currentVersion, "Invalid latest.json format");
            }

            var platform = GetCurrentPlatform();
            // The key depends on process bitness; a feed without an entry for it fails the check
            // even when its version is newer.
            if (!blobInfo.Platforms.ContainsKey(platform))
            {
                return CheckFailed(currentVersion, $"No update available for platform: {platform}");
            }
            var platformInfo = blobInfo.Platforms[platform];

            // Equal versions count as not newer. If either string fails to parse, IsNewerVersion
            // returns false, so a malformed feed version is reported as up to date and not as an
            // error.
            if (!IsNewerVersion(blobInfo.Version, currentVersion))
            {
                _logger.LogInformation("No updates available - already on latest version");
                var result = new UpdateCheckResult 
                { 
                    HasUpdate = false, 
                    CurrentVersion = currentVersion,
                    AvailableVersion = blobInfo.Version,
                    CheckTime = DateTime.UtcNow
                };
                SetStatus(UpdateStatus.Idle, "No updates available");
                UpdateCheckCompleted?.Invoke(this, result);
                return result;
            }

            // Get detailed info from versions/<version>/info.json
            var updateInfo = await GetDetailedUpdateInfoAsync(blobInfo.Version);
            // GetDetailedUpdateInfoAsync already falls back to CreateBasicUpdateInfoFromBlob, so
            // null arrives here only when that fallback itself threw.
            if (updateInfo == null)
            {
                _logger.LogWarning("Could not get detailed update info, but update is available. Creating basic update info.");
                // Create basic update info from the data we have
                updateInfo = new UpdateInfo
                {
                    Version = blobInfo.Version,
                    ReleaseDate = blobInfo.ReleaseDate,
                    Channel = blobInfo.Channel,
                    Description = $"Update to version {blobInfo.Version}",
                    Features = new List<string> { "Bug fixes and improvements" },
                    ReleaseNotes = $"Update to version {blobInfo.Version}"
                };
                
                // Add the platform info
                updateInfo.SupportedPlatforms[platform] = platformInfo;
            }

            // Cached for callers to pass to PerformUpdateAsync later; this is the detailed info,
            // whose platform table can differ from the one in latest.json.
            _availableUpdate = updateInfo;
            var updateResult = new UpdateCheckResult 
            { 
                HasUpdate = true, 
                UpdateInfo = updateInfo,
                CurrentVersion = currentVersion,
                AvailableVersion = blobInfo.Version,
                CheckTime = DateTime.UtcNow
            };
            // Status goes back to Idle; an available update is signalled through the result and
            // the event, not through a separate status.
            SetStatus(UpdateStatus.Idle, $"Update available: {blobInfo.Version}");
            UpdateCheckCompleted?.Invoke(this, updateResult);
            return updateResult;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error checking for updates");
            var result = new UpdateCheckResult 
            { 
                HasUpdate = false, 
                CurrentVersion = await GetCurrentVersionAsync(),
                ErrorMessage = ex.Message,
                CheckTime = DateTime.UtcNow
            };
            SetStatus(UpdateStatus.Error, $"Error: {ex.Message}");
            UpdateCheckCompleted?.Invoke(this, result);
            return result;
        }
    }

    /// <summary>
    /// Streams the platform's package to the shared file name while reporting progress, then hashes
    /// the closed file, and returns true only when the hash matches. Cancellation sets Idle and
    /// returns false; other exceptions set Error and return false.
    /// </summary>
    public async Task<bool> DownloadUpdateAsync(UpdateInfo updateInfo)
    {
        try
        {
            SetStatus(UpdateStatus.Downloading, "Checking for existing download...");
            // A new source for each call, so cancelling one download cannot affect a later one.
            _cancellationTokenSource = new CancellationTokenSource();

            var platform = GetCurrentPlatform();
            _logger.LogInformation("Current platform: {Platform}", platform);
            
            // An update whose platform table lacks this process's key cannot be downloaded; the
            // status stays Downloading.
            if (!updateInfo.SupportedPlatforms.ContainsKey(platform))
            {
                _logger.LogError("No platform info found for: {Platform}", platform);
                _logger.LogError("Available platforms: {Platforms}", string.Join(", ", updateInfo.SupportedPlatforms.Keys));
                return false;
            }

            var platformInfo = updateInfo.SupportedPlatforms[platform];
            // Always use the same consistent filename
            var downloadPath = Path.Combine(_tempDirectory, $"update-{updateInfo.Version}-{platform}.zip");
            _logger.LogInformation("Download path: {Path}", downloadPath);
            
            // Since we already check in PerformUpdateAsync, the file shouldn't exist here
            if (File.Exists(downloadPath))
            {
                _logger.LogWarning("File exists in DownloadUpdateAsync - this should not happen!");
                _logger.LogWarning("Deleting existing file before download...");
                // FileMode.Create below would overwrite the file anyway; deleting first means a
                // request that fails before the file is opened leaves no old ZIP behind.
                File.Delete(downloadPath);
            }
            
            SetStatus(UpdateStatus.Downloading, "Downloading update...");

            _logger.LogInformation("Downloading update from: {Url}", platformInfo.DownloadUrl);

            // Ensure we're downloading the ZIP, not the info.json
            _logger.LogInformation("Making HTTP request to: {Url}", platformInfo.DownloadUrl);
            // ResponseHeadersRead returns once the headers arrive, so the body is read as a stream
            // below and not buffered whole in memory.
            using var response = await _httpClient.GetAsync(platformInfo.DownloadUrl, HttpCompletionOption.ResponseHeadersRead, _cancellationTokenSource.Token);
            _logger.LogInformation("HTTP response status: {StatusCode}", response.StatusCode);
            // A non-success status throws HttpRequestException, which the general catch turns into
            // status Error and false.
            response.EnsureSuccessStatusCode();

            // 0 when the server sends no Content-Length; percentages then stay 0 and the time
            // estimate is zero.
            var totalBytes = response.Content.Headers.ContentLength ?? 0;
            var downloadedBytes = 0L;
            var startTime = DateTime.UtcNow;
            var lastProgressTime = DateTime.UtcNow;
            
            _logger.LogInformation("Starting download: {TotalBytes} bytes ({TotalMB:F1} MB)", 
                totalBytes, totalBytes / 1024.0 / 1024.0);

            using var contentStream = await response.Content.ReadAsStreamAsync(_cancellationTokenSource.Token);
            // FileShare.None keeps other handles off the file while it is written; the 8 KB buffer
            // with async I/O matches the read buffer below.
            using var fileStream = new FileStream(downloadPath, FileMode.Create, FileAccess.Write, FileShare.None, 8192, true);

            var buffer = new byte[8192];
            int bytesRead;
            var lastProgressPercentage = -1;

            // The token goes to each read and write call, so a cancel takes effect at the next
            // chunk.
            while ((bytesRead = await contentStream.ReadAsync(buffer, 0, buffer.Length, _cancellationTokenSource.Token)) > 0)
            {
                await fileStream.WriteAsync(buffer, 0, bytesRead, _cancellationTokenSource.Token);
                downloadedBytes += bytesRead;

                // Progress calculation - only report every 1% or every 2 seconds
                var progressPercentage = totalBytes > 0 ? (int)((downloadedBytes * 100) / totalBytes) : 0;
                var currentTime = DateTime.UtcNow;
                
                // An event fires when the whole percentage changes or more than 2 seconds have
                // passed since lastProgressTime. lastProgressTime moves only when a log line is
                // written, so the time rule counts from the last logged update, not from the last
                // event.
                if (progressPercentage != lastProgressPercentage || 
                    (currentTime - lastProgressTime) > TimeSpan.FromSeconds(2))
                {
                    var progress = new UpdateProgress
                    {
                        Percentage = progressPercentage,
                        Status = $"Downloading... {downloadedBytes / 1024 / 1024:F1} MB / {totalBytes / 1024 / 1024:F1} MB",
                        BytesDownloaded = downloadedBytes,
                        TotalBytes = totalBytes,
                        EstimatedTimeRemaining = CalculateEstimatedTime(downloadedBytes, totalBytes, startTime)
                    };
                    
                    // Log progress updates less frequently to avoid spam
                    if ((currentTime - lastProgressTime) > TimeSpan.FromSeconds(5) || progressPercentage % 10 == 0)
                    {
                        _logger.LogInformation("Download progress: {Percentage}% - {Downloaded} MB / {Total} MB", 
                            progressPercentage, downloadedBytes / 1024 / 1024, totalBytes / 1024 / 1024);
                        lastProgressTime = currentTime;
                    }
                    
                    // Handlers run synchronously, before the next chunk is read.
                    ProgressChanged?.Invoke(this, progress);
                    lastProgressPercentage = progressPercentage;
                    
                    // Small delay to make progress visible
                    await Task.Delay(50);
                }
            }

            // Ensure file is properly closed and released
            fileStream.Close();
            // The file must be closed before hashing: it was opened with FileShare.None, so
            // File.OpenRead in CalculateFileChecksumAsync could not open it while this handle
            // stays open. The later using disposal is harmless, because Dispose may be called more
            // than once.
            fileStream.Dispose();
            
            // Wait a moment to ensure file handle is fully released
            _logger.LogInformation("Download completed, calculating checksum...");
            await Task.Delay(100);

            // Verify checksum - extract hash from "sha256:hash" format
            var calculatedHash = await CalculateFileChecksumAsync(downloadPath);
            // Strips the 7-character "sha256:" prefix, so "sha256:ab12…" becomes "ab12…"; a bare
            // hex value is used as it is. The comparison ignores case, so an uppercase value in
            // the feed still matches the lowercase computed hash.
            var expectedHash = platformInfo.Checksum.StartsWith("sha256:") 
                ? platformInfo.Checksum.Substring(7) 
                : platformInfo.Checksum;
                
            if (!string.Equals(calculatedHash, expectedHash, StringComparison.OrdinalIgnoreCase))
            {
                _logger.LogError("Checksum verification failed. Expected: {Expected}, Got: {Calculated}", 
                    platformInfo.Checksum, calculatedHash);
                // The mismatched file stays on disk; PerformUpdateAsync detects the mismatch on
                // its next run and deletes the file before downloading again.
                return false;
            }

            _logger.LogInformation("Download completed successfully");
            return true;
        }
        catch (OperationCanceledException)
        {
            _logger.LogInformation("Download was cancelled");
            SetStatus(UpdateStatus.Idle, "Download cancelled");
            return false;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error downloading update");
            SetStatus(UpdateStatus.Error, $"Error: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Needs the ZIP that DownloadUpdateAsync saved under the shared name, and does not check its
    /// hash again. It starts the external updater with four arguments. If the updater is still
    /// running after two seconds, this process ends; a false result means the app keeps running.
    /// </summary>
    public async Task<bool> InstallUpdateAsync(UpdateInfo updateInfo)
    {
        try
        {
            SetStatus(UpdateStatus.Installing, "Installing update...");
            _logger.LogInformation("Starting installation for version: {Version}", updateInfo.Version);

            var platform = GetCurrentPlatform();
            var platformInfo = updateInfo.SupportedPlatforms[platform];
            var downloadPath = Path.Combine(_tempDirectory, $"update-{updateInfo.Version}-{platform}.zip");

            _logger.LogInformation("Looking for downloaded file at: {Path}", downloadPath);
            
            if (!File.Exists(downloadPath))
            {
                _logger.LogError("Downloaded file not found: {Path}", downloadPath);
                // Lists the folder contents in the log to show which versions or platforms are
                // present.
                _logger.LogError("Temp directory contents: {Contents}", string.Join(", ", Directory.GetFiles(_tempDirectory)));
                return false;
            }
            
            _logger.LogInformation("Downloaded file found, size: {Size} bytes", new FileInfo(downloadPath).Length);
            _logger.LogInformation("Update type: {Type}, Partial: {IsPartial}", platformInfo.UpdateType, platformInfo.IsPartialUpdate);

            // Use an updater executable
            var updaterExePath = GetUpdaterPath();
            
            // GetUpdaterPath returns an empty string when the executable is absent.
            if (string.IsNullOrEmpty(updaterExePath))
            {
                _logger.LogError("Updater executable not found in LanrimexKioskUpdater subfolder");
                SetStatus(UpdateStatus.Error, "Updater not found. Please contact support.");
                return false;
            }
            
            // Use the known executable name for this specific app
            var currentExePath = Path.Combine(_appDirectory, "VelreRia.exe");
            
            _logger.LogInformation("Updater executable path: {Path}", updaterExePath);
            _logger.LogInformation("Main executable path: {Path}", currentExePath);
            _logger.LogInformation("App directory: {Path}", _appDirectory);
            _logger.LogInformation("Download path: {Path}", downloadPath);

            // Ultra-simple approach - just pass what's needed directly
            var arguments = $"{downloadPath} {_appDirectory} {currentExePath} {platformInfo.IsPartialUpdate.ToString().ToLower()}";

            _logger.LogInformation("Launching updater executable: {Exe} {Args}", updaterExePath, arguments);

            var startInfo = new ProcessStartInfo
            {
                FileName = updaterExePath,
                UseShellExecute = true,  // Use shell execute for better compatibility
                CreateNoWindow = false,  // Allow window creation for debugging
                WorkingDirectory = Path.GetDirectoryName(updaterExePath)
            };
            startInfo.ArgumentList.Add(downloadPath);
            startInfo.ArgumentList.Add(_appDirectory);
            startInfo.ArgumentList.Add(currentExePath);
            // bool.ToString gives "True" or "False"; lower-casing sends "true" or "false".
            startInfo.ArgumentList.Add(platformInfo.IsPartialUpdate.ToString().ToLower());

            _logger.LogInformation("About to start updater process...");
            // With UseShellExecute, Process.Start can return null when it starts no new process.
            var process = Process.Start(startInfo);
            
            if (process == null)
            {
                _logger.LogError("Failed to start updater process");
                SetStatus(UpdateStatus.Error, "Failed to start updater");
                return false;
            }
            
            _logger.LogInformation("Updater process started successfully, PID: {PID}", process.Id);
            
            // Grace period: an updater that has already exited after two seconds counts as failed,
            // whatever its exit code.
            await Task.Delay(2000);
            
            // Check if process is still running or exited with error
            if (process.HasExited)
            {
                _logger.LogError("Updater process exited immediately with code: {ExitCode}", process.ExitCode);
                _logger.LogError("Updater executable: {Exe}", updaterExePath);
                _logger.LogError("Arguments: {Args}", arguments);
                _logger.LogError("Working directory: {Dir}", Path.GetDirectoryName(updaterExePath));
                
                // Try to get some diagnostics
                try
                {
                    var fileInfo = new FileInfo(updaterExePath);
                    _logger.LogError("Updater file size: {Size} bytes", fileInfo.Length);
                    _logger.LogError("Updater file exists: {Exists}", fileInfo.Exists);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error getting file info for updater");
                }
                
                SetStatus(UpdateStatus.Error, "Updater failed to start");
                return false;
            }

            _logger.LogInformation("Exiting current application for update...");
            // Environment.Exit ends the process here with code 0, so on this path no caller
            // receives the true result.
            Environment.Exit(0);
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error installing update");
            return false;
        }
    }

    /// <summary>
    /// Runs the whole sequence: it reuses a matching stored ZIP or downloads a new one, and
    /// installs only after that step succeeds. Exceptions thrown outside the inner try block are
    /// not caught here and reach the caller.
    /// </summary>
    public async Task<bool> PerformUpdateAsync(UpdateInfo updateInfo)
    {
        _logger.LogInformation("=== STARTING UPDATE PROCESS ===");
        _logger.LogInformation("Version: {Version}", updateInfo.Version);
        
        var platform = GetCurrentPlatform();
        var platformInfo = updateInfo.SupportedPlatforms[platform];
        var downloadPath = Path.Combine(_tempDirectory, $"update-{updateInfo.Version}-{platform}.zip");
        
        _logger.LogInformation("Download directory: {Directory}", _tempDirectory);
        _logger.LogInformation("Download file path: {Path}", downloadPath);
        _logger.LogInformation("Expected checksum: {Checksum}", platformInfo.Checksum);
        
        // Check if file already exists and is valid
        var downloadSuccess = false;
        if (File.Exists(downloadPath))
        {
            _logger.LogInformation("✅ File exists! Checking if it's valid...");
            
            try
            {
                var fileChecksum = await CalculateFileChecksumAsync(downloadPath);
                _logger.LogInformation("File checksum: {Checksum}", fileChecksum);
                
                // The null-conditional call handles a null Checksum. The expected hash is then
                // null and never equals the computed one, so the file is deleted and downloaded
                // again.
                var expectedHash = platformInfo.Checksum?.StartsWith("sha256:") == true
                    ? platformInfo.Checksum.Substring(7)
                    : platformInfo.Checksum;
                
                if (string.Equals(fileChecksum, expectedHash, StringComparison.OrdinalIgnoreCase))
                {
                    _logger.LogInformation("✅ File is valid! Skipping download.");
                    downloadSuccess = true;
                }
                else
                {
                    _logger.LogWarning("❌ File checksum mismatch!");
                    _logger.LogWarning("Expected: {Expected}", platformInfo.Checksum);
                    _logger.LogWarning("Got: {Got}", fileChecksum);
                    _logger.LogInformation("Deleting invalid file and downloading fresh...");
                    // Deleted here first, so DownloadUpdateAsync finds no file when it starts.
                    File.Delete(downloadPath);
                    downloadSuccess = await DownloadUpdateAsync(updateInfo);
                }
            }
            catch (Exception ex)
            {
                // Any error while hashing, such as the file being held open elsewhere, leads to
                // deletion and a fresh download.
                _logger.LogError(ex, "Error checking file checksum");
                _logger.LogInformation("Deleting corrupted file and downloading fresh...");
                File.Delete(downloadPath);
                downloadSuccess = await DownloadUpdateAsync(updateInfo);
            }
        }
        else
        {
            _logger.LogInformation("❌ File does not exist. Downloading...");
            downloadSuccess = await DownloadUpdateAsync(updateInfo);
        }
        
        if (!downloadSuccess)
        {
            _logger.LogError("❌ Download failed! Aborting update.");
            return false;
        }

        _logger.LogInformation("✅ Download successful! Starting installation...");
        // A successful install ends the process inside this call, so what follows is reached only
        // on failure or when install returns without exiting.
        var installSuccess = await InstallUpdateAsync(updateInfo);
        
        if (!installSuccess)
        {
            _logger.LogError("❌ Installation failed!");
        }
        else
        {
            _logger.LogInformation("✅ Installation successful!");
        }
        
        return installSuccess;
    }

    /// <summary>
    /// Contains no await and runs synchronously. It sets Idle at once, even when no download is
    /// running; a running download sets Idle again from its cancellation handler.
    /// </summary>
    public async Task CancelUpdateAsync()
    {
        _cancellationTokenSource?.Cancel();
        SetStatus(UpdateStatus.Idle, "Update cancelled");
    }

    /// <summary>
    /// Runs the full check, so it also raises both events, changes the status and may replace
    /// _availableUpdate.
    /// </summary>
    public async Task<bool> IsUpdateAvailableAsync()
    {
        var result = await CheckForUpdatesAsync();
        return result.HasUpdate;
    }

    public async Task<string> GetCurrentVersionAsync()
    {
        try
        {
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return version?.ToString() ?? "1.0.0.0";
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error getting current version");
            return "1.0.0.0";
        }
    }

    public string GetDownloadLocation()
    {
        // The same folder where downloads are stored and looked up.
        return _tempDirectory;
    }

    /// <summary>
    /// Read-only version of the reuse check in PerformUpdateAsync: it never deletes or downloads.
    /// It returns false for a missing platform entry, a missing file, a mismatched hash, or any
    /// exception, such as one thrown for a null checksum.
    /// </summary>
    public async Task<bool> IsUpdateDownloadedAsync(UpdateInfo updateInfo)
    {
        try
        {
            _logger.LogInformation("=== CHECKING IF UPDATE IS DOWNLOADED ===");
            _logger.LogInformation("Version: {Version}", updateInfo.Version);
            
            var platform = GetCurrentPlatform();
            _logger.LogInformation("Platform: {Platform}", platform);
            
            if (!updateInfo.SupportedPlatforms.ContainsKey(platform))
            {
                _logger.LogWarning("Platform {Platform} not found in supported platforms", platform);
                return false;
            }

            var platformInfo = updateInfo.SupportedPlatforms[platform];
            // Always use the same consistent filename
            var downloadPath = Path.Combine(_tempDirectory, $"update-{updateInfo.Version}-{platform}.zip");
            
            _logger.LogInformation("Looking for file at: {Path}", downloadPath);
            _logger.LogInformation("Expected checksum: {Checksum}", platformInfo.Checksum);
            
            if (!File.Exists(downloadPath))
            {
                _logger.LogInformation("❌ File does not exist");
                return false;
            }
            
            _logger.LogInformation("✅ File exists! Checking checksum...");
            
            // Check if file exists and has correct checksum
            var fileChecksum = await CalculateFileChecksumAsync(downloadPath);
            _logger.LogInformation("File checksum: {Checksum}", fileChecksum);
            
            // Same prefix handling and case-insensitive comparison as in DownloadUpdateAsync, so
            // both agree on what counts as a valid file.
            var expectedHash = platformInfo.Checksum.StartsWith("sha256:") 
                ? platformInfo.Checksum.Substring(7) 
                : platformInfo.Checksum;
                
            var isValid = string.Equals(fileChecksum, expectedHash, StringComparison.OrdinalIgnoreCase);
            _logger.LogInformation("Checksum match: {Match}", isValid);
            
            return isValid;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error checking if update is downloaded");
            return false;
        }
    }

    /// <summary>
    /// Loads info.json for the version. A non-success response, a null parse result or any
    /// exception falls back to CreateBasicUpdateInfoFromBlob, so null comes back only when that
    /// fallback also fails.
    /// </summary>
    private async Task<UpdateInfo?> GetDetailedUpdateInfoAsync(string version)
    {
        try
        {
            var infoUrl = $"{_blobBaseUrl}/versions/{version}/info.json";
            _logger.LogInformation("Requesting detailed update info from: {Url}", infoUrl);
            
            var response = await _httpClient.GetAsync(infoUrl);
            _logger.LogInformation("Response status: {StatusCode} for version {Version}", response.StatusCode, version);
            
            if (!response.IsSuccessStatusCode)
            {
                _logger.LogWarning("Failed to get detailed update info for version: {Version}. Status: {StatusCode}", 
                    version, response.StatusCode);
                
                // Try to create a basic UpdateInfo from the blob data we have
                _logger.LogInformation("Attempting to create basic UpdateInfo from blob data...");
                return CreateBasicUpdateInfoFromBlob(version);
            }

            var json = await response.Content.ReadAsStringAsync();
            _logger.LogDebug("Received JSON: {Json}", json);
            
            var updateInfo = JsonSerializer.Deserialize<UpdateInfo>(json, _jsonOptions);
            
            if (updateInfo == null)
            {
                _logger.LogWarning("Failed to deserialize UpdateInfo for version: {Version}", version);
                return CreateBasicUpdateInfoFromBlob(version);
            }

            // Get release notes
            var notesUrl = $"{_blobBaseUrl}/versions/{version}/release-notes.md";
            // Release notes are optional: when the request fails, the ReleaseNotes value from
            // info.json stays. An exception from this request goes to the catch below, which drops
            // the parsed info and uses the basic one.
            var notesResponse = await _httpClient.GetAsync(notesUrl);
            if (notesResponse.IsSuccessStatusCode)
            {
                updateInfo.ReleaseNotes = await notesResponse.Content.ReadAsStringAsync();
            }
            else
            {
                _logger.LogDebug("Release notes not found for version: {Version}", version);
            }

            return updateInfo;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error getting detailed update info for version: {Version}", version);
            _logger.LogInformation("Creating fallback UpdateInfo for version: {Version}", version);
            
            // Try to create a basic UpdateInfo from the blob data we have
            return CreateBasicUpdateInfoFromBlob(version);
        }
    }

    /// <summary>
    /// Builds a minimal UpdateInfo with a single platform entry, waiting on each HTTP call through
    /// Result because the method is synchronous. The checksum and file size come from
    /// manifest.json; latest.json is tried only when the manifest request fails. They stay empty
    /// and 0 when neither source supplies them.
    /// </summary>
    private UpdateInfo? CreateBasicUpdateInfoFromBlob(string version)
    {
        try
        {
            var updateInfo = new UpdateInfo
            {
                Version = version,
                ReleaseDate = DateTime.UtcNow,
                Channel = "stable",
                Description = $"Update to version {version}",
                Features = new List<string> { "Bug fixes and improvements" },
                ReleaseNotes = $"Update to version {version}"
            };

            // Add a basic platform entry - we'll use the download info from the blob
            var platform = GetCurrentPlatform();
            
            // Get the real checksum from manifest.json
            var manifestUrl = $"{_blobBaseUrl}/versions/{version}/manifest.json";
            _logger.LogInformation("Trying to get checksum from: {Url}", manifestUrl);
            
            var manifestResponse = _httpClient.GetAsync(manifestUrl).Result;
            _logger.LogInformation("Manifest response status: {StatusCode}", manifestResponse.StatusCode);
            
            string realChecksum = "";
            long fileSize = 0;
            
            if (manifestResponse.IsSuccessStatusCode)
            {
                try
                {
                    var manifestJson = manifestResponse.Content.ReadAsStringAsync().Result;
                    _logger.LogInformation("Manifest JSON: {Json}", manifestJson);
                    
                    // Property lookups are exact-case: supportedPlatforms, then the platform key,
                    // then checksum and fileSize.
                    var manifestDoc = JsonSerializer.Deserialize<JsonElement>(manifestJson, (JsonSerializerOptions?)null);
                    
                    if (manifestDoc.TryGetProperty("supportedPlatforms", out var platforms))
                    {
                        _logger.LogInformation("Found supportedPlatforms property");
                        if (platforms.TryGetProperty(platform, out var platformElement))
                        {
                            _logger.LogInformation("Found platform data for: {Platform}", platform);
                            
                            if (platformElement.TryGetProperty("checksum", out var checksumElement))
                            {
                                realChecksum = checksumElement.GetString() ?? "";
                                _logger.LogInformation("Found checksum: {Checksum}", realChecksum);
                            }
                            else
                            {
                                _logger.LogWarning("No checksum property found in platform data");
                            }
                            
                            if (platformElement.TryGetProperty("fileSize", out var fileSizeElement))
                            {
                                // GetInt64 throws when the value is not an integer; the catch
                                // below handles it, and any checksum already read is kept.
                                fileSize = fileSizeElement.GetInt64();
                                _logger.LogInformation("Found fileSize: {FileSize}", fileSize);
                            }
                        }
                        else
                        {
                            _logger.LogWarning("Platform {Platform} not found in platforms", platform);
                        }
                    }
                    else
                    {
                        _logger.LogWarning("No platforms property found in manifest");
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Failed to parse manifest.json for version: {Version}", version);
                }
            }
            else
            {
                // Only a failed manifest request leads to latest.json; a manifest that loads but
                // has no checksum leaves the checksum empty.
                _logger.LogWarning("Manifest.json not found for version: {Version}", version);
                
                // Try to get checksum from latest.json as fallback
                _logger.LogInformation("Trying to get checksum from latest.json as fallback...");
                var latestUrl = $"{_blobBaseUrl}/versions/latest.json";
                var latestResponse = _httpClient.GetAsync(latestUrl).Result;
                
                if (latestResponse.IsSuccessStatusCode)
                {
                    try
                    {
                        var latestJson = latestResponse.Content.ReadAsStringAsync().Result;
                        _logger.LogInformation("Latest JSON: {Json}", latestJson);
                        
                        var latestDoc = JsonSerializer.Deserialize<JsonElement>(latestJson, (JsonSerializerOptions?)null);
                        
                        // latest.json names the table "platforms", unlike the "supportedPlatforms"
                        // of the manifest.
                        if (latestDoc.TryGetProperty("platforms", out var platforms) && 
                            platforms.TryGetProperty(platform, out var platformElement))
                        {
                            if (platformElement.TryGetProperty("checksum", out var checksumElement))
                            {
                                realChecksum = checksumElement.GetString() ?? "";
                                _logger.LogInformation("Found checksum from latest.json: {Checksum}", realChecksum);
                            }
                            
                            if (platformElement.TryGetProperty("fileSize", out var fileSizeElement))
                            {
                                fileSize = fileSizeElement.GetInt64();
                                _logger.LogInformation("Found fileSize from latest.json: {FileSize}", fileSize);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogWarning(ex, "Failed to parse latest.json for checksum fallback");
                    }
                }
            }
            
            var platformInfo = new PlatformInfo
            {
                Version = version,
                DownloadUrl = $"{_blobBaseUrl}/versions/{version}/VelreRia-{version}-{platform}.zip",
                FileSize = fileSize,
                Checksum = realChecksum,
                IsMandatory = false,
                MinimumVersion = "1.0.0.0",
                IsPartialUpdate = false,
                UpdateType = "full"
            };
            
            updateInfo.SupportedPlatforms[platform] = platformInfo;
            
            _logger.LogInformation("Created basic UpdateInfo for version: {Version} with checksum: {Checksum}", version, realChecksum);
            return updateInfo;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to create basic UpdateInfo for version: {Version}", version);
            return null;
        }
    }

    private string GetCurrentPlatform()
    {
        // Depends on the bitness of the process, not of the OS: a 32-bit process on 64-bit Windows
        // gets "win-x86". The key selects the entries in every feed and is part of the stored file
        // name.
        return Environment.Is64BitProcess ? "win-x64" : "win-x86";
    }

    /// <summary>
    /// Ends a check that could not read the feed: status Error, and the result also goes to
    /// UpdateCheckCompleted.
    /// </summary>
    private UpdateCheckResult CheckFailed(string currentVersion, string errorMessage)
    {
        var result = new UpdateCheckResult
        {
            HasUpdate = false,
            CurrentVersion = currentVersion,
            ErrorMessage = errorMessage,
            CheckTime = DateTime.UtcNow
        };
        // Status is set before the event fires, so handlers that read CurrentStatus already see
        // Error.
        SetStatus(UpdateStatus.Error, errorMessage);
        UpdateCheckCompleted?.Invoke(this, result);
        return result;
    }

    /// <summary>
    /// Sets Percentage to 0 for Idle and to 100 for each other status, including Checking,
    /// Downloading and Error; real download percentages come only from the download loop. The field
    /// is assigned before the event, so handlers see the new status.
    /// </summary>
    private void SetStatus(UpdateStatus status, string message)
    {
        _currentStatus = status;
        var progress = new UpdateProgress
        {
            Status = message,
            Percentage = status == UpdateStatus.Idle ? 0 : 100
        };
        ProgressChanged?.Invoke(this, progress);
    }

    private bool IsNewerVersion(string newVersion, string currentVersion)
    {
        try
        {
            var newVer = Version.Parse(newVersion);
            var currentVer = Version.Parse(currentVersion);
            return newVer > currentVer;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Hashes the whole file; Convert.ToHexString yields uppercase, so it is lowered to 64
    /// lowercase hex characters for the 32-byte digest. Errors opening or reading the file reach
    /// the caller.
    /// </summary>
    private async Task<string> CalculateFileChecksumAsync(string filePath)
    {
        using var sha256 = SHA256.Create();
        using var stream = File.OpenRead(filePath);
        var hash = await sha256.ComputeHashAsync(stream);
        return Convert.ToHexString(hash).ToLower();
    }

    /// <summary>
    /// Estimates the remaining time from the average rate so far. Example: 10,000,000 of 50,000,000
    /// bytes after 4 seconds gives 2,500,000 B/s, and the remaining 40,000,000 bytes take 16
    /// seconds.
    /// </summary>
    private TimeSpan CalculateEstimatedTime(long downloaded, long total, DateTime startTime)
    {
        // Nothing has been received or the size is unknown, so no rate can be computed.
        if (downloaded == 0 || total == 0) return TimeSpan.Zero;
        
        var elapsed = DateTime.UtcNow - startTime;
        var remaining = total - downloaded;
        // Elapsed time under one second counts as one second, and the rate is clamped to at least
        // 1 B/s, so neither division can be by zero.
        var bytesPerSecond = downloaded / Math.Max(elapsed.TotalSeconds, 1);
        
        return TimeSpan.FromSeconds(remaining / Math.Max(bytesPerSecond, 1));
    }
    
    /// <summary>
    /// Gets the path to the updater executable - only looks in subfolder
    /// </summary>
    private string GetUpdaterPath()
    {
        // An empty return value tells InstallUpdateAsync that the updater is missing; no other
        // folder is searched.
        var updaterDirectory = Path.Combine(_appDirectory, "LanrimexKioskUpdater");
        var updaterPath = Path.Combine(updaterDirectory, "LanrimexKioskUpdater.exe");
        
        if (File.Exists(updaterPath))
        {
            _logger.LogInformation("Found updater at: {Path}", updaterPath);
            return updaterPath;
        }
        
        _logger.LogError("Updater not found at expected location: {Path}", updaterPath);
        return string.Empty;
    }
}
