using System;
using System.Diagnostics;
using System.Threading;
using VelreRia.Activation;
using VelreRia.Contracts.Services;
using VelreRia.Core.Contracts.Services;
using VelreRia.Core.Services;
using VelreRia.Notifications;
using VelreRia.Services;
using VelreRia.ViewModels;
using VelreRia.Views;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.UI.Xaml;
using Serilog;
using Serilog.Events;
using System.IO;
using WinUIEx;

namespace VelreRia;

// To learn more about WinUI 3, see https://docs.microsoft.com/windows/apps/winui/winui3/.
public partial class App : Application
{
    // The .NET Generic Host provides dependency injection, configuration, logging, and other services.
    // https://docs.microsoft.com/dotnet/core/extensions/generic-host
    // https://docs.microsoft.com/dotnet/core/extensions/dependency-injection
    // https://docs.microsoft.com/dotnet/core/extensions/configuration
    // https://docs.microsoft.com/dotnet/core/extensions/logging
    public IHost Host
    {
        get;
    }

    public static T GetService<T>()
        where T : class
    {
        // The service is looked up by runtime type and cast. A missing registration gives null and
        // fails the pattern, which then raises the error below.
        if ((App.Current as App)!.Host.Services.GetService(typeof(T)) is not T service)
        {
            throw new ArgumentException($"{typeof(T)} needs to be registered in ConfigureServices within App.xaml.cs.");
        }

        return service;
    }

    /// <summary>
    /// The main window is created when App's static members are first used, before the constructor
    /// body and the host exist.
    /// </summary>
    public static WindowEx MainWindow { get; } = new MainWindow();

    public static UIElement? AppTitlebar { get; set; }

    // Single instance protection
    private static Mutex? _singleInstanceMutex = null;
    private static bool _isFirstInstance = false;

    private void InitializeSingleInstance()
    {
        try
        {
            // Use a unique mutex name for the VelreRia
            string mutexName = "VelreRia_SingleInstance_Mutex";

            // initiallyOwned is true, so the first process takes ownership at once and holds the
            // named mutex until it exits or the crash handler releases it. The out flag is false
            // when another process already created a mutex with this name.
            _singleInstanceMutex = new Mutex(true, mutexName, out _isFirstInstance);

            if (!_isFirstInstance)
            {
                Log.Information("Another instance detected, exiting current instance");
                // A mutex that is not owned is disposed without being released, because
                // ReleaseMutex would throw for a thread that does not own it.
                _singleInstanceMutex?.Dispose();
                _singleInstanceMutex = null;
                // The caller reads _isFirstInstance to decide whether to exit, so the flag is the
                // only result this method hands back.
                return; // Don't exit here, let the caller handle it
            }

            Log.Information("First instance - single instance protection initialized");
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error initializing single instance protection");
            // If the mutex cannot be created, the app runs anyway. A failure here is treated as
            // the first instance rather than blocking startup.
            _isFirstInstance = true;
        }
    }

    private void InitializeLogging()
    {
        try
        {
            // Keep the log directory in the user's local application data
            string logDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelreRia", "Logs");

            // Ensure logs directory exists
            if (!Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }

            // Define the log file path - LOCAL ONLY for main app (no network logging)
            string logPath = Path.Combine(logDir, "app-.log");

            // Initialize Serilog with LOCAL-ONLY file sink (no network logging)
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.File(
                    logPath,
                    // Use Debug level for local logging for maximum diagnostic coverage
                    restrictedToMinimumLevel: LogEventLevel.Debug,
                    // Record full diagnostics in local files as well
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                    rollingInterval: Serilog.RollingInterval.Day,
                    // Increase size to retain more diagnostics
                    fileSizeLimitBytes: 1073741824, // 1GB
                    retainedFileCountLimit: 31,
                    shared: true,
                    flushToDiskInterval: TimeSpan.FromSeconds(1) // Force flush every second
                )
                // CRITICAL ERROR FILE for easy debugging
                .WriteTo.File(
                    Path.Combine(logDir, "CRITICAL-ERRORS.log"),
                    restrictedToMinimumLevel: LogEventLevel.Error,
                    outputTemplate: "🚨 {Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                    rollingInterval: Serilog.RollingInterval.Day,
                    fileSizeLimitBytes: 1073741824,
                    retainedFileCountLimit: 31,
                    shared: true,
                    flushToDiskInterval: TimeSpan.FromSeconds(1)
                )
                .WriteTo.Console(
                    restrictedToMinimumLevel: LogEventLevel.Debug,
                    outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}"
                )
                .CreateLogger();

            Log.Information("Logging initialized successfully at: {LogPath}", logPath);
        }
        catch (Exception ex)
        {
            // If logging fails, try to initialize with a fallback location
            var fallbackLogDir = Path.Combine(System.AppContext.BaseDirectory, "logs");
            if (!Directory.Exists(fallbackLogDir))
            {
                Directory.CreateDirectory(fallbackLogDir);
            }

            var fallbackLogPath = Path.Combine(fallbackLogDir, "app-fallback.log");
            // WriteAllText replaces the previous fallback note each time.
            File.WriteAllText(fallbackLogPath, $"Failed to initialize logging: {ex}\nAttempting to initialize fallback logging at: {DateTime.Now}");

            // The new logger replaces the global one here. That is why the error below can still
            // be recorded.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.File(
                    fallbackLogPath,
                    restrictedToMinimumLevel: LogEventLevel.Debug,
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                    rollingInterval: RollingInterval.Day,
                    fileSizeLimitBytes: 1073741824, // 1GB
                    retainedFileCountLimit: 31,
                    shared: true
                )
                .WriteTo.Console(
                    restrictedToMinimumLevel: LogEventLevel.Debug,
                    outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}"
                )
                .CreateLogger();

            Log.Error(ex, "Failed to initialize primary logging, using fallback location");
        }
    }

    public App()
    {
        try
        {
            // Initialize logging first before anything else
            InitializeLogging();
            Log.Information("Application constructor started");

            Log.Information("Initializing component...");
            InitializeComponent();
            Log.Information("Component initialized successfully");

            Log.Information("Starting application configuration...");
            Log.Information("Base directory: {BaseDirectory}", System.AppContext.BaseDirectory);

            Host = Microsoft.Extensions.Hosting.Host.
            CreateDefaultBuilder().
            UseContentRoot(System.AppContext.BaseDirectory).
            ConfigureServices((context, services) =>
            {
                Log.Information("Configuring services...");
                // Default Activation Handler
                services.AddTransient<ActivationHandler<LaunchActivatedEventArgs>, DefaultActivationHandler>();
                Log.Debug("Added DefaultActivationHandler");

                // Other Activation Handlers
                services.AddTransient<IActivationHandler, AppNotificationActivationHandler>();
                Log.Debug("Added AppNotificationActivationHandler");

                // Services
                services.AddSingleton<IAppNotificationService, AppNotificationService>();
                services.AddSingleton<ILocalSettingsService, LocalSettingsService>();
                services.AddSingleton<IThemeSelectorService, ThemeSelectorService>();
                services.AddTransient<IWebViewService, WebViewService>();
                services.AddTransient<INavigationViewService, NavigationViewService>();
                services.AddSingleton<IKioskService, KioskService>();
                Log.Debug("Added core services");

                services.AddSingleton<IActivationService, ActivationService>();
                services.AddSingleton<IPageService, PageService>();
                services.AddSingleton<INavigationService, NavigationService>();
                Log.Debug("Added navigation services");

                // Core Services
                services.AddSingleton<ISampleDataService, SampleDataService>();
                services.AddSingleton<IFileService, FileService>();
                Log.Debug("Added data services");

                // Views and ViewModels
                services.AddTransient<SettingsViewModel>();
                services.AddTransient<SettingsPage>();
                services.AddTransient<DataGridViewModel>();
                services.AddTransient<DataGridPage>();
                services.AddTransient<AppsViewModel>();
                services.AddTransient<AppsPage>();
                services.AddTransient<PlaylistViewModel>();
                services.AddTransient<PlaylistPage>();
                services.AddTransient<ContentGridDetailViewModel>();
                services.AddTransient<ContentGridDetailPage>();
                services.AddTransient<ContentGridViewModel>();
                services.AddTransient<ContentGridPage>();
                services.AddTransient<ListDetailsViewModel>();
                services.AddTransient<ListDetailsPage>();
                services.AddTransient<BlankViewModel>();
                services.AddTransient<MediaPage>();
                services.AddTransient<MediaViewModel>();
                services.AddTransient<WebViewViewModel>();
                services.AddTransient<WebViewPage>();
                services.AddTransient<MainViewModel>();
                services.AddTransient<MainPage>();
                services.AddTransient<ShellPage>();
                services.AddTransient<ShellViewModel>();
                services.AddTransient<KioskMediaViewModel>();
                services.AddTransient<KioskMediaPage>();
                services.AddTransient<KioskWebViewModel>();
                services.AddTransient<KioskWebPage>();
                services.AddTransient<KioskDesktopViewModel>();
                services.AddTransient<KioskDesktopPage>();
                services.AddTransient<KioskDashboardViewModel>();
                services.AddTransient<KioskDashboardPage>();
                services.AddTransient<ContentViewModel>();
                
                // RSS Service
                services.AddSingleton<Services.IRSSService, Services.RSSService>();
                
                // App Tile Service
                services.AddSingleton<Services.IAppTileService, Services.AppTileService>();
                
                // File Picker Service
                services.AddTransient<IFilePickerService, FilePickerService>();
                
                // IoT Hub Service
                services.AddSingleton<IIoTService, IoTService>();
                
                // Service Bus Service
                services.AddSingleton<IServiceBusService, ServiceBusService>();
                
                // Hybrid Command Service
                services.AddSingleton<IHybridCommandService, HybridCommandService>();
                
                // Night Mode Service
                services.AddSingleton<INightModeService, NightModeService>();
                
                // Update Service
                services.AddSingleton<IUpdateService, UpdateService>();
                
                // First Time Setup Service
                services.AddSingleton<IFirstTimeSetupService, FirstTimeSetupService>();
                
                // Cursor Control Service
                services.AddSingleton<ICursorService, CursorService>();

                // WatchKiosk Service
                services.AddSingleton<IWatchKioskService, WatchKioskService>();

                // Display Service
                services.AddSingleton<IDisplayService, DisplayService>();

                // Secondary Window Service
                services.AddSingleton<ISecondaryWindowService, SecondaryWindowService>();

                Log.Information("All services configured successfully");
            }).
            Build();

            Log.Information("Host built successfully");

            // Prevent multiple instances
            InitializeSingleInstance();
            if (!_isFirstInstance)
            {
                Log.Information("Another instance is already running. Exiting.");
                // Environment.Exit ends the process here, so the return only satisfies the
                // compiler. Exit code 0 marks a second copy as a normal exit, unlike the crash
                // path, which exits with 1.
                Environment.Exit(0);
                return;
            }
            
            Log.Information("Service configuration completed");

            // Initialize notification service
            Log.Information("Initializing notification service...");
            // This runs only in the first instance, because a duplicate has already exited above.
            App.GetService<IAppNotificationService>().Initialize();
            Log.Information("Notification service initialized");

            // Add global exception handler
            this.UnhandledException += App_UnhandledException;
            Log.Information("Unhandled exception handler registered");

            Log.Information("Application constructor completed successfully");
        }
        catch (Exception ex)
        {
            try
            {
                Log.Fatal(ex, "Fatal error during application startup");
            }
            catch
            {
                // If logging fails, write to a simple file
                System.IO.File.WriteAllText(
                    System.IO.Path.Combine(System.AppContext.BaseDirectory, "startup-error.log"),
                    $"Fatal error during startup at {DateTime.Now}: {ex}");
            }
            // After logging, the original startup exception is rethrown unchanged, so a failed
            // startup does not continue.
            throw;
        }
    }

    private void App_UnhandledException(object sender, Microsoft.UI.Xaml.UnhandledExceptionEventArgs e)
    {
        try
        {
            Log.Error(e.Exception, "=== CRITICAL: UNHANDLED EXCEPTION OCCURRED ===");
            
            Log.Error(e.Exception, "Exception Type: {ExceptionType}", e.Exception.GetType().FullName);
            Log.Error(e.Exception, "Exception Message: {Message}", e.Exception.Message);
            Log.Error(e.Exception, "Exception Source: {Source}", e.Exception.Source ?? "Unknown");
            Log.Error(e.Exception, "Exception Target Site: {TargetSite}", e.Exception.TargetSite?.ToString() ?? "Unknown");
            Log.Error(e.Exception, "Exception HResult: {HResult}", e.Exception.HResult);

            // Log inner exceptions
            var innerEx = e.Exception.InnerException;
            var level = 1;
            // The loop walks the chain of inner exceptions. Level 1 is the direct inner exception,
            // and each step counts one level deeper.
            while (innerEx != null)
            {
                Log.Error(innerEx, "=== INNER EXCEPTION LEVEL {Level} ===", level);
                Log.Error(innerEx, "Inner Exception Type: {ExceptionType}", innerEx.GetType().FullName);
                Log.Error(innerEx, "Inner Exception Message: {Message}", innerEx.Message);
                Log.Error(innerEx, "Inner Exception Source: {Source}", innerEx.Source ?? "Unknown");
                Log.Error(innerEx, "Inner Exception Target Site: {TargetSite}", innerEx.TargetSite?.ToString() ?? "Unknown");
                Log.Error(innerEx, "Inner Exception HResult: {HResult}", innerEx.HResult);
                innerEx = innerEx.InnerException;
                level++;
            }

            Log.Error(e.Exception, "=== FULL STACK TRACE ===");
            Log.Error(e.Exception, "Stack Trace: {StackTrace}", e.Exception.StackTrace ?? "No stack trace available");
            
            // Log additional context
            Log.Error("=== ADDITIONAL CONTEXT ===");
            Log.Error("Application Directory: {AppDir}", System.AppContext.BaseDirectory);
            Log.Error("Current Working Directory: {WorkingDir}", Directory.GetCurrentDirectory());
            Log.Error("Process ID: {PID}", Environment.ProcessId);
            Log.Error("OS Version: {OSVersion}", Environment.OSVersion);
            Log.Error("CLR Version: {CLRVersion}", Environment.Version);
            // GetTotalMemory(false) returns managed heap bytes without forcing a collection.
            // Integer division rounds down, so 5,500,000 bytes shows as 5 MB.
            Log.Error("Memory Usage: {MemoryMB} MB", GC.GetTotalMemory(false) / 1024 / 1024);
            Log.Error("=== END CRITICAL EXCEPTION LOG ===");
        }
        catch (Exception logEx)
        {
            // If logging fails, write directly to a separate error file with full details.
            try
            {
                var errorLogPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "CRITICAL-CRASH.log");
                var errorMessage = $"=== CRITICAL CRASH LOG ===\n" +
                                 $"Timestamp: {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}\n" +
                                 $"Application Directory: {System.AppContext.BaseDirectory}\n" +
                                 $"Process ID: {Environment.ProcessId}\n" +
                                 $"OS Version: {Environment.OSVersion}\n" +
                                 $"CLR Version: {Environment.Version}\n" +
                                 $"\n" +
                                 $"ORIGINAL EXCEPTION:\n" +
                                 $"Type: {e.Exception.GetType().FullName}\n" +
                                 $"Message: {e.Exception.Message}\n" +
                                 $"Source: {e.Exception.Source ?? "Unknown"}\n" +
                                 $"Target Site: {e.Exception.TargetSite?.ToString() ?? "Unknown"}\n" +
                                 $"HResult: {e.Exception.HResult}\n" +
                                 $"\n" +
                                 $"Stack Trace:\n{e.Exception.StackTrace ?? "No stack trace available"}\n" +
                                 $"\n" +
                                 $"LOGGING FAILURE:\n" +
                                 $"Type: {logEx.GetType().FullName}\n" +
                                 $"Message: {logEx.Message}\n" +
                                 $"Source: {logEx.Source ?? "Unknown"}\n" +
                                 $"\n=== END CRITICAL CRASH LOG ===";
                
                System.IO.File.WriteAllText(errorLogPath, errorMessage);
            }
            catch
            {
                // Last resort - write error about failing to write the error!
                var backupPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "CRASH-FAILED.log");
                System.IO.File.WriteAllText(backupPath, $"Failed to log crash at {DateTime.Now}: {e.Exception}");
            }
        }

        // Mark the exception as handled, then restart the application
        e.Handled = true;
        
        // The crash handler never returns: it starts a new process and then calls
        // Environment.Exit.
        HandleCrashAndRestart("CRITICAL XAML CRASH: " + e.Exception.Message);
    }
    
    private void HandleCrashAndRestart(string reason)
    {
        try
        {
            Log.Error("=== APPLICATION CRASH HANDLER ===");
            Log.Error("Crash Reason: {Reason}", reason);
            Log.Error("Crash Time: {Time}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            Log.Error("Process ID: {PID}", Environment.ProcessId);
            Log.Error("Memory Usage: {MemoryMB} MB", GC.GetTotalMemory(false) / 1024 / 1024);
            Log.Error("=== END CRASH HANDLER ===");
        }
        catch (Exception logEx)
        {
            // Fallback logging in case main logging fails
            try
            {
                var criticalLogPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "CRASH-HANDLER.log");
                var criticalMessage = $"=== CRASH HANDLER LOG ===\n" +
                                    $"Timestamp: {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}\n" +
                                    $"Crash Reason: {reason}\n" +
                                    $"Process ID: {Environment.ProcessId}\n" +
                                    $"Memory Usage: {GC.GetTotalMemory(false) / 1024 / 1024} MB\n" +
                                    $"\n" +
                                    $"Logging Failure:\n" +
                                    $"Type: {logEx.GetType().FullName}\n" +
                                    $"Message: {logEx.Message}\n" +
                                    $"Source: {logEx.Source ?? "Unknown"}\n" +
                                    $"\n=== END CRASH HANDLER LOG ===";
                
                System.IO.File.WriteAllText(criticalLogPath, criticalMessage);
            }
            catch
            {
                // Last resort - minimal error log
                var minimalPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "CRASH-HANDLER-FAILED.log");
                System.IO.File.WriteAllText(minimalPath, $"Failed to log crash handler at {DateTime.Now}: {reason}");
            }
        }
        
        // Clean up single instance mutex before restart
        try
        {
            if (_singleInstanceMutex != null)
            {
                // ReleaseMutex has to run on the thread that acquired the mutex in the
                // constructor. Otherwise it throws, and the catch below logs the error instead.
                // Releasing before the restart lets the new process become the first instance. A
                // mutex that is still owned would be freed anyway when this process ends.
                _singleInstanceMutex.ReleaseMutex();
                _singleInstanceMutex.Dispose();
                _singleInstanceMutex = null;
            }
        }
        catch (Exception ex)
        {
            // Ignore mutex cleanup errors but log them
            try
            {
                Log.Error(ex, "Error cleaning up single instance mutex during crash");
            }
            catch 
            {
                // Ignore logging errors during crash
            }
        }
        
        // Restart the application
        var processPath = Process.GetCurrentProcess().MainModule!.FileName!;
        Process.Start(new ProcessStartInfo
        {
            FileName = processPath,
            UseShellExecute = true
        });
        
        // Exit code 1 marks the old process as a crash exit, unlike the 0 used for a duplicate
        // instance.
        Environment.Exit(1);
    }

    /// <summary>
    /// async void means exceptions after the first await are not awaited by any caller. A rethrow
    /// here reaches the synchronization context, where it may raise UnhandledException and lead to
    /// a restart.
    /// </summary>
    protected async override void OnLaunched(LaunchActivatedEventArgs args)
    {
        try
        {
            Log.Information("Application launching...");
            base.OnLaunched(args);
            Log.Information("Base OnLaunched completed");

            Log.Information("Activating application...");
            // Activation runs before any of the setup below. The windows are shown and navigated
            // before first-time setup and the remote channels start.
            await App.GetService<IActivationService>().ActivateAsync(args);
            Log.Information("Application activation completed");

            // Check for first-time setup
            try
            {
                Log.Information("Checking for first-time setup...");
                var firstTimeSetupService = App.GetService<IFirstTimeSetupService>();
                if (await firstTimeSetupService.IsFirstTimeSetupAsync())
                {
                    Log.Information("First-time setup detected. Performing setup...");
                    await firstTimeSetupService.PerformFirstTimeSetupAsync();
                    Log.Information("First-time setup completed");
                }
                else
                {
                    Log.Information("First-time setup already completed");
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "=== FIRST TIME SETUP CRASHED ===");
                Log.Error(ex, "First-time setup failed, but continuing with app launch");
                Log.Error(ex, "Error: " + ex.Message);
                Log.Error(ex, "Stack trace: " + ex.StackTrace);
            }

            // Initialize Service Bus
            var kioskService = GetService<IKioskService>();
            // Command channels need pairing, so an unpaired device skips them entirely.
            if (await kioskService.IsPairedAsync())
            {
                Log.Information("Device is paired. Initializing Hybrid Command Service...");

                // Initialize Hybrid Command Service (IoT Hub + Service Bus)
                var hybridCommandService = GetService<IHybridCommandService>();
                // A false result is only logged. Night mode and the watchdog still start without
                // remote commands.
                var hybridInitSuccess = await hybridCommandService.InitializeAsync();
                if (hybridInitSuccess)
                {
                    Log.Information("Hybrid Command Service initialized successfully");
                    Log.Information("Service Bus: Connected, IoT Hub: Disabled (use 'connect_iot_hub' to enable)");
                }
                else
                {
                    Log.Warning("Failed to initialize Hybrid Command Service");
                }
            }
            else
            {
                Log.Information("Device is not paired. Hybrid Command Service will not be initialized.");
            }

            // Initialize Night Mode Service
            Log.Information("Initializing Night Mode Service...");
            var nightModeService = GetService<INightModeService>();
            var nightModeInitSuccess = await nightModeService.InitializeAsync();
            if (nightModeInitSuccess)
            {
                // Night mode starts only after a successful InitializeAsync.
                await nightModeService.StartAsync();
                Log.Information("Night Mode Service started successfully");
            }
            else
            {
                Log.Warning("Failed to initialize Night Mode Service");
            }

            // Launch WatchKiosk on app startup if settings allow
            try
            {
                Log.Information("Checking if WatchKiosk should be launched...");

                // Check if we're in kiosk mode (not manager mode)
                var isManagerMode = await kioskService.IsManagerModeAsync();
                if (!isManagerMode)
                {
                    Log.Information("App is in kiosk mode, checking WatchKiosk settings...");

                    // Check settings only - GPIO not opened yet at this early stage
                    var settings = await kioskService.GetKioskSettingsAsync();
                    // A missing WatchKiosk section counts as disabled.
                    var watchKioskEnabled = settings.WatchKiosk?.Enabled ?? false;

                    if (watchKioskEnabled)
                    {
                        Log.Information("WatchKiosk is enabled in settings, attempting to launch...");
                        var watchKioskService = GetService<IWatchKioskService>();
                        var launchSuccess = await watchKioskService.TryLaunchWatchKioskAsync();
                        if (launchSuccess)
                        {
                            Log.Information("WatchKiosk launched successfully in kiosk mode");
                        }
                        else
                        {
                            Log.Information("WatchKiosk not launched (not found or failed to start)");
                        }
                    }
                    else
                    {
                        Log.Information("WatchKiosk is disabled in settings, skipping launch");
                    }
                }
                else
                {
                    Log.Information("App is in manager mode, skipping WatchKiosk launch");
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to launch WatchKiosk, continuing with app startup");
            }
        }
        catch (Exception ex)
        {
            try
            {
                Log.Error(ex, "Error during application launch");
            }
            catch
            {
                // If logging fails, write to a simple file
                System.IO.File.WriteAllText(
                    System.IO.Path.Combine(System.AppContext.BaseDirectory, "launch-error.log"),
                    $"Launch error at {DateTime.Now}: {ex}");
            }
            // The exception is rethrown after logging, so a launch failure is not swallowed.
            throw;
        }
    }

}
