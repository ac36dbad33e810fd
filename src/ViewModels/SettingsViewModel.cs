/*
 * Backs the settings page. It loads a KioskSettings snapshot into observable properties and writes
 * the whole snapshot back whenever a tracked value changes, copying the start-on-boot choice into
 * the per-user Run registry key. It also runs device pairing through a device-code flow (user
 * code, QR image, countdown, token polling, then merging ids from three sources), content sync,
 * IoT and night-mode tests, and the update check, download and install cycle. The _isSaving flag
 * keeps setters from starting saves during a load or a running save. The constructor must run
 * before InitializeAsync, which must finish before change tracking is attached.
 */
using System.ComponentModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using VelreRia.Contracts.Services;
using VelreRia.Helpers;
using VelreRia.Models;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media.Imaging;
using Windows.Storage.Streams;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using Microsoft.Win32;
using System.Diagnostics;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Dispatching;

namespace VelreRia.ViewModels;

public partial class SettingsViewModel : ObservableRecipient
{
    private readonly IThemeSelectorService _themeSelectorService;
    private readonly IKioskService _kioskService;
    private readonly IUpdateService _updateService;
    /// <summary>
    /// Taken from the thread that runs the constructor, and null if that thread has no dispatcher
    /// queue. UpdateUI, OnUpdateProgressChanged and GenerateQrCodeAsync post UI work through it,
    /// because update-service events and the QR rendering arrive on other threads.
    /// </summary>
    private readonly DispatcherQueue _uiDispatcher;
    private readonly IFilePickerService _filePickerService;
    /// <summary>
    /// Serves two purposes. It makes SaveKioskSettingsAsync return at once while another save is
    /// running, and InitializeAsync holds it true so that property setters fired by loading do not
    /// write the settings straight back. A save requested while the flag is set is dropped, not
    /// queued.
    /// </summary>
    private bool _isSaving;
    /// <summary>
    /// Replaced on each PairDeviceAsync call. It is cancelled either by the next pairing attempt or
    /// by the expiration timer once the countdown is past zero, which ends the token poll that
    /// received its token.
    /// </summary>
    private CancellationTokenSource? _pairingCancellationTokenSource;
    /// <summary>
    /// Holds the one-second countdown timer for the current pairing code. It is null whenever no
    /// countdown is running, so StopExpirationTimer can be called at any time.
    /// </summary>
    private DispatcherTimer? _expirationTimer;

    /// <summary>
    /// Starts from the theme service's current value and is changed through SwitchThemeCommand,
    /// which also persists it.
    /// </summary>
    [ObservableProperty]
    private ElementTheme _elementTheme;

    [ObservableProperty]
    private string _versionDescription;

    [ObservableProperty]
    private string _instanceId = string.Empty;

    /// <summary>
    /// Besides driving the progress UI, the countdown's tick handler reads this flag to decide
    /// whether an expired code should cancel the running poll.
    /// </summary>
    [ObservableProperty]
    private bool _isPairingInProgress;

    [ObservableProperty]
    private string _pairingProgressText = string.Empty;

    [ObservableProperty]
    private string _userCode = string.Empty;

    [ObservableProperty]
    private string _verificationUri = string.Empty;

    /// <summary>
    /// Changing this raises notifications for FullVerificationUri and HasVerificationUrl through
    /// OnFullVerificationUrlChanged, because both are computed from it and have no backing field of
    /// their own.
    /// </summary>
    [ObservableProperty]
    private string _fullVerificationUrl = string.Empty;

    [ObservableProperty]
    private bool _showAdvancedOptions;

    /// <summary>
    /// Gets the full Uri object for the verification URL, or null if not available.
    /// </summary>
    public Uri? FullVerificationUri
    {
        // Gives null both for an empty string and for a string that is not an absolute URI. For
        // example, "device/pair" fails TryCreate with UriKind.Absolute, so a binding receives null
        // rather than an exception.
        get
        {
            if (string.IsNullOrEmpty(FullVerificationUrl))
                return null;

            if (Uri.TryCreate(FullVerificationUrl, UriKind.Absolute, out Uri? uri))
                return uri;

            return null;
        }
    }

    /// <summary>
    /// Gets whether a verification URL is available.
    /// </summary>
    public bool HasVerificationUrl => !string.IsNullOrEmpty(FullVerificationUrl);
    /// <summary>
    /// Seconds left on the pairing code. PairDeviceAsync sets it from the server's ExpiresIn, and
    /// the timer tick lowers it by one each second.
    /// </summary>
    [ObservableProperty]
    private int _codeExpirationSeconds;

    [ObservableProperty]
    private string _codeExpirationText = string.Empty;

    [ObservableProperty]
    private BitmapImage? _qrCodeImage;

    [ObservableProperty]
    private string _pairingStatusText = "Not Paired";

    [ObservableProperty]
    private string _pairingDetailsText = string.Empty;

    /// <summary>
    /// The status brushes are replaced with new SolidColorBrush instances rather than modified, so
    /// each change goes through the setter and notifies bindings.
    /// </summary>
    [ObservableProperty]
    private Brush _pairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Gray);

    /// <summary>
    /// CanPairDevice, CanUnpairDevice and ShowPairingInputs are set together by the pairing,
    /// unpairing and status methods. They are the inverse of one another after a status refresh.
    /// </summary>
    [ObservableProperty]
    private bool _canPairDevice = true;

    [ObservableProperty]
    private bool _canUnpairDevice;

    [ObservableProperty]
    private bool _showPairingInputs = true;

    [ObservableProperty]
    private ContentSyncSettings _contentSyncSettings;

    [ObservableProperty]
    private bool _isSyncingContent;

    [ObservableProperty]
    private string _syncProgressText = string.Empty;

    [ObservableProperty]
    private string _syncErrorText = string.Empty;

    /// <summary>
    /// Used as the CanExecute predicate of SyncContentCommand. SyncContentAsync clears it while a
    /// sync runs and sets it again in its finally block.
    /// </summary>
    [ObservableProperty]
    private bool _canSyncContent = true;

    [ObservableProperty]
    private bool _enableUpdateDebugMode = false;

    [ObservableProperty]
    private bool _showUpdateDebugInfo = false;

    [ObservableProperty]
    private string _updateDebugInfo = string.Empty;

    /// <summary>
    /// IsTimeDisabled, IsTimeHour12 and IsTimeHour24 act as a radio group mirroring
    /// DesktopSettings.TimeFormat. Setting one to true clears the other two through the change
    /// handlers below.
    /// </summary>
    [ObservableProperty]
    private bool _isTimeDisabled = true; // Default to not showing time

    [ObservableProperty]
    private bool _isTimeHour12;

    [ObservableProperty]
    private bool _isTimeHour24;

    [ObservableProperty]
    private IoTSettings _ioTSettings;

    [ObservableProperty]
    private NightModeSettings _nightModeSettings;

    [ObservableProperty]
    private WatchKioskSettings _watchKioskSettings = new WatchKioskSettings();

    [ObservableProperty]
    private KioskWindowMode _selectedWindowMode = KioskWindowMode.Overlapped;
    
    [ObservableProperty]
    private AutoUpdateSettings _autoUpdateSettings;
    
    [ObservableProperty]
    private bool _isCheckingForUpdates;
    
    [ObservableProperty]
    private bool _isUpdateAvailable;
    
    [ObservableProperty]
    private string _updateStatusText = "Ready to check for updates";
    
    [ObservableProperty]
    private string _currentAppVersion = string.Empty;
    
    [ObservableProperty]
    private string _availableUpdateVersion = string.Empty;
    
    [ObservableProperty]
    private string _updateProgressText = string.Empty;

    [ObservableProperty]
    private int _updateProgressPercentage;

    [ObservableProperty]
    private bool _isUpdating;

    [ObservableProperty]
    private bool _isUpdateDownloaded = false;

    /// <summary>
    /// While true, the three time-format change handlers do nothing, so InitializeAsync can set the
    /// radio flags from the stored format without writing that format back. InitializeAsync assigns
    /// the backing field directly, so toggling the guard raises no notification.
    /// </summary>
    [ObservableProperty]
    private bool _isInitializingTimeFormat = false;
    
    /// <summary>
    /// Together with IsCheckingForUpdates it feeds IsUpdateInProgress. Both change handlers raise
    /// that computed property's notification.
    /// </summary>
    [ObservableProperty]
    private bool _isDownloadingUpdate = false;
    
    /// <summary>
    /// Gets a combined property that indicates if any update operation is in progress
    /// </summary>
    public bool IsUpdateInProgress => IsCheckingForUpdates || IsDownloadingUpdate;

    /// <summary>
    /// Runs when the recipient is deactivated. It cancels any running download and detaches the two
    /// update-service handlers the constructor attached, so progress events no longer reach this
    /// instance. Exceptions are swallowed so that base.OnDeactivated still runs.
    /// </summary>
    protected override void OnDeactivated()
    {
        // Stop any ongoing update checks/downloads when navigating away
        try
        {
            // The service is injected through the constructor. The check only guards the calls
            // below from a null reference.
            if (_updateService != null)
            {
                _updateService.CancelDownload();
                // Unsubscribe from update service events to prevent UI updates
                _updateService.ProgressChanged -= OnUpdateProgressChanged;
                _updateService.UpdateCheckCompleted -= OnUpdateCheckCompleted;
            }
        }
        catch (Exception)
        {
            // Silently fail
        }
        
        // Call base method
        base.OnDeactivated();
    }

    // Debug property to help troubleshoot the issue
    public string DebugProgressState => $"Checking: {IsCheckingForUpdates}, Downloading: {IsDownloadingUpdate}, Progress: {UpdateProgressPercentage}%";

    /// <summary>
    /// Unlike most properties here, the IoT status pair is written by hand over the _iotStatusText
    /// and _iotStatusColor fields declared further down, and SetProperty raises the change
    /// notification.
    /// </summary>
    public string IoTStatusText
    {
        get => _iotStatusText;
        set => SetProperty(ref _iotStatusText, value);
    }

    public Brush IoTStatusColor
    {
        get => _iotStatusColor;
        set => SetProperty(ref _iotStatusColor, value);
    }

    /// <summary>
    /// All command properties are get-only and assigned once in the constructor, so bindings see
    /// one command instance for the life of the view model.
    /// </summary>
    public ICommand SwitchThemeCommand
    {
        get;
    }

    public ICommand PairDeviceCommand
    {
        get;
    }

    public ICommand UnpairDeviceCommand
    {
        get;
    }

    public ICommand ClearCorruptedDataCommand
    {
        get;
    }

    public ICommand DebugSettingsCommand
    {
        get;
    }

    public ICommand SyncContentCommand
    {
        get;
    }

    public ICommand SelectBackgroundImageCommand
    {
        get;
    }

    public ICommand SelectTileBackgroundImageCommand
    {
        get;
    }

    public ICommand TestIoTConnectionCommand
    {
        get;
    }

    public ICommand TestNightModeCommand
    {
        get;
    }

    public ICommand CheckForUpdatesCommand
    {
        get;
    }

    public ICommand InstallUpdateCommand
    {
        get;
    }

    [ObservableProperty]
    private KioskMode _kioskMode;

    [ObservableProperty]
    private MediaPlayerSettings _mediaPlayerSettings;
    [ObservableProperty]
    private WebBrowserSettings _webBrowserSettings;
    [ObservableProperty]
    private DesktopSettings _desktopSettings;
    [ObservableProperty]
    private bool _startOnBoot = false;
    /// <summary>
    /// Backing fields for IoTStatusText and IoTStatusColor. They start as a gray "Not Connected"
    /// state until TestIoTConnectionAsync runs.
    /// </summary>
    private string _iotStatusText = "Not Connected";
    private Brush _iotStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Gray);

    [ObservableProperty]
    private string _nightModeStatusText = "Inactive";
    /// <summary>
    /// Throttling state for OnUpdateProgressChanged. Starting at DateTime.MinValue makes the
    /// elapsed-time test pass for the very first progress event.
    /// </summary>
    private DateTime _lastProgressUpdate = DateTime.MinValue;
    /// <summary>
    /// Holds the last forwarded percentage. An event with a different value is forwarded regardless
    /// of how little time has passed.
    /// </summary>
    private int _lastProgressPercentage = -1;

    /// <summary>
    /// Assigns backing fields such as _elementTheme and _kioskMode directly instead of through the
    /// properties, so no generated change handler fires and no save starts before InitializeAsync
    /// has loaded the stored settings. NightModeSettings and AutoUpdateSettings stay null until
    /// InitializeAsync assigns them.
    /// </summary>
    public SettingsViewModel(IThemeSelectorService themeSelectorService, IKioskService kioskService, IFilePickerService filePickerService, IUpdateService updateService)
    {
        _themeSelectorService = themeSelectorService;
        _kioskService = kioskService;
        _filePickerService = filePickerService;
        _updateService = updateService;
        // GetForCurrentThread returns null on a thread without a dispatcher queue. The consumers
        // of _uiDispatcher each check for that and fall back.
        _uiDispatcher = DispatcherQueue.GetForCurrentThread();

        _elementTheme = _themeSelectorService.Theme;
        // Computed once, so a package or assembly version change is only seen by a new instance.
        _versionDescription = GetVersionDescription();
        
        // Initialize with default values
        _kioskMode = KioskMode.MediaPlayer;
        // Default sub-settings objects give bindings non-null targets before the stored values
        // arrive from InitializeAsync.
        _mediaPlayerSettings = new MediaPlayerSettings();
        _webBrowserSettings = new WebBrowserSettings();
        _desktopSettings = new DesktopSettings();
        _contentSyncSettings = new ContentSyncSettings();
        _ioTSettings = new IoTSettings();

        // The async lambda becomes an async void delegate inside RelayCommand<T>. ElementTheme is
        // set before the await so the page updates immediately, and the service is not called when
        // the requested theme equals the current one.
        SwitchThemeCommand = new RelayCommand<ElementTheme>(
            async (param) =>
            {
                if (ElementTheme != param)
                {
                    ElementTheme = param;
                    await _themeSelectorService.SetThemeAsync(param);
                }
            });

        PairDeviceCommand = new RelayCommand(
            async () => await PairDeviceAsync());

        UnpairDeviceCommand = new RelayCommand(
            async () => await UnpairDeviceAsync());

        ClearCorruptedDataCommand = new RelayCommand(
            async () => await ClearCorruptedDataAsync());

        DebugSettingsCommand = new RelayCommand(
            async () => await DebugSettingsAsync());

        // The second lambda is the CanExecute predicate. It reads CanSyncContent, which
        // SyncContentAsync toggles around a sync.
        SyncContentCommand = new RelayCommand(
            async () => await SyncContentAsync(),
            () => CanSyncContent);

        SelectBackgroundImageCommand = new RelayCommand(
            async () => await SelectBackgroundImageAsync());

        // AsyncRelayCommand wraps the method's Task. By the toolkit's default it does not allow a
        // second run while the first is still executing.
        SelectTileBackgroundImageCommand = new AsyncRelayCommand(SelectTileBackgroundImageAsync);
        
        TestIoTConnectionCommand = new AsyncRelayCommand(TestIoTConnectionAsync);
        
        TestNightModeCommand = new AsyncRelayCommand(TestNightModeAsync);
        
        // CheckForUpdatesCommand and InstallUpdateCommand take the CanCheckForUpdates and
        // CanInstallUpdate predicates. CheckForUpdatesAsync and OnUpdateCheckCompleted call
        // NotifyCanExecuteChanged on InstallUpdateCommand after updating the flags it reads.
        CheckForUpdatesCommand = new AsyncRelayCommand(CheckForUpdatesAsync, CanCheckForUpdates);
        
        InstallUpdateCommand = new AsyncRelayCommand(InstallUpdateAsync, CanInstallUpdate);

        // Subscribe to update service events
        _updateService.ProgressChanged += OnUpdateProgressChanged;
        // These two subscriptions are the ones OnDeactivated removes. OnUpdateProgressChanged
        // forwards throttled progress, and OnUpdateCheckCompleted handles check results raised by
        // the service itself.
        _updateService.UpdateCheckCompleted += OnUpdateCheckCompleted;

        // Initialize current version
        _currentAppVersion = GetCurrentVersion();
    }

    // Method to initialize the view model
    public async Task InitializeAsync()
    {
        // Set saving flag to prevent auto-save loops during initialization
        _isSaving = true;
        
        // The whole load runs with _isSaving set. Every property assignment below reaches
        // SaveKioskSettingsAsync or a handler that tests the flag, and both return without
        // writing.
        try
        {
            // A null result from the service is treated like a first run and replaced with a
            // default KioskSettings.
            var settings = await _kioskService.GetKioskSettingsAsync();
            
            // Ensure we have a valid settings object
            if (settings == null)
            {
                settings = new KioskSettings();
            }
            
            // Assigning through the generated properties raises change notifications for the page.
            // The matching partial handlers run as well but do not save, because _isSaving is
            // still true.
            KioskMode = settings.Mode;
            StartOnBoot = settings.StartOnBoot;
            // Each section missing from the stored object is replaced with a fresh default. The
            // properties are therefore non-null before SetupSettingsChangeNotifications attaches
            // handlers to them.
            MediaPlayerSettings = settings.MediaPlayer ?? new MediaPlayerSettings();
            WebBrowserSettings = settings.WebBrowser ?? new WebBrowserSettings();
            DesktopSettings = settings.Desktop ?? new DesktopSettings();
            ContentSyncSettings = settings.ContentSync ?? new ContentSyncSettings();
            IoTSettings = settings.IoT ?? new IoTSettings();
            NightModeSettings = settings.NightMode ?? new NightModeSettings();
            AutoUpdateSettings = settings.AutoUpdate ?? new AutoUpdateSettings();
            WatchKioskSettings = settings.WatchKiosk ?? new WatchKioskSettings();
            SelectedWindowMode = settings.WindowMode;
            
            // Setup Time settings UI state
            if (DesktopSettings != null)
            {
                // The guard stops the time-format handlers from writing DesktopSettings.TimeFormat
                // while the radio flags are rebuilt from it.
                _isInitializingTimeFormat = true;
                try
                {
                    // Reset all without triggering setter logic
                    IsTimeDisabled = false;
                    // All three flags are cleared before one is set, so the radio group never
                    // shows two choices at once.
                    IsTimeHour12 = false;
                    IsTimeHour24 = false;
                    
                    // Give time for the above settings to propagate
                    await Task.Delay(10);
                    
                    // Set the appropriate one based on settings
                    switch (DesktopSettings.TimeFormat)
                    {
                        // A TimeFormat value outside the three known cases falls through to
                        // default and shows as disabled, the same as Disabled.
                        case TimeFormat.Disabled:
                            IsTimeDisabled = true;
                            break;
                        case TimeFormat.Hour12:
                            IsTimeHour12 = true;
                            break;
                        case TimeFormat.Hour24:
                            IsTimeHour24 = true;
                            break;
                        default:
                            IsTimeDisabled = true;
                            break;
                    }
                }
                catch (Exception)
                {
                    // Fallback to safe values on error
                    IsTimeDisabled = true;
                    IsTimeHour12 = false;
                    IsTimeHour24 = false;
                }
                finally
                {
                    // Cleared in finally so that later user clicks on the radio flags update
                    // DesktopSettings.TimeFormat even if the block above threw.
                    _isInitializingTimeFormat = false;
                }
            }
            
            // Check registry state for StartOnBoot without triggering save
            await CheckStartupRegistryStatusAsync();
        }
        catch (Exception)
        {
            // Set default values on error
            KioskMode = KioskMode.MediaPlayer;
            // On any load failure every section is reset to defaults. _isSaving is still set here,
            // so these defaults are not written over the stored settings.
            MediaPlayerSettings = new MediaPlayerSettings();
            WebBrowserSettings = new WebBrowserSettings();
            DesktopSettings = new DesktopSettings();
            ContentSyncSettings = new ContentSyncSettings();
            IoTSettings = new IoTSettings();
            NightModeSettings = new NightModeSettings();
            AutoUpdateSettings = new AutoUpdateSettings();
            WatchKioskSettings = new WatchKioskSettings();
            SelectedWindowMode = KioskWindowMode.Overlapped;
            
            // The same guard is used in the error path so that showing "disabled" does not push
            // TimeFormat.Disabled into the fresh DesktopSettings.
            _isInitializingTimeFormat = true;
            try
            {
                IsTimeDisabled = true;
                IsTimeHour12 = false;
                IsTimeHour24 = false;
            }
            finally
            {
                _isInitializingTimeFormat = false;
            }
        }
        finally
        {
            // The flag must be cleared before SetupSettingsChangeNotifications runs, because that
            // method returns at once while it is set.
            _isSaving = false;
        }

        // Now that initialization is complete, setup change notifications
        SetupSettingsChangeNotifications();

        // Force UI refresh on all settings
        try 
        {
            // Trigger UI refresh for important controls
            if (DesktopSettings != null)
            {
                // Raising DesktopSettings again makes bindings re-read nested values such as the
                // time format after the load.
                OnPropertyChanged(nameof(DesktopSettings));
                System.Diagnostics.Debug.WriteLine($"Forced UI refresh for DesktopSettings");
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"Error refreshing UI: {ex.Message}");
        }

        // The pairing status is refreshed last. See UpdatePairingStatusAsync for how it reaches
        // the UI.
        await UpdatePairingStatusAsync();
    }
    
    // Method to set up change notifications after initialization
    private void SetupSettingsChangeNotifications()
    {
        // Add save triggers when settings change
        try
        {
            // Returns without subscribing while a save or load holds _isSaving. InitializeAsync
            // clears the flag first for that reason.
            if (_isSaving) return; // Don't setup notifications while saving
            
            // Add notifications after initialization is complete
            if (MediaPlayerSettings != null)
            {
                // Any property change on a sub-settings object writes the full KioskSettings
                // snapshot, not just the changed section. Handlers attach to the instances held
                // now, and each call of this method adds another handler to them.
                MediaPlayerSettings.PropertyChanged += (s, e) => 
                { 
                    try 
                    { 
                        // The returned Task is discarded. SaveKioskSettingsAsync catches its own
                        // exceptions, so this catch only sees an exception thrown before that
                        // method's first await.
                        if (!_isSaving) SaveKioskSettingsAsync(); 
                    } 
                    catch (Exception ex) 
                    { 
                        System.Diagnostics.Debug.WriteLine($"Error saving MediaPlayerSettings: {ex.Message}"); 
                    }
                };
            }
            
            if (WebBrowserSettings != null)
            {
                WebBrowserSettings.PropertyChanged += (s, e) => 
                { 
                    try 
                    { 
                        if (!_isSaving) SaveKioskSettingsAsync(); 
                    } 
                    catch (Exception ex) 
                    { 
                        System.Diagnostics.Debug.WriteLine($"Error saving WebBrowserSettings: {ex.Message}"); 
                    }
                };
            }
            
            if (DesktopSettings != null)
            {
                DesktopSettings.PropertyChanged += (s, e) => 
                { 
                    try 
                    { 
                        if (!_isSaving) SaveKioskSettingsAsync(); 
                    } 
                    catch (Exception ex) 
                    { 
                        System.Diagnostics.Debug.WriteLine($"Error saving DesktopSettings: {ex.Message}"); 
                    }
                };
            }
            
            if (IoTSettings != null)
            {
                IoTSettings.PropertyChanged += (s, e) => 
                { 
                    try 
                    { 
                        if (!_isSaving) SaveKioskSettingsAsync(); 
                    } 
                    catch (Exception ex) 
                    { 
                        System.Diagnostics.Debug.WriteLine($"Error saving IoTSettings: {ex.Message}"); 
                    }
                };
            }
            
            if (ContentSyncSettings != null)
            {
                ContentSyncSettings.PropertyChanged += (s, e) => 
                { 
                    try 
                    { 
                        if (!_isSaving) SaveKioskSettingsAsync(); 
                    } 
                    catch (Exception ex) 
                    { 
                        System.Diagnostics.Debug.WriteLine($"Error saving ContentSyncSettings: {ex.Message}"); 
                    }
                };
            }
            
            if (NightModeSettings != null)
            {
                NightModeSettings.PropertyChanged += (s, e) => 
                { 
                    try 
                    { 
                        if (!_isSaving) SaveKioskSettingsAsync(); 
                    } 
                    catch (Exception ex) 
                    { 
                        System.Diagnostics.Debug.WriteLine($"Error saving NightModeSettings: {ex.Message}"); 
                    }
                };
            }
            
            if (AutoUpdateSettings != null)
            {
                AutoUpdateSettings.PropertyChanged += (s, e) => 
                { 
                    try 
                    { 
                        if (!_isSaving) SaveKioskSettingsAsync(); 
                    } 
                    catch (Exception ex) 
                    { 
                        System.Diagnostics.Debug.WriteLine($"Error saving AutoUpdateSettings: {ex.Message}"); 
                    }
                };
            }
            
            if (WatchKioskSettings != null)
            {
                WatchKioskSettings.PropertyChanged += (s, e) => 
                { 
                    try 
                    { 
                        if (!_isSaving) SaveKioskSettingsAsync(); 
                    } 
                    catch (Exception ex) 
                    { 
                        System.Diagnostics.Debug.WriteLine($"Error saving WatchKioskSettings: {ex.Message}"); 
                    }
                };
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"Error setting up settings change notifications: {ex.Message}");
        }
    }

    // Method to update StartOnBoot registry entry without triggering property changed events
    private async Task UpdateStartupRegistryAsync(bool startOnBoot)
    {
        try
        {
            // The boolean picks between writing and deleting the Run value. Both helpers log their
            // own errors, and this catch keeps a failure from reaching the change handler that
            // started it.
            if (startOnBoot)
            {
                // Add to registry
                await AddToStartupRegistryAsync();
            }
            else
            {
                // Remove from registry
                await RemoveFromStartupRegistryAsync();
            }
        }
        catch (Exception ex)
        {
            // Log error but don't throw to prevent save operation from failing
            System.Diagnostics.Debug.WriteLine($"Error updating startup registry: {ex.Message}");
        }
    }

    // Method to add application to Windows startup registry
    private async Task AddToStartupRegistryAsync()
    {
        // The registry access runs on a thread-pool thread, so the UI thread is not blocked on it.
        await Task.Run(() =>
        {
            try
            {
                // Registry path for Windows startup programs
                const string registryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
                // The value name in HKCU\...\Run is this constant. Remove and check use the same
                // constant, so the three methods must agree on it.
                const string appName = "VelreRia";
                
                // Get the current executable path
                var exePath = Process.GetCurrentProcess().MainModule?.FileName;
                // MainModule can be null or lack a file name. In that case the entry assembly's
                // location is tried, and if both are empty nothing is written.
                if (string.IsNullOrEmpty(exePath))
                {
                    // Fallback to using assembly location
                    exePath = System.Reflection.Assembly.GetEntryAssembly()?.Location;
                }
                
                if (string.IsNullOrEmpty(exePath))
                {
                    System.Diagnostics.Debug.WriteLine("Could not determine executable path for startup registry");
                    return;
                }

                // Add startup parameter to ensure kiosk mode on startup
                var startupCommand = $"\"{exePath}\" --kiosk";

                // The key is opened writable under the current user. OpenSubKey returns null when
                // the key does not exist, and the key is not created here.
                using var key = Registry.CurrentUser.OpenSubKey(registryPath, true);
                if (key != null)
                {
                    key.SetValue(appName, startupCommand);
                    System.Diagnostics.Debug.WriteLine($"Added {appName} to startup registry: {startupCommand}");
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine($"Could not open registry key: {registryPath}");
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"Error adding to startup registry: {ex.Message}");
            }
        });
    }

    // Method to remove application from Windows startup registry
    private async Task RemoveFromStartupRegistryAsync()
    {
        await Task.Run(() =>
        {
            try
            {
                // Registry path for Windows startup programs
                const string registryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
                const string appName = "VelreRia";

                using var key = Registry.CurrentUser.OpenSubKey(registryPath, true);
                if (key != null)
                {
                    // Passing false makes DeleteValue succeed quietly when the value is already
                    // absent, so unticking twice does not raise an error.
                    key.DeleteValue(appName, false);
                    System.Diagnostics.Debug.WriteLine($"Removed {appName} from startup registry");
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine($"Could not open registry key: {registryPath}");
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"Error removing from startup registry: {ex.Message}");
            }
        });
    }

    // Method to check and sync startup registry state with StartOnBoot setting
    private async Task CheckStartupRegistryStatusAsync()
    {
        await Task.Run(() =>
        {
            try
            {
                // Registry path for Windows startup programs
                const string registryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
                const string appName = "VelreRia";

                // Opened read-only. Only whether the value exists is compared with StartOnBoot;
                // the stored command line is not checked.
                using var key = Registry.CurrentUser.OpenSubKey(registryPath, false);
                if (key != null)
                {
                    var value = key.GetValue(appName);
                    var isInRegistry = value != null;
                    
                    // Update the property to match registry state without triggering save
                    App.MainWindow.DispatcherQueue.TryEnqueue(() =>
                    {
                        if (isInRegistry != StartOnBoot)
                        {
                            StartOnBoot = isInRegistry;
                            System.Diagnostics.Debug.WriteLine($"Synced StartOnBoot setting with registry: {isInRegistry}");
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"Error checking startup registry status: {ex.Message}");
                // Don't throw, just log the error
            }
        });
    }

    /// <summary>
    /// Builds a new KioskSettings that refers to the same sub-settings objects held by this view
    /// model and hands it to the kiosk service. Errors are swallowed, so a failed save leaves the
    /// UI values unchanged and unreported.
    /// </summary>
    private async Task SaveKioskSettingsAsync()
    {
        // Prevent multiple save operations running simultaneously
        if (_isSaving) return;
        
        _isSaving = true;
        
        try
        {
            var settings = new KioskSettings
            {
                Mode = KioskMode,
                StartOnBoot = StartOnBoot,
                MediaPlayer = MediaPlayerSettings,
                WebBrowser = WebBrowserSettings,
                Desktop = DesktopSettings,
                ContentSync = ContentSyncSettings,
                IoT = IoTSettings,
                NightMode = NightModeSettings,
                AutoUpdate = AutoUpdateSettings,
                WatchKiosk = WatchKioskSettings,
                WindowMode = SelectedWindowMode
            };

            await _kioskService.SaveKioskSettingsAsync(settings);
        }
        catch (Exception)
        {
            // Silently handle errors
        }
        finally
        {
            _isSaving = false;
        }
    }

    private static string GetVersionDescription()
    {
        Version version;

        // Packaged (MSIX) builds report the package version. An InvalidOperationException from
        // Package.Current falls back to the assembly version, and unpackaged builds use the
        // assembly version directly.
        if (RuntimeHelper.IsMSIX)
        {
            try
            {
                var packageVersion = Windows.ApplicationModel.Package.Current.Id.Version;

                version = new(packageVersion.Major, packageVersion.Minor, packageVersion.Build, packageVersion.Revision);
            }
            catch (InvalidOperationException)
            {
                version = Assembly.GetExecutingAssembly().GetName().Version!;
            }
        }
        else
        {
            version = Assembly.GetExecutingAssembly().GetName().Version!;
        }

        return $"{"AppDisplayName".GetLocalized()} - {version.Major}.{version.Minor}.{version.Build}.{version.Revision}";
    }

    /// <summary>
    /// Runs one device-code pairing attempt. It requests a code for this machine's hardware
    /// fingerprint, shows the code, URL, QR image and countdown, and polls until approval, expiry
    /// or cancellation. It then fills the kiosk id, instance id, names and group id from the token
    /// response, JWT claims and a kiosk API lookup, saves PairingData and re-reads it to confirm
    /// the device is paired.
    /// </summary>
    private async Task PairDeviceAsync()
    {
        // Cancel any existing pairing process
        _pairingCancellationTokenSource?.Cancel();
        _pairingCancellationTokenSource?.Dispose();
        _pairingCancellationTokenSource = new CancellationTokenSource();

        IsPairingInProgress = true;
        PairingProgressText = "Requesting device code...";
        CanPairDevice = false;
        CanUnpairDevice = false;

        // Clear previous pairing codes
        UserCode = string.Empty;
        VerificationUri = string.Empty;
        FullVerificationUrl = string.Empty;
        CodeExpirationSeconds = 0;

        // Set only when polling ends without a token. It tells the finally block to leave the
        // in-progress state and code visible so the user can see what expired or was denied.
        bool keepUIVisibleOnFailure = false;

        try
        {
            // Use hardware fingerprint
            var hardwareFingerprint = GenerateHardwareFingerprint();
            
            // Request device code
            var deviceCodeResponse = await _kioskService.RequestDeviceCodeAsync(hardwareFingerprint);

            // A null response means no code was issued. The method returns before any timer or QR
            // image exists, so there is nothing to stop.
            if (deviceCodeResponse == null)
            {
                PairingStatusText = "Pairing Failed";
                PairingDetailsText = "Failed to get device code. Please try again.";
                PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
                CanPairDevice = true;
                FullVerificationUrl = string.Empty;
                return;
            }

            // Display the user code and verification URL
            UserCode = deviceCodeResponse.UserCode;
            // VerificationUri holds the portal base address shown as text. The full URL adds the
            // user code as the last path segment and is what the QR code encodes.
            VerificationUri = "https://portal.kioskvendor.example";
            FullVerificationUrl = $"https://portal.kioskvendor.example/device/pair/{deviceCodeResponse.UserCode}";
            CodeExpirationSeconds = deviceCodeResponse.ExpiresIn;
            PairingProgressText = "Waiting for approval...";

            // Generate QR code
            await GenerateQrCodeAsync(FullVerificationUrl);

            // Start expiration timer
            StartExpirationTimer(deviceCodeResponse.ExpiresIn);

            // Poll for token
            var tokenResponse = await _kioskService.PollForTokenAsync(
                deviceCodeResponse.DeviceCode,
                deviceCodeResponse.Interval,
                deviceCodeResponse.ExpiresIn,
                _pairingCancellationTokenSource.Token);

            // Stop expiration timer
            StopExpirationTimer();

            // An empty token counts as failure just like a null response. The code stays on
            // screen, and CanPairDevice is re-enabled so a new attempt can start.
            if (tokenResponse == null || string.IsNullOrEmpty(tokenResponse.Token))
            {
                PairingStatusText = "Pairing Failed";
                PairingDetailsText = "The pairing code has expired or was denied. Please try pairing again.";
                PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
                CanPairDevice = true;
                
                PairingProgressText = "Pairing failed - code still visible for retry";
                keepUIVisibleOnFailure = true; // Prevent finally block from resetting UI
                return;
            }

            // Extract data from token response
            var kioskId = tokenResponse.KioskId;
            var instanceIdFromToken = tokenResponse.InstanceId;
            var kioskName = tokenResponse.KioskName;
            var instanceName = tokenResponse.InstanceName;
            var groupId = tokenResponse.GroupId ?? 0;

            // Also try to decode from JWT token directly as a fallback or to verify
            var jwtClaims = DecodeJwtClaims(tokenResponse.Token);
            if (jwtClaims != null)
            {
                // Try different case variations for claims in JWT
                if (string.IsNullOrEmpty(kioskId))
                {
                    // Camel, Pascal and snake-case spellings are tried in that order, and the
                    // first claim found is used. The values are JsonElement instances, so ToString
                    // yields the raw string for string claims.
                    if (jwtClaims.TryGetValue("kioskId", out var claimValue) || 
                        jwtClaims.TryGetValue("KioskId", out claimValue) || 
                        jwtClaims.TryGetValue("kiosk_id", out claimValue))
                    {
                        kioskId = claimValue?.ToString() ?? string.Empty;
                    }
                }

                if (string.IsNullOrEmpty(instanceIdFromToken))
                {
                    if (jwtClaims.TryGetValue("instanceId", out var claimValue) || 
                        jwtClaims.TryGetValue("InstanceId", out claimValue) || 
                        jwtClaims.TryGetValue("instance_id", out claimValue))
                    {
                        instanceIdFromToken = claimValue?.ToString() ?? string.Empty;
                    }
                }

                if (string.IsNullOrEmpty(kioskName))
                {
                    if (jwtClaims.TryGetValue("kioskName", out var claimValue) ||
                        jwtClaims.TryGetValue("KioskName", out claimValue) ||
                        jwtClaims.TryGetValue("kiosk_name", out claimValue))
                    {
                        kioskName = claimValue?.ToString();
                    }
                }

                if (string.IsNullOrEmpty(instanceName))
                {
                    if (jwtClaims.TryGetValue("instanceName", out var claimValue) ||
                        jwtClaims.TryGetValue("InstanceName", out claimValue) ||
                        jwtClaims.TryGetValue("instance_name", out claimValue))
                    {
                        instanceName = claimValue?.ToString();
                    }
                }

                // A group id of 0 is treated as missing. A claim is accepted only when it is a
                // JSON number, so a group id sent as a string such as "12" is ignored.
                if (groupId == 0)
                {
                    if (jwtClaims.TryGetValue("groupId", out var claimValue) ||
                        jwtClaims.TryGetValue("GroupId", out claimValue) ||
                        jwtClaims.TryGetValue("group_id", out claimValue))
                    {
                        if (claimValue is System.Text.Json.JsonElement jsonElement)
                        {
                            if (jsonElement.ValueKind == System.Text.Json.JsonValueKind.Number)
                                groupId = jsonElement.GetInt32();
                        }
                    }
                }
            }
            

            // Always try to fetch kiosk data to properly retrieve group ID
            if (!string.IsNullOrEmpty(kioskId) && !string.IsNullOrEmpty(instanceIdFromToken))
            {
                try
                {
                    var kioskData = await FetchKioskDataFromApiAsync(tokenResponse.Token, instanceIdFromToken, kioskId);
                    if (kioskData?.KiosksGroup != null && kioskData.KiosksGroup.IdKioskGroup > 0)
                    {
                        groupId = kioskData.KiosksGroup.IdKioskGroup;
                    }
                }
                catch (Exception)
                {
                }
            }
            
            // Picks the kiosk name first, then "Kiosk {id}", then the machine name. For example,
            // an empty name with kiosk id "42" gives "Kiosk 42".
            var clientName = kioskName;
            if (string.IsNullOrEmpty(clientName) && !string.IsNullOrEmpty(kioskId))
            {
                clientName = $"Kiosk {kioskId}";
            }
            else if (string.IsNullOrEmpty(clientName))
            {
                clientName = Environment.MachineName;
            }

            // Convert API response to pairing data
            var pairingData = new PairingData
            {
                AccessToken = tokenResponse.Token,
                RefreshToken = tokenResponse.RefreshToken,
                TokenExpiration = tokenResponse.Expiration,
                HardwareFingerprint = hardwareFingerprint,
                KioskInfo = new KioskInfo
                {
                    KioskId = kioskId ?? string.Empty,
                    Name = clientName,
                    Location = "Unknown",
                    Version = "1.0.0",
                    Description = instanceName ?? string.Empty // Store instance name in description temporarily
                },
                PairedDate = DateTime.UtcNow,
                InstanceId = instanceIdFromToken ?? InstanceId ?? string.Empty,
                GroupId = groupId,
                IsValid = true
            };

            // The data is saved and then read back, and success is judged from the stored copy's
            // IsPaired rather than from the object just built.
            await _kioskService.SavePairingDataAsync(pairingData);
            
            // Verify pairing was successful
            pairingData = await _kioskService.GetPairingDataAsync();
            if (pairingData != null && pairingData.IsPaired)
            {
                PairingStatusText = "Paired";
                PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Green);
                CanPairDevice = false;
                CanUnpairDevice = true;
                
                // Hide input fields since device is paired
                ShowPairingInputs = false;
                
                // Clear input fields
                InstanceId = string.Empty;
                UserCode = string.Empty;
                VerificationUri = string.Empty;
                FullVerificationUrl = string.Empty;
                QrCodeImage = null;
                
                // Show detailed pairing information
                var details = new List<string>();

                var actualInstanceId = instanceIdFromToken ?? pairingData.InstanceId ?? string.Empty;
                if (!string.IsNullOrEmpty(actualInstanceId))
                {
                    details.Add($"Instance ID: {actualInstanceId}");
                }

                var actualInstanceName = instanceName ?? pairingData.KioskInfo?.Description ?? string.Empty;
                // Instance names containing the fixed marker text tested here are left out of the
                // details list.
                if (!string.IsNullOrEmpty(actualInstanceName) && !actualInstanceName.Contains("VelreRia on"))
                {
                    details.Add($"Instance Name: {actualInstanceName}");
                }

                var actualKioskName = pairingData.KioskInfo?.Name ?? string.Empty;
                var clientDisplayName = actualKioskName;
                // When a kiosk id exists and the stored name is empty or equals the machine name,
                // "Kiosk {id}" is shown instead. For example, with kiosk id "7" and name equal to
                // Environment.MachineName, "Kiosk 7" is shown.
                if (!string.IsNullOrEmpty(kioskId))
                {
                    if (string.IsNullOrEmpty(actualKioskName) || actualKioskName == Environment.MachineName)
                    {
                        clientDisplayName = $"Kiosk {kioskId}";
                    }
                    else
                    {
                        clientDisplayName = actualKioskName;
                    }
                }
                else if (!string.IsNullOrEmpty(actualKioskName))
                {
                    clientDisplayName = actualKioskName;
                }

                if (!string.IsNullOrEmpty(clientDisplayName))
                {
                    details.Add($"Kiosk Name: {clientDisplayName}");
                }

                // Add Kiosk ID if available
                var actualKioskId = kioskId ?? pairingData.KioskInfo?.KioskId ?? string.Empty;
                if (!string.IsNullOrEmpty(actualKioskId))
                {
                    details.Add($"Kiosk ID: {actualKioskId}");
                }

                // PairedDate is set from DateTime.UtcNow above. It is formatted without a zone
                // marker, so the shown time is UTC.
                details.Add($"Paired Date: {pairingData.PairedDate:yyyy-MM-dd HH:mm:ss}");

                PairingDetailsText = string.Join(Environment.NewLine, details);
            }
            else
            {
                PairingStatusText = "Pairing Failed";
                PairingDetailsText = "Token received but pairing data was not saved correctly.";
                PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
                CanPairDevice = true;
            }
        }
        catch (OperationCanceledException)
        {
            PairingStatusText = "Pairing Cancelled";
            PairingDetailsText = "Pairing was cancelled.";
            PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Orange);
            CanPairDevice = true;
            
            // Clear pairing UI
            UserCode = string.Empty;
            VerificationUri = string.Empty;
            FullVerificationUrl = string.Empty;
            QrCodeImage = null;
            StopExpirationTimer();
        }
        catch (Exception ex)
        {
            PairingStatusText = "Pairing Failed";
            PairingDetailsText = $"Error: {ex.Message}";
            PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
            CanPairDevice = true;
            
            // Clear pairing UI
            UserCode = string.Empty;
            VerificationUri = string.Empty;
            FullVerificationUrl = string.Empty;
            QrCodeImage = null;
            StopExpirationTimer();
        }
        finally
        {
            // Keep the pairing state visible when the code expired or was denied
            if (!keepUIVisibleOnFailure)
            {
                IsPairingInProgress = false;
                PairingProgressText = string.Empty;
            }
        }
    }

    /// <summary>
    /// Any running countdown is stopped first, so repeated pairing attempts never leave two timers
    /// ticking. DispatcherTimer raises Tick on the UI thread, so the handler can set bound
    /// properties directly.
    /// </summary>
    private void StartExpirationTimer(int expiresInSeconds)
    {
        StopExpirationTimer();

        CodeExpirationSeconds = expiresInSeconds;

        _expirationTimer = new DispatcherTimer();
        _expirationTimer.Interval = TimeSpan.FromSeconds(1);
        _expirationTimer.Tick += (s, e) =>
        {
            // Each tick decrements and then formats the value as mm:ss. For example, 125 becomes
            // 124 and shows "Code expires in 02:04". After reaching 0 it shows "00:00", and "Code
            // expired" appears one tick later.
            if (CodeExpirationSeconds > 0)
            {
                CodeExpirationSeconds--;
                var minutes = CodeExpirationSeconds / 60;
                var seconds = CodeExpirationSeconds % 60;
                CodeExpirationText = $"Code expires in {minutes:D2}:{seconds:D2}";
            }
            else
            {
                CodeExpirationText = "Code expired";
                StopExpirationTimer();
                
                // Cancel polling if code expired
                if (IsPairingInProgress)
                {
                    // Cancelling makes the pending poll end through its token. It is skipped when
                    // no pairing is in progress.
                    _pairingCancellationTokenSource?.Cancel();
                }
            }
        };
        _expirationTimer.Start();
    }

    private void StopExpirationTimer()
    {
        if (_expirationTimer != null)
        {
            _expirationTimer.Stop();
            _expirationTimer = null;
        }
        // The countdown text is cleared even when no timer exists, so callers can use this method
        // to reset the display.
        CodeExpirationText = string.Empty;
    }

    /// <summary>
    /// Locks both buttons while the service unpairs. On failure the device is treated as still
    /// paired, so unpair stays enabled and pair stays disabled.
    /// </summary>
    private async Task UnpairDeviceAsync()
    {
        IsPairingInProgress = true;
        PairingProgressText = "Unpairing device...";
        CanPairDevice = false;
        CanUnpairDevice = false;

        try
        {
            await _kioskService.UnpairKioskAsync();
            PairingStatusText = "Not Paired";
            PairingDetailsText = "This device is not paired with any Lanrimex server instance.";
            PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Gray);
            CanPairDevice = true;
            CanUnpairDevice = false;
            
            // Show input fields since device is no longer paired
            ShowPairingInputs = true;
        }
        catch (Exception ex)
        {
            PairingStatusText = "Unpairing Failed";
            PairingDetailsText = $"Error: {ex.Message}";
            PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
            CanPairDevice = false;
            CanUnpairDevice = true;
        }
        finally
        {
            IsPairingInProgress = false;
            PairingProgressText = string.Empty;
        }
    }

    /// <summary>
    /// The toolkit generates TestUpdateDebugCommand from this method. It does nothing unless
    /// EnableUpdateDebugMode is set, and otherwise runs the check, download and install chain in
    /// sequence, appending each result to UpdateDebugInfo.
    /// </summary>
    [RelayCommand]
    private async Task TestUpdateDebugAsync()
    {
        if (!EnableUpdateDebugMode)
            return;

        try
        {
            UpdateDebugInfo = "Starting debug update test...\n";
            UpdateDebugInfo += "Checking for updates...\n";

            // This calls the update service directly, outside CheckForUpdatesAsync, so none of the
            // status, progress or can-execute properties of the normal update UI change here.
            var result = await _updateService.CheckForUpdatesAsync();
            UpdateDebugInfo += $"Update check result: {result.HasUpdate}, Error: {result.ErrorMessage}\n";

            if (result.HasUpdate && result.UpdateInfo != null)
            {
                UpdateDebugInfo += $"Available version: {result.UpdateInfo.Version}\n";
                UpdateDebugInfo += $"Current version: {result.CurrentVersion}\n";
                
                UpdateDebugInfo += "Testing download...\n";
                var downloadSuccess = await _updateService.DownloadUpdateAsync(result.UpdateInfo);
                UpdateDebugInfo += $"Download result: {downloadSuccess}\n";
                
                if (downloadSuccess)
                {
                    UpdateDebugInfo += "Testing installation...\n";
                    var installSuccess = await _updateService.InstallUpdateAsync(result.UpdateInfo);
                    UpdateDebugInfo += $"Install result: {installSuccess}\n";
                }
            }

            ShowUpdateDebugInfo = true;
        }
        catch (Exception ex)
        {
            UpdateDebugInfo += $"Error: {ex.Message}\n{ex.StackTrace}";
            ShowUpdateDebugInfo = true;
        }
    }

    /// <summary>
    /// Generated as ClearUpdateDebugInfoCommand. It empties the log and hides the panel together.
    /// </summary>
    [RelayCommand]
    private void ClearUpdateDebugInfo()
    {
        UpdateDebugInfo = string.Empty;
        ShowUpdateDebugInfo = false;
    }

    /// <summary>
    /// Generated as TestRestartDebugCommand, and gated by the same debug flag. It only reports
    /// paths and whether files exist; it starts nothing.
    /// </summary>
    [RelayCommand]
    private async Task TestRestartDebugAsync()
    {
        if (!EnableUpdateDebugMode)
            return;

        try
        {
            UpdateDebugInfo = "Testing restart functionality...\n";
            
            var currentExePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            var appDirectory = System.IO.Path.GetDirectoryName(currentExePath);
            // The executable is assumed to sit beside the executing assembly under a fixed file
            // name. Path.Combine throws if GetDirectoryName returned null, and the catch below
            // logs that.
            var mainExePath = System.IO.Path.Combine(appDirectory, "VelreRia.exe");
            
            UpdateDebugInfo += $"Current EXE Path: {currentExePath}\n";
            UpdateDebugInfo += $"App Directory: {appDirectory}\n";
            UpdateDebugInfo += $"Main EXE Path: {mainExePath}\n";
            UpdateDebugInfo += $"Main EXE Exists: {System.IO.File.Exists(mainExePath)}\n";
            
            // Test a few potential paths
            var testPaths = new[]
            {
                @"C:\Users\kioskdev\source\repos\VelreRia\VelreRia\bin\Kiosk\Release\VelreRia.exe",
                @"C:\Users\kioskdev\source\repos\VelreRia\VelreRia\bin\Debug\net8.0-windows10.0.22621.0\win-x64\VelreRia.exe",
                @"C:\Users\kioskdev\source\repos\VelreRia\VelreRia\bin\Release\net8.0-windows10.0.22621.0\win-x64\VelreRia.exe"
            };
            
            // Checks a fixed list of build-output locations and writes True or False for each one.
            UpdateDebugInfo += "\nTesting common paths:\n";
            foreach (var path in testPaths)
            {
                UpdateDebugInfo += $"  {path}: {System.IO.File.Exists(path)}\n";
            }
            
            ShowUpdateDebugInfo = true;
        }
        catch (Exception ex)
        {
            UpdateDebugInfo += $"Error: {ex.Message}\n{ex.StackTrace}";
            ShowUpdateDebugInfo = true;
        }
    }

    /// <summary>
    /// Produces "CPU:{cpu}|MB:{board}|MAC:{mac}". Each helper catches its own errors and returns a
    /// placeholder, so the "HW-{machine}-{cores}" fallback only appears if something outside the
    /// helpers throws.
    /// </summary>
    private string GenerateHardwareFingerprint()
    {
        try
        {
            // Get CPU processor information
            var cpuInfo = GetCpuInfo();
            
            // Get motherboard/system information  
            var motherboardInfo = GetMotherboardInfo();

            // Get primary network interface (MAC address)
            var macAddress = GetMacAddress();

            // Combine hardware identifiers for standardized format
            return $"CPU:{cpuInfo}|MB:{motherboardInfo}|MAC:{macAddress}";
        }
        catch (Exception)
        {
            // Fallback to computer name and processor count if hardware detection fails
            return $"HW-{Environment.MachineName}-{Environment.ProcessorCount}";
        }
    }

    private string GetCpuInfo()
    {
        try
        {
            // Reads the first logical processor's name from HKLM. A missing key or value gives a
            // placeholder instead of an exception.
            using var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
            if (key != null)
            {
                var processorName = key.GetValue("ProcessorNameString")?.ToString() ?? "Unknown";
                // Spaces become hyphens before the trademark markers are removed. For example,
                // "Acme(R) Chip 2" becomes "Acme(R)-Chip-2" and then "Acme-Chip-2".
                return processorName.Replace(" ", "-").Replace("(R)", "").Replace("(TM)", "").Trim();
            }
        }
        catch (Exception) { }

        return "Unknown-CPU";
    }

    private string GetMotherboardInfo()
    {
        try
        {
            using var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\SystemInformation");
            if (key != null)
            {
                var manufacturer = key.GetValue("SystemManufacturer")?.ToString() ?? "Unknown";
                var product = key.GetValue("SystemProductName")?.ToString() ?? "Unknown";
                // The manufacturer and product are joined with a hyphen and then have their spaces
                // replaced. For example, "Maker Inc" and "Model X" give "Maker-Inc-Model-X".
                return $"{manufacturer}-{product}".Replace(" ", "-");
            }
        }
        catch (Exception) { }

        return "Unknown-MB";
    }

    private string GetMacAddress()
    {
        try
        {
            // Takes the first interface that is up and not loopback, in the order the OS
            // enumerates them. The fingerprint can therefore change when a different adapter is up
            // first.
            var networkInterface = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(ni => ni.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up &&
                                     ni.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback);
            
            if (networkInterface != null)
            {
                var physicalAddress = networkInterface.GetPhysicalAddress();
                // Each byte is written as two uppercase hex digits joined by colons. For example,
                // bytes 0x0A and 0xFF give "0A:FF", and an adapter with an empty address gives an
                // empty string.
                return string.Join(":", physicalAddress.GetAddressBytes().Select(b => b.ToString("X2")));
            }
        }
        catch (Exception) { }

        return "00:00:00:00:00:00";
    }

    /// <summary>
    /// Asks the service whether the device is paired, then applies the result through
    /// UpdatePairingStatusOnUIThreadAsync. On a thread with a dispatcher queue that work is only
    /// enqueued and its Task is discarded, so callers awaiting this method resume before the status
    /// fields are set.
    /// </summary>
    private async Task UpdatePairingStatusAsync()
    {
        var isPaired = await _kioskService.IsPairedAsync();
        
        // Update UI on the main thread
        var dispatcherQueue = DispatcherQueue.GetForCurrentThread();
        if (dispatcherQueue is not null)
        {
            dispatcherQueue.TryEnqueue(() => 
            {
                if (isPaired)
                {
                    _ = UpdatePairingStatusOnUIThreadAsync(isPaired);
                }
                else
                {
                    _ = UpdatePairingStatusOnUIThreadAsync(isPaired);
                }
            });
        }
        else
        {
            // Fallback if not on UI thread
            await UpdatePairingStatusOnUIThreadAsync(isPaired);
        }
    }

    /// <summary>
    /// Rebuilds the status, colour and details from stored pairing data. Unlike PairDeviceAsync's
    /// list, this one also shows the hardware fingerprint.
    /// </summary>
    private async Task UpdatePairingStatusOnUIThreadAsync(bool isPaired)
    {
        PairingDetailsText = string.Empty;
        
        if (isPaired)
        {
            // IsPaired can be true while the data read fails or returns null. That case gets its
            // own red error status instead of the paired view.
            var pairingData = await _kioskService.GetPairingDataAsync();
            if (pairingData != null)
            {
                PairingStatusText = "Paired";
                PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Green);
                
                // Build detailed pairing information
                var details = new List<string>();
                
                if (!string.IsNullOrEmpty(pairingData.InstanceId))
                {
                    details.Add($"Instance ID: {pairingData.InstanceId}");
                }
                
                if (!string.IsNullOrEmpty(pairingData.KioskInfo?.Description))
                {
                    details.Add($"Instance Name: {pairingData.KioskInfo.Description}");
                }
                
                if (!string.IsNullOrEmpty(pairingData.KioskInfo?.Name))
                {
                    details.Add($"Kiosk Name: {pairingData.KioskInfo.Name}");
                }
                
                if (!string.IsNullOrEmpty(pairingData.KioskInfo?.KioskId))
                {
                    details.Add($"Kiosk ID: {pairingData.KioskInfo.KioskId}");
                }
                
                details.Add($"Paired Date: {pairingData.PairedDate:yyyy-MM-dd HH:mm:ss}");
                
                if (!string.IsNullOrEmpty(pairingData.HardwareFingerprint))
                {
                    details.Add($"Hardware Fingerprint: {pairingData.HardwareFingerprint}");
                }
                
                PairingDetailsText = string.Join(Environment.NewLine, details);
            }
            else
            {
                PairingStatusText = "Error: Could not retrieve pairing data";
                PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
                PairingDetailsText = "The device appears to be paired but pairing data could not be loaded.";
            }
        }
        else
        {
            PairingStatusText = "Device is not paired";
            PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Gray);
            PairingDetailsText = "Enter a pairing code and instance ID to pair this device with a Lanrimex server.";
        }

        // The button and input flags follow isPaired alone, including when the paired data could
        // not be loaded.
        CanPairDevice = !isPaired;
        CanUnpairDevice = isPaired;
        
        // Hide pairing inputs if device is already paired
        ShowPairingInputs = !isPaired;
        
        // Notify all bound properties that they've changed
        OnPropertyChanged(nameof(PairingStatusText));
        OnPropertyChanged(nameof(PairingDetailsText));
        OnPropertyChanged(nameof(PairingStatusColor));
        OnPropertyChanged(nameof(CanPairDevice));
        OnPropertyChanged(nameof(CanUnpairDevice));
        OnPropertyChanged(nameof(ShowPairingInputs));
    }

    /// <summary>
    /// Sets the not-paired view after the service clears the stored data. If the service throws,
    /// the catch leaves the current status untouched.
    /// </summary>
    private async Task ClearCorruptedDataAsync()
    {
        try
        {
            // Clear any corrupted pairing data
            await _kioskService.ClearCorruptedPairingDataAsync();
            
            // Update status
            PairingStatusText = "Not Paired";
            PairingDetailsText = "Corrupted pairing data cleared. This device is not paired with any Lanrimex server instance.";
            PairingStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Gray);
            CanPairDevice = true;
            CanUnpairDevice = false;
            
            // Show input fields since no pairing data
            ShowPairingInputs = true;
        }
        catch (Exception)
        {
            // Silently continue on error - don't throw to avoid crashing the UI
        }
    }

    /// <summary>
    /// The first pairing-data read's result is discarded. The IsPaired value is what appears in the
    /// debug text.
    /// </summary>
    private async Task DebugSettingsAsync()
    {
        try
        {
            // Only the IsPaired result read next appears in the debug text, so this call has no
            // effect on what is shown.
            await _kioskService.GetPairingDataAsync();
            var isPaired = await _kioskService.IsPairedAsync();
            
            // Force an update by calling the method directly
            await UpdatePairingStatusAsync();
            
            // Update UI to show debug info
            PairingDetailsText = $"Debug Info:{Environment.NewLine}IsPaired: {isPaired}{Environment.NewLine}Check debug output for details.{Environment.NewLine}UI should now show correct status.";
        }
        catch (Exception ex)
        {
            PairingDetailsText = $"Debug Error: {ex.Message}";
        }
    }
    
    /// <summary>
    /// The IsSyncingContent check blocks a second run started before the first finishes. The steps
    /// run in order: pairing check, playlist download, content sync. Any early return still reaches
    /// the finally block that re-enables the command.
    /// </summary>
    private async Task SyncContentAsync()
    {
        if (IsSyncingContent) return;
        
        IsSyncingContent = true;
        CanSyncContent = false;
        SyncProgressText = "Starting content sync...";
        SyncErrorText = string.Empty; // Clear previous errors
        
        try
        {
            // First check if device is paired
            var isPaired = await _kioskService.IsPairedAsync();
            if (!isPaired)
            {
                var errorMsg = "Device must be paired before syncing content. Please pair your device first.";
                SyncProgressText = $"Error: {errorMsg}";
                SyncErrorText = errorMsg;
                return;
            }
            
            // Download playlist first
            SyncProgressText = "Downloading playlist...";
            // The service returns a success flag and an error message. A failure with a null
            // message shows "Unknown error occurred".
            var (playlistSuccess, playlistError) = await _kioskService.DownloadPlaylistWithErrorAsync();
            if (!playlistSuccess)
            {
                SyncProgressText = "Error: Failed to download playlist";
                SyncErrorText = playlistError ?? "Unknown error occurred";
                return;
            }
            
            SyncProgressText = "Syncing content...";
            var success = await _kioskService.SyncContentAsync();
            
            if (success)
            {
                SyncProgressText = "Content sync completed successfully!";
                SyncErrorText = string.Empty; // Clear any previous errors
            }
            else
            {
                SyncProgressText = "Content sync completed with errors";
                SyncErrorText = "Content sync completed with some errors. Check debug output for details.";
            }
        }
        catch (Exception ex)
        {
            // Only the first inner exception's message is added, so deeper causes do not appear in
            // SyncErrorText.
            var errorMsg = $"Error: {ex.Message}";
            if (ex.InnerException != null)
            {
                errorMsg += $"{Environment.NewLine}Details: {ex.InnerException.Message}";
            }

            SyncProgressText = "Error: Sync failed";
            SyncErrorText = errorMsg;
        }
        finally
        {
            IsSyncingContent = false;
            CanSyncContent = true;
        }
    }

    /// <summary>
    /// Copies the picked image into the app's local folder under a name of the form
    /// background_yyyyMMdd_HHmmss plus the original extension, for example
    /// background_&lt;timestamp&gt;.png, and stores that local path in DesktopSettings. A cancelled
    /// picker returns null and changes nothing.
    /// </summary>
    private async Task SelectBackgroundImageAsync()
    {
        try
        {
            if (_filePickerService == null)
                return;

            var file = await _filePickerService.PickImageFileAsync();
            if (file != null)
            {
                // Copy the file to local folder and use local path for better portability
                var fileName = $"background_{DateTime.Now:yyyyMMdd_HHmmss}{System.IO.Path.GetExtension(file.Name)}";
                var localPath = await _filePickerService.CopyFileToLocalFolderAsync(file, fileName);
                
                DesktopSettings.BackgroundImage = localPath;
                // The explicit save writes the new path even if DesktopSettings raises no change
                // event. If another save is running, this one returns early under the _isSaving
                // guard.
                await SaveKioskSettingsAsync();
                
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same flow as SelectBackgroundImageAsync, but uses the tile_background_ prefix and sets
    /// TileBackgroundImage. There is no null check on the picker service here, so a null service
    /// ends in the empty catch.
    /// </summary>
    private async Task SelectTileBackgroundImageAsync()
    {
        try
        {
            var file = await _filePickerService.PickImageFileAsync();
            if (file != null)
            {
                // Copy the file to local folder and use local path for better portability
                var fileName = $"tile_background_{DateTime.Now:yyyyMMdd_HHmmss}{System.IO.Path.GetExtension(file.Name)}";
                var localPath = await _filePickerService.CopyFileToLocalFolderAsync(file, fileName);
                
                DesktopSettings.TileBackgroundImage = localPath;
                await SaveKioskSettingsAsync();
                
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sets an orange "testing" state, then runs initialize, connect and test in order, stopping
    /// with a red message at the first step that returns false. The IoT service is resolved from
    /// the app's service container at call time, not injected.
    /// </summary>
    private async Task TestIoTConnectionAsync()
    {
        try
        {
            IoTStatusText = "Testing connection...";
            IoTStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Orange);
            
            var iotService = App.GetService<IIoTService>();
            if (iotService != null)
            {
                // First initialize with current settings
                var initialized = await iotService.InitializeAsync();
                if (!initialized)
                {
                    IoTStatusText = "Failed to initialize IoT service. Check connection string.";
                    IoTStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
                    return;
                }
                
                // Connect to IoT Hub
                var connected = await iotService.ConnectAsync();
                if (!connected)
                {
                    IoTStatusText = "Failed to connect to IoT Hub. Check connection string.";
                    IoTStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
                    return;
                }
                
                // Test the connection
                var connectionTest = await iotService.TestConnectionAsync();
                if (connectionTest)
                {
                    IoTStatusText = "Connected successfully!";
                    IoTStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Green);
                }
                else
                {
                    IoTStatusText = "Connection test failed.";
                    IoTStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
                }
            }
            else
            {
                IoTStatusText = "IoT Service not available";
                IoTStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
            }
        }
        catch (Exception ex)
        {
            IoTStatusText = $"Error: {ex.Message}";
            IoTStatusColor = new SolidColorBrush(Microsoft.UI.Colors.Red);
        }
    }

    /// <summary>
    /// Toggles night mode according to the service's current state. The status text changes only
    /// after the enable or disable call finishes; on an exception it keeps its previous value.
    /// </summary>
    private async Task TestNightModeAsync()
    {
        try
        {
            var nightModeService = App.GetService<INightModeService>();
            
            if (nightModeService.IsNightModeActive)
            {
                // If night mode is active, toggle it off
                await nightModeService.DisableNightModeAsync();
                NightModeStatusText = "Inactive";
            }
            else
            {
                // If night mode is inactive, toggle it on
                await nightModeService.EnableNightModeAsync();
                NightModeStatusText = "Active";
            }
        }
        catch (Exception)
        {
            // Silently continue on error - no UI debugging
        }
    }
    
    /// <summary>
    /// Sets the checking state, asks the service for an update, and for a new version either marks
    /// an already-downloaded one ready or downloads it while progress events are forwarded. Every
    /// path ends by clearing IsCheckingForUpdates and refreshing InstallUpdateCommand's can-execute
    /// state.
    /// </summary>
    private async Task CheckForUpdatesAsync()
    {
        try
        {
            // This first block is only enqueued, and only when the current thread has a dispatcher
            // queue. The check below may start before these flags are set.
            var dispatcherQueue = DispatcherQueue.GetForCurrentThread();
            if (dispatcherQueue is not null)
            {
                dispatcherQueue.TryEnqueue(() => {
                    IsCheckingForUpdates = true;
                    UpdateStatusText = "Checking for updates...";
                    UpdateProgressPercentage = 0;
                });
            }
            
            var result = await _updateService.CheckForUpdatesAsync();
            
            // An update counts only when HasUpdate is true and UpdateInfo is present. Otherwise
            // the service's error message, or "No updates available", is shown.
            if (result.HasUpdate && result.UpdateInfo != null)
            {
                var updateDispatcherQueue = DispatcherQueue.GetForCurrentThread();
                if (updateDispatcherQueue is not null)
                {
                    updateDispatcherQueue.TryEnqueue(() => {
                        IsUpdateAvailable = true;
                        AvailableUpdateVersion = result.UpdateInfo.Version;
                    });
                }
                
                // Check if update is already downloaded
                var isDownloaded = await _updateService.IsUpdateDownloadedAsync(result.UpdateInfo);
                if (isDownloaded)
                {
                    // Update is already downloaded, ready to install
                    UpdateUI(() => {
                        IsUpdateDownloaded = true;
                        UpdateStatusText = $"Update ready to install: {result.UpdateInfo.Version}";
                        UpdateProgressPercentage = 100;
                    });
                    return;
                }
                
                // Always automatically download updates
                UpdateUI(() => {
                    UpdateStatusText = "Update found. Downloading...";
                    UpdateProgressPercentage = 0;
                    IsDownloadingUpdate = true;
                });
                
                // Use a more responsive approach for progress updates
                _updateService.ProgressChanged += OnUpdateProgressChanged;
                try
                {
                    var downloadSuccess = await _updateService.DownloadUpdateAsync(result.UpdateInfo);
                    // A false result resets the available and downloaded flags. After a failed
                    // download the install command stays disabled until a later check finds the
                    // update again.
                    if (downloadSuccess)
                    {
                        UpdateUI(() => {
                            IsUpdateDownloaded = true;
                            UpdateStatusText = $"Update ready to install: {result.UpdateInfo.Version}";
                            UpdateProgressPercentage = 100;
                        });
                    }
                    else
                    {
                        UpdateUI(() => {
                            UpdateStatusText = "Failed to download update";
                            IsUpdateAvailable = false;
                            IsUpdateDownloaded = false;
                            UpdateProgressPercentage = 0;
                        });
                    }
                }
                finally
                {
                    // Clean up event handler and reset progress indicator
                    _updateService.ProgressChanged -= OnUpdateProgressChanged;
                    UpdateUI(() => { IsDownloadingUpdate = false; });
                }
            }
            else
            {
                UpdateUI(() => {
                    IsUpdateAvailable = false;
                    IsUpdateDownloaded = false;
                    UpdateStatusText = result.ErrorMessage ?? "No updates available";
                    UpdateProgressPercentage = 0;
                });
            }
        }
        catch (Exception ex)
        {
            UpdateUI(() => {
                UpdateStatusText = $"Error checking for updates: {ex.Message}";
                IsUpdateAvailable = false;
                IsUpdateDownloaded = false;
                UpdateProgressPercentage = 0;
            });
        }
        finally
        {
            // IsCheckingForUpdates is cleared before NotifyCanExecuteChanged inside the same
            // queued action, so CanInstallUpdate reads the new value.
            UpdateUI(() => { 
                IsCheckingForUpdates = false;
                (InstallUpdateCommand as AsyncRelayCommand)?.NotifyCanExecuteChanged();
            });
        }
    }
    
    /// <summary>
    /// Installs whatever the service holds as AvailableUpdate, after checking again that it is on
    /// disk. IsUpdating is set first and cleared in finally; CanCheckForUpdates reads it.
    /// </summary>
    private async Task InstallUpdateAsync()
    {
        try
        {
            UpdateUI(() => {
                IsUpdating = true;
                UpdateStatusText = "Installing update...";
            });
            
            // Since the update is already downloaded, we just need to install it
            if (_updateService.AvailableUpdate != null)
            {
                // The service is asked again instead of trusting IsUpdateDownloaded, so a file
                // removed since the check is reported instead of failing the install.
                var isDownloaded = await _updateService.IsUpdateDownloadedAsync(_updateService.AvailableUpdate);
                if (isDownloaded)
                {
                    var success = await _updateService.InstallUpdateAsync(_updateService.AvailableUpdate);
                    if (!success)
                    {
                        UpdateUI(() => {
                            UpdateStatusText = "Failed to install update";
                        });
                    }
                    // If success, the app will restart, so we don't need to do anything else
                }
                else
                {
                    UpdateUI(() => {
                        UpdateStatusText = "Update not downloaded. Please check for updates first.";
                    });
                }
            }
        }
        catch (Exception ex)
        {
            UpdateUI(() => {
                UpdateStatusText = $"Error installing update: {ex.Message}";
            });
        }
        finally
        {
            UpdateUI(() => { IsUpdating = false; });
        }
    }
    
    /// <summary>
    /// Checking is blocked while a check or an install is running.
    /// </summary>
    private bool CanCheckForUpdates() => !IsCheckingForUpdates && !IsUpdating;
    
    /// <summary>
    /// Installing needs an update that is both available and downloaded, and no check or install in
    /// progress.
    /// </summary>
    private bool CanInstallUpdate() => IsUpdateAvailable && IsUpdateDownloaded && !IsCheckingForUpdates && !IsUpdating;
    /// <summary>
    /// May be raised on a background thread. An event passes the throttle when its percentage
    /// differs from the last one passed or when more than 100 ms have elapsed. For example, 40% at
    /// 0 ms passes, 40% at 50 ms is dropped, 40% at 120 ms passes, and 41% at 130 ms passes. Passed
    /// values are posted to the UI dispatcher.
    /// </summary>
    private void OnUpdateProgressChanged(object? sender, UpdateProgress e)
    {
        // Add throttling with time-based check and deduplication
        var now = DateTime.Now;
        var timeSinceLastUpdate = now - _lastProgressUpdate;
        
        // Only update if more than 100ms has passed OR if percentage changed
        if ((e.Percentage != _lastProgressPercentage) || timeSinceLastUpdate.TotalMilliseconds > 100)
        {
            // The throttle state is updated before dispatching. A dropped or failed UI post still
            // counts as the last update.
            _lastProgressUpdate = now;
            _lastProgressPercentage = e.Percentage;
            
            try
            {
                // Use stored dispatcher or get current one, with fallback
                var dispatcher = _uiDispatcher ?? DispatcherQueue.GetForCurrentThread();
                if (dispatcher != null)
                {
                    dispatcher.TryEnqueue(() => 
                    {
                        try
                        {
                            UpdateProgressPercentage = e.Percentage;
                            UpdateProgressText = e.Status;
                        }
                        catch (Exception)
                        {
                            // Silently fail to prevent cascade of errors
                        }
                    });
                }
                else
                {
                    // Last resort - try current thread
                    var currentThreadDispatcher = DispatcherQueue.GetForCurrentThread();
                    if (currentThreadDispatcher != null)
                    {
                        currentThreadDispatcher.TryEnqueue(() => 
                        {
                            try
                            {
                                UpdateProgressPercentage = e.Percentage;
                                UpdateProgressText = e.Status;
                            }
                            catch (Exception)
                            {
                                // Silently fail to prevent cascade of errors
                            }
                        });
                    }
                }
            }
            catch (Exception)
            {
                // Silently fail to prevent cascade of errors
            }
        }
    }

    // Helper method to safely update the UI from any thread
    private void UpdateUI(DispatcherQueueHandler action)
    {
        // Use stored dispatcher if available, otherwise try to get current one
        if (_uiDispatcher != null)
        {
            // TryEnqueue returns false if the queue is shutting down. The result is ignored, so
            // the action is then simply not run.
            _uiDispatcher.TryEnqueue(action);
        }
        else
        {
            // Fallback - get current dispatcher
            var dispatcher = DispatcherQueue.GetForCurrentThread();
            if (dispatcher != null)
            {
                dispatcher.TryEnqueue(action);
            }
            else
            {
                // Last resort - execute directly on current thread
                // This might not work on background threads but it's better than nothing
                try
                {
                    // With no dispatcher at all the action runs inline. An exception from a UI
                    // object touched off its thread is only written to debug output.
                    action();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine($"Failed to execute UI action: {ex.Message}");
                }
            }
        }
    }
    
    /// <summary>
    /// Handles check results raised by the service. It sets properties directly on the raising
    /// thread and leaves IsUpdateDownloaded unchanged.
    /// </summary>
    private void OnUpdateCheckCompleted(object? sender, UpdateCheckResult e)
    {
        IsCheckingForUpdates = false;
        
        if (e.HasUpdate && e.UpdateInfo != null)
        {
            IsUpdateAvailable = true;
            AvailableUpdateVersion = e.UpdateInfo.Version;
            UpdateStatusText = $"Update available: {e.UpdateInfo.Version}";
        }
        else
        {
            IsUpdateAvailable = false;
            UpdateStatusText = e.ErrorMessage ?? "No updates available";
        }
        
        // Notify can execute changed for commands
        (InstallUpdateCommand as AsyncRelayCommand)?.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Toolkit-generated partial hooks run after each property's value changes. They start a save
    /// whose Task is discarded, skipping it while _isSaving is set.
    /// </summary>
    partial void OnKioskModeChanged(KioskMode value)
    {
        try
        {
            if (!_isSaving) _ = SaveKioskSettingsAsync();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// This and the similar hooks without a flag check are still held back during loading and
    /// saving, because SaveKioskSettingsAsync itself returns at once while _isSaving is set.
    /// </summary>
    partial void OnMediaPlayerSettingsChanged(MediaPlayerSettings value)
    {
        try
        {
            _ = SaveKioskSettingsAsync();
        }
        catch (Exception)
        {
        }
    }

    partial void OnWebBrowserSettingsChanged(WebBrowserSettings value)
    {
        try
        {
            _ = SaveKioskSettingsAsync();
        }
        catch (Exception)
        {
        }
    }

    partial void OnDesktopSettingsChanged(DesktopSettings value)
    {
        try
        {
            _ = SaveKioskSettingsAsync();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Both the settings save and the registry update are skipped while _isSaving is set, so a
    /// value applied by InitializeAsync neither saves nor touches the Run key. Both Tasks are
    /// discarded and log or swallow their own errors.
    /// </summary>
    partial void OnStartOnBootChanged(bool value)
    {
        try
        {
            if (!_isSaving)
            {
                _ = SaveKioskSettingsAsync();
                _ = UpdateStartupRegistryAsync(value);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Notifies the two computed properties derived from FullVerificationUrl, which have no setters
    /// of their own.
    /// </summary>
    partial void OnFullVerificationUrlChanged(string value)
    {
        OnPropertyChanged(nameof(FullVerificationUri));
        OnPropertyChanged(nameof(HasVerificationUrl));
    }

    partial void OnContentSyncSettingsChanged(ContentSyncSettings value)
    {
        try
        {
            _ = SaveKioskSettingsAsync();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Only a change to true does anything. Clearing the other two flags re-enters their handlers
    /// with false, and those return at once. For example, choosing 24-hour sets TimeFormat.Hour24
    /// and clears IsTimeDisabled and IsTimeHour12.
    /// </summary>
    partial void OnIsTimeDisabledChanged(bool value)
    {
        try
        {
            // The null check covers the time before InitializeAsync has assigned DesktopSettings.
            if (!_isInitializingTimeFormat && value && DesktopSettings != null)
            {
                // Writing TimeFormat goes through the DesktopSettings object itself. Whether that
                // saves depends on the PropertyChanged handler attached in
                // SetupSettingsChangeNotifications.
                DesktopSettings.TimeFormat = TimeFormat.Disabled;
                IsTimeHour12 = false;
                IsTimeHour24 = false;
            }
        }
        catch (Exception)
        {
        }
    }

    partial void OnIsTimeHour12Changed(bool value)
    {
        try
        {
            if (!_isInitializingTimeFormat && value && DesktopSettings != null)
            {
                DesktopSettings.TimeFormat = TimeFormat.Hour12;
                IsTimeDisabled = false;
                IsTimeHour24 = false;
            }
        }
        catch (Exception)
        {
        }
    }

    partial void OnIsTimeHour24Changed(bool value)
    {
        try
        {
            if (!_isInitializingTimeFormat && value && DesktopSettings != null)
            {
                DesktopSettings.TimeFormat = TimeFormat.Hour24;
                IsTimeDisabled = false;
                IsTimeHour12 = false;
            }
        }
        catch (Exception)
        {
        }
    }

    partial void OnIoTSettingsChanged(IoTSettings value)
    {
        try
        {
            _ = SaveKioskSettingsAsync();
        }
        catch (Exception)
        {
        }
    }

    partial void OnNightModeSettingsChanged(NightModeSettings value)
    {
        try
        {
            if (!_isSaving) _ = SaveKioskSettingsAsync();
        }
        catch (Exception)
        {
        }
    }

    partial void OnSelectedWindowModeChanged(KioskWindowMode value)
    {
        try
        {
            if (!_isSaving) _ = SaveKioskSettingsAsync();
        }
        catch (Exception)
        {
        }
    }
    
    /// <summary>
    /// IsUpdateInProgress is computed from two flags, so each flag's change raises its
    /// notification.
    /// </summary>
    partial void OnIsCheckingForUpdatesChanged(bool value)
    {
        OnPropertyChanged(nameof(IsUpdateInProgress));
    }
    
    partial void OnIsDownloadingUpdateChanged(bool value)
    {
        OnPropertyChanged(nameof(IsUpdateInProgress));
    }
    
    private string GetCurrentVersion()
    {
        try
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "1.0.0.0";
        }
        catch
        {
            return "1.0.0.0";
        }
    }

    /// <summary>
    /// Fetches kiosk data from the cloud API to retrieve KiosksGroup information
    /// </summary>
    private async Task<KioskDataResponse?> FetchKioskDataFromApiAsync(string accessToken, string instanceId, string kioskId)
    {
        try
        {
            // The instance and kiosk ids are inserted into the path as given. The access token
            // just received from pairing authorizes the request as a Bearer header.
            var url = $"https://api.kioskvendor.example/v1/instances/{instanceId}/kiosks/{kioskId}";

            var authHeader = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accessToken);
            var jsonResponse = await Services.LanrimexApiClient.GetAsync(url, authHeader);

            // An empty or whitespace body returns null, and so does any exception, so
            // PairDeviceAsync keeps its earlier group id.
            if (string.IsNullOrWhiteSpace(jsonResponse))
            {
                return null;
            }

            // Uses default serializer options, so JSON property names must match
            // KioskDataResponse's members exactly unless that type maps them itself.
            return System.Text.Json.JsonSerializer.Deserialize<KioskDataResponse>(jsonResponse);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Decode JWT token claims to extract pairing information
    /// </summary>
    private Dictionary<string, object>? DecodeJwtClaims(string token)
    {
        try
        {
            var parts = token.Split('.');
            // A JWT has exactly three dot-separated parts: header, payload and signature. Any
            // other count returns null.
            if (parts.Length != 3)
            {
                return null;
            }

            // Decode payload (second part), converting base64url characters to standard base64
            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            
            // Add padding if needed for Base64 decoding
            var padding = 4 - (payload.Length % 4);
            // Base64url drops trailing '=' characters, so they are restored here. For example, a
            // length of 22 leaves remainder 2 and gets "==", while a length of 24 gets none. A
            // remainder of 1 cannot be valid base64; FromBase64String then throws, and the catch
            // returns null.
            if (padding != 4)
            {
                payload += new string('=', padding);
            }

            var payloadBytes = Convert.FromBase64String(payload);
            var payloadJson = System.Text.Encoding.UTF8.GetString(payloadBytes);

            // Deserializing into object values yields JsonElement instances. That is why
            // PairDeviceAsync checks for JsonElement when reading the numeric group id.
            return System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, object>>(payloadJson);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Generate QR code from verification URL and update UI
    /// </summary>
    private async Task GenerateQrCodeAsync(string fullUrl)
    {
        // Returns once the image is rendered and the UI update is queued, not when QrCodeImage is
        // set. PairDeviceAsync therefore starts polling without waiting for the bitmap.
        try
        {
            // QR code generation is CPU-bound; run it off the UI thread to avoid
            // yielding/awaiting a dispatcher continuation which can be lost during
            // window restoration on resume.
            await Task.Run(() =>
            {
                using var qrGenerator = new QRCoder.QRCodeGenerator();
                // ECC level Q lets the code stay readable with roughly a quarter of it damaged or
                // covered.
                using var qrCodeData = qrGenerator.CreateQrCode(fullUrl, QRCoder.QRCodeGenerator.ECCLevel.Q);
                // PngByteQRCode gives the PNG that QRCode drew through System.Drawing, on every platform.
                using var qrCode = new QRCoder.PngByteQRCode(qrCodeData);
                // The argument is the pixel size of each QR module, so every module is drawn as a
                // 20-by-20-pixel square.
                var pngBytes = qrCode.GetGraphic(20);

                // Dispatch back onto UI thread, but don't await the dispatcher continuation.
                // This avoids the "Unexpected current frame at Run" error on resume.
                _uiDispatcher.TryEnqueue(async () =>
                {
                    var stream = new InMemoryRandomAccessStream();
                    await stream.WriteAsync(pngBytes.AsBuffer());
                    // The stream is rewound after writing, because SetSourceAsync reads from the
                    // current position, which is otherwise at the end.
                    stream.Seek(0);

                    var bitmapImage = new BitmapImage();
                    await bitmapImage.SetSourceAsync(stream);

                    QrCodeImage = bitmapImage;
                });
            });
        }
        catch (Exception)
        {
            // This only runs for errors raised before or during Task.Run. A failure inside the
            // queued UI action is not caught here.
            QrCodeImage = null; // Ensure QR code is cleared on error
        }
    }

    // Open the app data folder in Windows Explorer (user-initiated)
    [RelayCommand]
    private async Task OpenAppDataFolderAsync()
    {
        try
        {
            // The toolkit generates OpenAppDataFolderCommand from this method. Starting a folder
            // path with UseShellExecute opens it in the shell's default file browser, and any
            // failure is ignored.
            var folder = await Services.ProfileService.GetBaseFolderAsync();
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = folder.Path,
                UseShellExecute = true
            });
        }
        catch (Exception)
        {
            // ignore
        }
    }

}
