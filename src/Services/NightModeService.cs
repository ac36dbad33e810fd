using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Serilog;
using VelreRia.Contracts.Services;
using VelreRia.Models;

namespace VelreRia.Services;

/// <summary>
/// Night mode from KioskSettings.NightMode: once started, the clock is checked every minute and
/// night mode is entered when the time enters the StartTime-EndTime window (which may cross
/// midnight) and left when it leaves it. Only a change of side acts, so a switch by hand holds
/// until the window next begins or ends. Night mode turns the display off.
/// The display effect is a black layer over the main window: fully opaque while the display is
/// off, partly opaque for a brightness below 100, absent at 100. It needs no monitor control, so it
/// works on every host; input still reaches the page beneath it. With motion detection on, pointer
/// movement in the window wakes the display during night mode until MotionDetectionTimeoutMinutes
/// pass without movement.
/// </summary>
public class NightModeService : INightModeService
{
    private static readonly TimeSpan CheckInterval = TimeSpan.FromMinutes(1);

    private readonly IKioskService _kioskService;
    private readonly TimeProvider _timeProvider;
    private readonly ILogger _logger;
    private NightModeSettings _settings = new();
    private ITimer? _checkTimer;
    private Task _lastCheck = Task.CompletedTask;
    private ITimer? _motionTimer;
    private bool? _wasInWindow;
    private int _brightness = 100;
    private Popup? _overlay;

    public bool IsNightModeActive { get; private set; }

    public bool IsDisplayPoweredOff { get; private set; }

    public event EventHandler<bool>? NightModeChanged;

    /// <summary>
    /// Carries true when the display comes on and false when it goes off.
    /// </summary>
    public event EventHandler<bool>? DisplayPowerChanged;

    public NightModeService(IKioskService kioskService)
        : this(kioskService, TimeProvider.System)
    {
    }

    public NightModeService(IKioskService kioskService, TimeProvider timeProvider)
    {
        _kioskService = kioskService;
        _timeProvider = timeProvider;
        _logger = Log.ForContext<NightModeService>();
    }

    public async Task<bool> InitializeAsync()
    {
        try
        {
            await ReadSettingsAsync();
            _logger.Information("Night mode {State}, window {Start}-{End}, motion detection {Motion} ({Timeout} min)",
                _settings.Enabled ? "enabled" : "disabled", _settings.StartTime, _settings.EndTime,
                _settings.EnableMotionDetection, _settings.MotionDetectionTimeoutMinutes);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error initializing night mode");
            return false;
        }
    }

    public async Task StartAsync()
    {
        await CheckScheduleAsync();
        _checkTimer?.Dispose();
        _checkTimer = _timeProvider.CreateTimer(_ => _lastCheck = CheckScheduleAsync(), null, CheckInterval, CheckInterval);
        _logger.Information("Night mode schedule checked every {Interval}", CheckInterval);
    }

    /// <summary>
    /// Ends the timer and waits for a check already under way, so nothing changes after it returns.
    /// </summary>
    public async Task StopAsync()
    {
        _checkTimer?.Dispose();
        _checkTimer = null;
        _motionTimer?.Dispose();
        _motionTimer = null;
        await _lastCheck;
        _logger.Information("Night mode schedule stopped");
    }

    public async Task<bool> EnableNightModeAsync()
    {
        try
        {
            if (!IsNightModeActive)
            {
                IsNightModeActive = true;
                _logger.Information("Night mode entered");
                NightModeChanged?.Invoke(this, true);
            }

            return await TurnOffDisplayAsync();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error entering night mode");
            return false;
        }
    }

    public async Task<bool> DisableNightModeAsync()
    {
        try
        {
            _motionTimer?.Dispose();
            _motionTimer = null;
            if (IsNightModeActive)
            {
                IsNightModeActive = false;
                _logger.Information("Night mode left");
                NightModeChanged?.Invoke(this, false);
            }

            return await TurnOnDisplayAsync();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error leaving night mode");
            return false;
        }
    }

    public async Task<bool> TurnOffDisplayAsync()
    {
        try
        {
            await RunOnWindowAsync(() => ShowOverlay(100));
            SetDisplayPower(poweredOff: true);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error turning the display off");
            return false;
        }
    }

    public async Task<bool> TurnOnDisplayAsync()
    {
        try
        {
            await RunOnWindowAsync(() => ShowOverlay(100 - _brightness));
            SetDisplayPower(poweredOff: false);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error turning the display on");
            return false;
        }
    }

    public async Task<bool> SetBrightnessAsync(int brightness)
    {
        try
        {
            _brightness = Math.Clamp(brightness, 0, 100);
            if (!IsDisplayPoweredOff)
            {
                await RunOnWindowAsync(() => ShowOverlay(100 - _brightness));
            }

            _logger.Information("Brightness set to {Brightness}%", _brightness);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error setting brightness");
            return false;
        }
    }

    public Task<int> GetCurrentBrightnessAsync() => Task.FromResult(_brightness);

    private async Task ReadSettingsAsync()
    {
        var settings = await _kioskService.GetKioskSettingsAsync();
        _settings = settings.NightMode ?? new NightModeSettings();
    }

    private async Task CheckScheduleAsync()
    {
        try
        {
            // Read on every check, so changes made on the Settings page apply without a restart.
            await ReadSettingsAsync();
            var now = _timeProvider.GetLocalNow().TimeOfDay;
            var start = _settings.StartTime;
            var end = _settings.EndTime;
            // A start later than the end is a window that crosses midnight.
            var inWindow = start <= end ? now >= start && now < end : now >= start || now < end;
            var shouldBeActive = _settings.Enabled && inWindow;

            if (shouldBeActive == _wasInWindow)
            {
                return;
            }

            _wasInWindow = shouldBeActive;
            if (shouldBeActive)
            {
                _logger.Information("Time {Now:hh\\:mm} is inside the night mode window {Start}-{End}", now, start, end);
                await EnableNightModeAsync();
            }
            else if (IsNightModeActive)
            {
                _logger.Information("Time {Now:hh\\:mm} is outside the night mode window {Start}-{End} or night mode is disabled", now, start, end);
                await DisableNightModeAsync();
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error checking the night mode schedule");
        }
    }

    private void SetDisplayPower(bool poweredOff)
    {
        if (IsDisplayPoweredOff == poweredOff)
        {
            return;
        }

        IsDisplayPoweredOff = poweredOff;
        _logger.Information(poweredOff ? "Display turned off" : "Display turned on");
        DisplayPowerChanged?.Invoke(this, !poweredOff);
    }

    /// <summary>
    /// Runs on the main window's thread; without the running app (as in tests) there is no window
    /// and only the state changes.
    /// </summary>
    private static Task RunOnWindowAsync(Action action)
    {
        if (Application.Current is not App)
        {
            return Task.CompletedTask;
        }

        var dispatcherQueue = App.MainWindow.DispatcherQueue;
        if (dispatcherQueue.HasThreadAccess)
        {
            action();
            return Task.CompletedTask;
        }

        var done = new TaskCompletionSource();
        var queued = dispatcherQueue.TryEnqueue(() =>
        {
            try
            {
                action();
                done.SetResult();
            }
            catch (Exception ex)
            {
                done.SetException(ex);
            }
        });
        if (!queued)
        {
            done.SetException(new InvalidOperationException("The main window's dispatcher queue is shut down"));
        }

        return done.Task;
    }

    /// <summary>
    /// Shows the black layer at the given opacity in percent; 0 removes it.
    /// </summary>
    private void ShowOverlay(int opacityPercent)
    {
        if (_overlay == null)
        {
            if (opacityPercent <= 0)
            {
                return;
            }

            var content = App.MainWindow.Content;
            if (content?.XamlRoot == null)
            {
                throw new InvalidOperationException("The main window has no content to cover");
            }

            var xamlRoot = content.XamlRoot;
            var layer = new Border
            {
                Background = new SolidColorBrush(Colors.Black),
                IsHitTestVisible = false,
                Width = xamlRoot.Size.Width,
                Height = xamlRoot.Size.Height
            };
            _overlay = new Popup
            {
                XamlRoot = xamlRoot,
                Child = layer,
                IsHitTestVisible = false
            };
            xamlRoot.Changed += (sender, _) =>
            {
                layer.Width = sender.Size.Width;
                layer.Height = sender.Size.Height;
            };
            content.AddHandler(UIElement.PointerMovedEvent, new PointerEventHandler(OnPointerActivity), true);
            content.AddHandler(UIElement.PointerPressedEvent, new PointerEventHandler(OnPointerActivity), true);
        }

        _overlay.Child.Opacity = opacityPercent / 100.0;
        _overlay.IsOpen = opacityPercent > 0;
    }

    private void OnPointerActivity(object sender, PointerRoutedEventArgs e)
    {
        if (!IsNightModeActive || !_settings.EnableMotionDetection)
        {
            return;
        }

        if (IsDisplayPoweredOff)
        {
            _logger.Information("Motion detected during night mode, display woken for {Timeout} min", _settings.MotionDetectionTimeoutMinutes);
            _ = TurnOnDisplayAsync();
        }

        var timeout = TimeSpan.FromMinutes(Math.Max(_settings.MotionDetectionTimeoutMinutes, 0));
        if (_motionTimer == null)
        {
            _motionTimer = _timeProvider.CreateTimer(_ => _ = OnMotionTimeoutAsync(), null, timeout, Timeout.InfiniteTimeSpan);
        }
        else
        {
            _motionTimer.Change(timeout, Timeout.InfiniteTimeSpan);
        }
    }

    private async Task OnMotionTimeoutAsync()
    {
        if (IsNightModeActive && !IsDisplayPoweredOff)
        {
            _logger.Information("No motion for {Timeout} min, display turned off again", _settings.MotionDetectionTimeoutMinutes);
            await TurnOffDisplayAsync();
        }
    }
}
