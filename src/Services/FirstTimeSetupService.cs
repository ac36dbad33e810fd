/*
 * Decides whether the app's first-run setup is still due, and performs it. The state is kept as a
 * single boolean under FirstTimeSetupKey in the local settings service. PerformFirstTimeSetupAsync
 * copies the tree under the install folder's Assets/DefaultContent into a VelreRia folder under
 * local application data. It then saves a default KioskSettings object and ManagerMode, and sets
 * the flag to true only after both steps succeed. GetDefaultContentFolderAsync returns null on
 * each of its paths, so the copy runs through the System.IO file-system routine.
 * ResetFirstTimeSetupAsync writes false so that the next check reports a first run again.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using VelreRia.Contracts.Services;
using VelreRia.Models;
using Microsoft.Extensions.Logging;

namespace VelreRia.Services;

/// <summary>
/// Service for handling first time application setup operations.
/// </summary>
public class FirstTimeSetupService : IFirstTimeSetupService
{
    private readonly ILogger<FirstTimeSetupService> _logger;
    /// <summary>
    /// Every settings read and write in this class goes through this service: the completion flag,
    /// KioskSettings and ManagerMode.
    /// </summary>
    private readonly ILocalSettingsService _localSettingsService;
    /// <summary>
    /// Settings key of the completion flag. PerformFirstTimeSetupAsync writes true,
    /// ResetFirstTimeSetupAsync writes false, and IsFirstTimeSetupAsync reads the value and inverts
    /// it.
    /// </summary>
    private const string FirstTimeSetupKey = "FirstTimeSetupCompleted";

    /// <summary>
    /// Initializes a new instance of the FirstTimeSetupService class.
    /// </summary>
    /// <param name="logger">The logger instance.</param>
    /// <param name="localSettingsService">The local settings service.</param>
    public FirstTimeSetupService(
        ILogger<FirstTimeSetupService> logger,
        ILocalSettingsService localSettingsService)
    {
        // Both dependencies are stored as given, with no null checks.
        _logger = logger;
        _localSettingsService = localSettingsService;
    }

    /// <summary>
    /// Checks if this is the first time the application is being run.
    /// </summary>
    /// <returns>True if this is the first time setup.</returns>
    public async Task<bool> IsFirstTimeSetupAsync()
    {
        try
        {
            _logger.LogInformation("=== FIRST TIME SETUP CHECK START ===");
            _logger.LogInformation("Checking for setting: {SettingKey}", FirstTimeSetupKey);
            
            // The value is whatever the settings service yields for this key as a bool, and that
            // service decides how a key that was never saved is treated. Only a stored true makes
            // this method report that setup is done.
            var isSetupCompleted = await _localSettingsService.ReadSettingAsync<bool>(FirstTimeSetupKey);
            _logger.LogInformation("FirstTimeSetupCompleted value: {Value}", isSetupCompleted);
            
            // Example: a stored true gives isFirstTime false, and the stored false written by
            // ResetFirstTimeSetupAsync gives true.
            var isFirstTime = !isSetupCompleted;
            _logger.LogInformation("IsFirstTime result: {IsFirstTime}", isFirstTime);
            
            if (!isFirstTime)
            {
                // These warnings are only logged and do not change the returned value.
                _logger.LogWarning("First time setup already completed - this means content copy will NOT run!");
                _logger.LogWarning("To force first time setup to run again, you need to reset the FirstTimeSetupCompleted setting");
            }
            
            _logger.LogInformation("=== FIRST TIME SETUP CHECK END ===");
            return isFirstTime;
        }
        catch (Exception ex)
        {
            // Because a read error returns true here, a caller acting on the result reruns the
            // full setup. That rerun overwrites copied media files and the saved KioskSettings and
            // ManagerMode with the defaults.
            _logger.LogError(ex, "Error checking first time setup status");
            _logger.LogInformation("Assuming first time due to error");
            return true; // Assume first time if we can't read the setting
        }
    }

    /// <summary>
    /// Performs the first time application setup.
    /// </summary>
    /// <returns>A task representing the async operation.</returns>
    public async Task PerformFirstTimeSetupAsync()
    {
        try
        {
            _logger.LogInformation("=== FIRST TIME SETUP START ===");
            
            // Step 1: Copy default media content
            _logger.LogInformation("Step 1: Starting default media content copy...");
            // The content copy runs first. If it throws, the settings step and the flag write are
            // skipped and the exception reaches the caller.
            await CopyDefaultMediaContentAsync();
            _logger.LogInformation("Step 1: Default media content copy completed");
            
            // Step 2: Setup default settings
            _logger.LogInformation("Step 2: Starting default settings setup...");
            // Default settings are written only after the copy has returned normally, including
            // the case where no DefaultContent folder was found.
            await SetupDefaultSettingsAsync();
            _logger.LogInformation("Step 2: Default settings setup completed");
            
            // Step 3: Mark first time setup as completed
            _logger.LogInformation("Step 3: Marking setup as completed...");
            // The flag is written last, so a failure in either earlier step leaves it unset and
            // the next check still reports a first run. A missing DefaultContent folder does not
            // throw, so in that case the flag is still saved and the copy is not tried again until
            // a reset.
            await _localSettingsService.SaveSettingAsync(FirstTimeSetupKey, true);
            _logger.LogInformation("Step 3: Setup marked as completed. Key: {Key}", FirstTimeSetupKey);
            
            _logger.LogInformation("=== FIRST TIME SETUP COMPLETED SUCCESSFULLY ===");
        }
        catch (Exception ex)
        {
            // The failure is logged here and rethrown with a bare throw, which keeps the original
            // stack trace for the caller. The inner methods have already logged their own errors,
            // so one failure produces several entries.
            _logger.LogError(ex, "=== FIRST TIME SETUP FAILED ===");
            _logger.LogError(ex, "Error during first time setup: {Message}", ex.Message);
            _logger.LogError(ex, "Stack trace: {StackTrace}", ex.StackTrace);
            throw;
        }
    }

    /// <summary>
    /// Resets the first time setup flag, allowing first time setup to run again.
    /// </summary>
    /// <returns>A task representing the async operation.</returns>
    public async Task ResetFirstTimeSetupAsync()
    {
        try
        {
            _logger.LogInformation("=== RESETTING FIRST TIME SETUP ===");
            // False is written rather than the key being removed, so IsFirstTimeSetupAsync reads a
            // stored false and returns true. Files already copied and saved defaults stay in place
            // until setup runs again and overwrites them.
            await _localSettingsService.SaveSettingAsync(FirstTimeSetupKey, false);
            _logger.LogInformation("First time setup flag has been reset to false");
            _logger.LogInformation("Next time the app starts, first time setup will run again");
            _logger.LogInformation("=== FIRST TIME SETUP RESET COMPLETED ===");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error resetting first time setup");
            // A failed reset is rethrown, so the caller knows the flag may still read true.
            throw;
        }
    }

    #region Private Methods

    /// <summary>
    /// Copies default media content to the user's media folder.
    /// </summary>
    /// <returns>A task representing the async operation.</returns>
    private async Task CopyDefaultMediaContentAsync()
    {
        try
        {
            _logger.LogInformation("=== COPY DEFAULT MEDIA CONTENT START ===");
            _logger.LogInformation("Getting default content folder from app assets...");
            
            // Get the default content folder from app assets
            var defaultContentFolder = await GetDefaultContentFolderAsync();
            // GetDefaultContentFolderAsync returns null both when DefaultContent exists and when
            // it does not, and also when it fails. This branch is therefore taken on each call,
            // and the method returns once the file-system copy finishes.
            if (defaultContentFolder == null)
            {
                _logger.LogInformation("Using file system copy approach for unpackaged app");
                
                // For unpackaged apps, use file system copy approach
                await CopyDefaultMediaContentUsingFileSystemAsync();
                return;
            }

            _logger.LogInformation("Default content folder found: {Path}", defaultContentFolder.Path);
            _logger.LogInformation("Getting target media folder...");
            
            // Get the target media folder
            var targetMediaFolder = await GetTargetMediaFolderAsync();
            if (targetMediaFolder == null)
            {
                _logger.LogWarning("Target media folder not found, skipping content copy");
                return;
            }

            _logger.LogInformation("Target media folder: {Path}", targetMediaFolder.Path);
            _logger.LogInformation("Starting folder contents copy...");

            // Copy all content from default content folder to target folder
            await CopyFolderContentsAsync(defaultContentFolder, targetMediaFolder);
            
            _logger.LogInformation("=== COPY DEFAULT MEDIA CONTENT COMPLETED SUCCESSFULLY ===");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "=== COPY DEFAULT MEDIA CONTENT FAILED ===");
            _logger.LogError(ex, "Error copying default media content: {Message}", ex.Message);
            _logger.LogError(ex, "Stack trace: {StackTrace}", ex.StackTrace);
            // The error is rethrown so PerformFirstTimeSetupAsync aborts before saving settings or
            // the flag.
            throw;
        }
    }

    /// <summary>
    /// Gets the default content folder from app assets.
    /// </summary>
    /// <returns>The default content folder or null if not found.</returns>
    private async Task<Windows.Storage.StorageFolder?> GetDefaultContentFolderAsync()
    {
        try
        {
            _logger.LogInformation("Getting app installation folder...");
            
            // Handle both packaged and unpackaged scenarios
            var isPackaged = VelreRia.Helpers.RuntimeHelper.IsMSIX;
            string appInstallFolder;
            // When IsMSIX is true, the package's install location is used. If reading it throws,
            // the method falls back to the executable's base directory and clears isPackaged,
            // which only changes what is logged.
            if (isPackaged)
            {
                try
                {
                    appInstallFolder = Windows.ApplicationModel.Package.Current.InstalledLocation.Path;
                    _logger.LogInformation("Using MSIX package location");
                }
                catch (Exception ex)
                {
                    _logger.LogWarning("Error accessing package location: {Message}", ex.Message);
                    isPackaged = false;
                    appInstallFolder = AppContext.BaseDirectory;
                    _logger.LogInformation("Fallback to unpackaged app location");
                }
            }
            else
            {
                isPackaged = false;
                appInstallFolder = AppContext.BaseDirectory;
                _logger.LogInformation("Using unpackaged app location");
            }
            
            _logger.LogInformation("App folder path: {AppPath}", appInstallFolder);
            _logger.LogInformation("Is packaged app: {IsPackaged}", isPackaged);
            
            // With an install folder of C:\App, this step and the next give
            // C:\App\Assets\DefaultContent.
            var assetsFolderPath = Path.Combine(appInstallFolder, "Assets");
            var defaultContentFolderPath = Path.Combine(assetsFolderPath, "DefaultContent");

            // The existence check affects only the log message; both outcomes return null.
            if (!Directory.Exists(defaultContentFolderPath))
            {
                _logger.LogWarning("DefaultContent folder not found at: {FolderPath}", defaultContentFolderPath);
                return null;
            }

            _logger.LogInformation("DefaultContent folder found at: {FolderPath}", defaultContentFolderPath);
            _logger.LogInformation("Using local folder approach for unpackaged app");
            
            // For unpackaged apps, return null to use file system copy
            return null;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "=== ERROR GETTING DEFAULT CONTENT FOLDER ===");
            _logger.LogError(ex, "Error getting default content folder: {Message}", ex.Message);
            _logger.LogError(ex, "Stack trace: {StackTrace}", ex.StackTrace);
            // Errors are swallowed and turned into null, so the caller still proceeds to the
            // file-system copy, which resolves the install folder again on its own.
            return null;
        }
    }

    /// <summary>
    /// Gets the target media folder for content copy.
    /// </summary>
    /// <returns>The target media folder or null if not found.</returns>
    private async Task<Windows.Storage.StorageFolder?> GetTargetMediaFolderAsync()
    {
        try
        {
            _logger.LogInformation("Getting local app data folder...");
            
            // For unpackaged apps, use local folder approach
            var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var lanrimexAppFolderPath = Path.Combine(localAppDataPath, "VelreRia");
            var mediaFolderPath = Path.Combine(lanrimexAppFolderPath, "Media");
            
            _logger.LogInformation("Local app data path: {Path}", localAppDataPath);
            _logger.LogInformation("VelreRia folder path: {Path}", lanrimexAppFolderPath);
            _logger.LogInformation("Media folder path: {Path}", mediaFolderPath);
            
            // Ensure directories exist
            if (!Directory.Exists(lanrimexAppFolderPath))
            {
                // Directory.CreateDirectory also creates missing parents and does nothing if the
                // folder already exists, so the Exists checks here and in the copy methods only
                // decide what is logged.
                Directory.CreateDirectory(lanrimexAppFolderPath);
                _logger.LogInformation("Created VelreRia directory");
            }
            
            if (!Directory.Exists(mediaFolderPath))
            {
                Directory.CreateDirectory(mediaFolderPath);
                _logger.LogInformation("Created Media directory");
            }
            
            _logger.LogInformation("Using file system approach for unpackaged app");
            
            // For unpackaged apps, return null to use file system copy
            return null;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "=== ERROR GETTING TARGET MEDIA FOLDER ===");
            _logger.LogError(ex, "Error getting target media folder: {Message}", ex.Message);
            _logger.LogError(ex, "Stack trace: {StackTrace}", ex.StackTrace);
            return null;
        }
    }

    /// <summary>
    /// Copies the contents of one folder to another.
    /// </summary>
    /// <param name="sourceFolder">The source folder.</param>
    /// <param name="targetFolder">The target folder.</param>
    /// <returns>A task representing the async operation.</returns>
    private async Task CopyFolderContentsAsync(Windows.Storage.StorageFolder sourceFolder, Windows.Storage.StorageFolder targetFolder)
    {
        try
        {
            var items = await sourceFolder.GetItemsAsync();
            
            foreach (var item in items)
            {
                if (item is Windows.Storage.StorageFile file)
                {
                    var targetFile = await targetFolder.CreateFileAsync(file.Name, Windows.Storage.CreationCollisionOption.ReplaceExisting);
                    await file.CopyAndReplaceAsync(targetFile);
                    _logger.LogInformation("Copied file: {FileName}", file.Name);
                }
                else if (item is Windows.Storage.StorageFolder folder)
                {
                    var targetSubFolder = await targetFolder.CreateFolderAsync(folder.Name, Windows.Storage.CreationCollisionOption.OpenIfExists);
                    await CopyFolderContentsAsync(folder, targetSubFolder);
                    _logger.LogInformation("Copied folder: {FolderName}", folder.Name);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error copying folder contents");
            throw;
        }
    }

    /// <summary>
    /// Copies default media content using file system copy approach for unpackaged apps.
    /// </summary>
    /// <returns>A task representing the async operation.</returns>
    private async Task CopyDefaultMediaContentUsingFileSystemAsync()
    {
        try
        {
            _logger.LogInformation("=== FILE SYSTEM COPY APPROACH START ===");
            
            // Resolves the install folder by the same rule as GetDefaultContentFolderAsync, but
            // independently of it, since that method hands back no path.
            var isPackaged = VelreRia.Helpers.RuntimeHelper.IsMSIX;
            string appInstallFolder;
            if (isPackaged)
            {
                try
                {
                    appInstallFolder = Windows.ApplicationModel.Package.Current.InstalledLocation.Path;
                }
                catch (Exception ex)
                {
                    _logger.LogWarning("Error accessing package location: {Message}", ex.Message);
                    isPackaged = false;
                    appInstallFolder = AppContext.BaseDirectory;
                    _logger.LogInformation("Fallback to unpackaged app location");
                }
            }
            else
            {
                appInstallFolder = AppContext.BaseDirectory;
            }
                
            _logger.LogInformation("Is packaged app: {IsPackaged}", isPackaged);
            _logger.LogInformation("App folder path: {Path}", appInstallFolder);
            
            // Get source path
            var sourcePath = Path.Combine(appInstallFolder, "Assets", "DefaultContent");
            
            // A missing source is not an error. The method returns normally,
            // PerformFirstTimeSetupAsync goes on, and the completion flag is saved with nothing
            // copied.
            if (!Directory.Exists(sourcePath))
            {
                _logger.LogWarning("Source DefaultContent folder not found at: {Path}", sourcePath);
                return; // No content to copy
            }
            
            _logger.LogInformation("Source DefaultContent folder: {Path}", sourcePath);
            
            // Log what files are actually in the source directory
            if (Directory.Exists(sourcePath))
            {
                // These recursive listings serve only logging; the copy below walks the tree
                // itself. The zero-files warning also fires when DefaultContent holds only empty
                // subfolders.
                var sourceFiles = Directory.GetFiles(sourcePath, "*", SearchOption.AllDirectories);
                var sourceDirs = Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories);
                
                _logger.LogInformation("Source directory contains {FileCount} files and {DirCount} directories:", 
                    sourceFiles.Length, sourceDirs.Length);
                
                if (sourceFiles.Length == 0)
                {
                    _logger.LogWarning("WARNING: No files found in DefaultContent folder!");
                    _logger.LogWarning("This means the Assets/DefaultContent folder is not being copied to the build output");
                    _logger.LogWarning("Check the project file (.csproj) to ensure DefaultContent is included");
                }
                
                foreach (var file in sourceFiles)
                {
                    _logger.LogInformation("  File: {File}", file);
                }
                foreach (var dir in sourceDirs)
                {
                    _logger.LogInformation("  Directory: {Dir}", dir);
                }
            }
            else
            {
                _logger.LogError("ERROR: DefaultContent folder does not exist at: {Path}", sourcePath);
                _logger.LogError("This means the Assets/DefaultContent folder is not being copied to the build output");
                _logger.LogError("Check the project file (.csproj) to ensure DefaultContent is included");
            }
            
            // The target root is the VelreRia folder under the per-user local application data
            // folder, for example ...\AppData\Local\VelreRia on Windows.
            var localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var targetLanrimexPath = Path.Combine(localAppDataPath, "VelreRia");
            _logger.LogInformation("Using Environment.GetFolderPath approach: {Path}", targetLanrimexPath);
            
            // Get target paths
            var targetPath = Path.Combine(targetLanrimexPath, "Media");
            
            // The copy below targets this VelreRia root, not the Media folder, so the
            // DefaultContent layout is reproduced under VelreRia.
            // Assets\DefaultContent\Media\intro.mp4 lands at VelreRia\Media\intro.mp4, while a
            // file directly in DefaultContent lands directly in VelreRia.
            _logger.LogInformation("Target VelreRia folder: {Path}", targetLanrimexPath);
            _logger.LogInformation("Target Media folder: {Path}", targetPath);
            
            // Create directories if they don't exist
            if (!Directory.Exists(targetLanrimexPath))
            {
                Directory.CreateDirectory(targetLanrimexPath);
                _logger.LogInformation("Created VelreRia directory");
            }
            
            // Media is created even when DefaultContent has no Media subfolder, so it exists after
            // setup either way.
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
                _logger.LogInformation("Created Media directory");
            }
            
            // Copy all files and folders recursively
            await CopyDirectoryUsingFileSystemAsync(sourcePath, targetLanrimexPath);
            
            // Log what was actually copied
            if (Directory.Exists(targetLanrimexPath))
            {
                // This counts everything now under VelreRia, including files that were there
                // before this run, so the totals can exceed what was copied.
                var copiedFiles = Directory.GetFiles(targetLanrimexPath, "*", SearchOption.AllDirectories);
                var copiedDirs = Directory.GetDirectories(targetLanrimexPath, "*", SearchOption.AllDirectories);
                
                _logger.LogInformation("Target directory now contains {FileCount} files and {DirCount} directories:", 
                    copiedFiles.Length, copiedDirs.Length);
                
                foreach (var file in copiedFiles)
                {
                    _logger.LogInformation("  File: {File}", file);
                }
                foreach (var dir in copiedDirs)
                {
                    _logger.LogInformation("  Directory: {Dir}", dir);
                }
            }
            
            _logger.LogInformation("=== FILE SYSTEM COPY APPROACH COMPLETED SUCCESSFULLY ===");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "=== FILE SYSTEM COPY APPROACH FAILED ===");
            _logger.LogError(ex, "Error in file system copy: {Message}", ex.Message);
            _logger.LogError(ex, "Stack trace: {StackTrace}", ex.StackTrace);
            // Rethrowing here makes a failed copy abort setup, unlike a missing source folder,
            // which returns quietly.
            throw;
        }
    }

    /// <summary>
    /// Recursively copies a directory and its contents using file system operations.
    /// </summary>
    /// <param name="sourcePath">The source directory path.</param>
    /// <param name="targetPath">The target directory path.</param>
    /// <returns>A task representing the async operation.</returns>
    private async Task CopyDirectoryUsingFileSystemAsync(string sourcePath, string targetPath)
    {
        // The only await in this method is its own recursion, so the whole copy runs synchronously
        // on the calling thread before the returned task completes.
        try
        {
            _logger.LogInformation("Copying directory from {Source} to {Target}", sourcePath, targetPath);
            
            // Ensure target directory exists
            if (!Directory.Exists(targetPath))
            {
                // Each recursion level creates its own target folder, which is how empty source
                // subfolders still appear in the target.
                Directory.CreateDirectory(targetPath);
                _logger.LogInformation("Created target directory: {Path}", targetPath);
            }

            // Copy all files
            var files = Directory.GetFiles(sourcePath);
            // Both listings hold only immediate children and are taken before any copying; deeper
            // levels are handled by the recursion below.
            var directories = Directory.GetDirectories(sourcePath);
            
            foreach (var sourceFile in files)
            {
                var fileName = Path.GetFileName(sourceFile);
                var targetFile = Path.Combine(targetPath, fileName);
                // Files already in the target that have no counterpart in the source are left
                // untouched. If File.Copy throws, for example on a read-only existing target file,
                // the remaining files are not copied.
                File.Copy(sourceFile, targetFile, true); // Overwrite if exists
                _logger.LogInformation("Copied file: {FileName}", fileName);
            }

            // Copy all subdirectories recursively
            foreach (var sourceDir in directories)
            {
                // Path.GetFileName on a directory path returns its last segment, so
                // ...\DefaultContent\Media gives Media and the subfolder keeps its name under the
                // target.
                var dirName = Path.GetFileName(sourceDir);
                var targetSubDir = Path.Combine(targetPath, dirName);
                // Recursion depth follows the depth of the source tree, and each subfolder is
                // copied only after every file at the current level.
                await CopyDirectoryUsingFileSystemAsync(sourceDir, targetSubDir);
                _logger.LogInformation("Copied directory: {DirName}", dirName);
            }
        }
        catch (Exception ex)
        {
            // Each recursion level logs and rethrows, so a file that fails three folders deep
            // yields one error entry per level on the way out, plus more from the callers.
            _logger.LogError(ex, "Error copying directory from {Source} to {Target}", sourcePath, targetPath);
            throw;
        }
    }

    /// <summary>
    /// Sets up default settings including background images.
    /// </summary>
    /// <returns>A task representing the async operation.</returns>
    private async Task SetupDefaultSettingsAsync()
    {
        try
        {
            _logger.LogInformation("Setting up default settings...");
            
            // Get the app installation folder and set default background paths
            var isPackaged = VelreRia.Helpers.RuntimeHelper.IsMSIX;
            string appInstallFolder;
            // This is the third copy of the install-folder rule, so the image paths below point
            // under the same folder the content was copied from.
            if (isPackaged)
            {
                try
                {
                    appInstallFolder = Windows.ApplicationModel.Package.Current.InstalledLocation.Path;
                    _logger.LogInformation("Using MSIX package location for settings");
                }
                catch (Exception ex)
                {
                    _logger.LogWarning("Error accessing package location for settings: {Message}", ex.Message);
                    isPackaged = false;
                    appInstallFolder = AppContext.BaseDirectory;
                    _logger.LogInformation("Fallback to unpackaged app location for settings");
                }
            }
            else
            {
                appInstallFolder = AppContext.BaseDirectory;
                _logger.LogInformation("Using unpackaged app location for settings");
            }
            
            _logger.LogInformation("Is packaged app: {IsPackaged}", isPackaged);
            _logger.LogInformation("App folder path: {AppPath}", appInstallFolder);
            
            // Set default background paths to app install folder
            var defaultBackgroundPath = Path.Combine(appInstallFolder, "Assets", "background.png");
            // Both image paths are absolute and built from the install folder at setup time, and
            // neither file's existence is checked. Example: a base of C:\App\ gives
            // C:\App\Assets\background.png and C:\App\Assets\TileBackground.png.
            var defaultTileBackgroundPath = Path.Combine(appInstallFolder, "Assets", "TileBackground.png");
            
            _logger.LogInformation("Default background path: {Path}", defaultBackgroundPath);
            // The defaults below enable update checks on startup every 24 hours with automatic
            // install off. LastCheckTime starts at DateTime.MinValue and LastCheckedVersion at an
            // empty string, and the time format is 24-hour.
            _logger.LogInformation("Default tile background path: {Path}", defaultTileBackgroundPath);
            
            // Set default kiosk settings with background paths
            var defaultSettings = new KioskSettings
            {
                AutoUpdate = new AutoUpdateSettings
                {
                    Enabled = true,
                    CheckOnStartup = true,
                    AutoInstallEnabled = false,
                    CheckIntervalHours = 24,
                    UpdateServerUrl = "https://update-storage.example/updates",
                    LastCheckTime = DateTime.MinValue,
                    LastCheckedVersion = string.Empty
                },
                Desktop = new DesktopSettings
                {
                    BackgroundImage = defaultBackgroundPath,
                    TileBackgroundImage = defaultTileBackgroundPath,
                    TimeFormat = TimeFormat.Hour24
                }
            };

            // Save default settings
            await _localSettingsService.SaveSettingAsync("KioskSettings", defaultSettings);
            
            // Set default ManagerMode to true
            await _localSettingsService.SaveSettingAsync("ManagerMode", true);
            
            // Reaching this line means both saves went through. KioskSettings is stored whole and
            // replaces any earlier value, so rerunning setup after a reset discards changed
            // auto-update and desktop settings and sets ManagerMode back to true.
            _logger.LogInformation("Default settings setup completed. Background: {Background}, TileBackground: {TileBackground}, ManagerMode: true", defaultBackgroundPath, defaultTileBackgroundPath);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "=== ERROR SETTING UP DEFAULT SETTINGS ===");
            _logger.LogError(ex, "Error setting up default settings: {Message}", ex.Message);
            _logger.LogError(ex, "Stack trace: {StackTrace}", ex.StackTrace);
            // Rethrowing means PerformFirstTimeSetupAsync never writes the completion flag when
            // the defaults could not be saved.
            throw;
        }
    }

    #endregion
}
