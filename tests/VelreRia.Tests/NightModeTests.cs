using VelreRia.Models;
using VelreRia.Services;

namespace VelreRia.Tests;

public class NightModeTests
{
    [Theory]
    // 22:00-06:00 crosses midnight: inside on both sides of it, outside at midday.
    [InlineData("22:00", "06:00", "23:30", true)]
    [InlineData("22:00", "06:00", "03:00", true)]
    [InlineData("22:00", "06:00", "12:00", false)]
    // 09:00-17:00 does not: inside at midday, outside in the evening.
    [InlineData("09:00", "17:00", "12:00", true)]
    [InlineData("09:00", "17:00", "18:00", false)]
    public async Task StartEntersNightModeOnlyInsideTheWindow(string start, string end, string now, bool expected)
    {
        var kioskService = await SaveNightModeAsync(enabled: true, start, end);
        var clock = new TestClock(now);
        var service = new NightModeService(kioskService, clock);
        var changes = new List<bool>();
        service.NightModeChanged += (_, active) => changes.Add(active);

        Assert.True(await service.InitializeAsync());
        await service.StartAsync();

        Assert.Equal(expected, service.IsNightModeActive);
        Assert.Equal(expected, service.IsDisplayPoweredOff);
        // NightModeChanged is raised once on entering and not at all when the start falls outside
        // the window.
        Assert.Equal(expected ? new[] { true } : Array.Empty<bool>(), changes);
    }

    [Fact]
    public async Task DisabledNightModeIsNeverEnteredInsideTheWindow()
    {
        var kioskService = await SaveNightModeAsync(enabled: false, "22:00", "06:00");
        var clock = new TestClock("23:30");
        var service = new NightModeService(kioskService, clock);

        await service.InitializeAsync();
        await service.StartAsync();
        // The tick at 01:00 shows that the timer check also honours Enabled, not only StartAsync.
        clock.Tick("01:00");
        await service.StopAsync();

        Assert.False(service.IsNightModeActive);
        Assert.False(service.IsDisplayPoweredOff);
    }

    [Fact]
    public async Task TheTimerLeavesNightModeWhenTheWindowEnds()
    {
        var kioskService = await SaveNightModeAsync(enabled: true, "22:00", "06:00");
        var clock = new TestClock("05:59");
        var service = new NightModeService(kioskService, clock);
        var powerChanges = new List<bool>();
        service.DisplayPowerChanged += (_, poweredOn) => powerChanges.Add(poweredOn);

        await service.InitializeAsync();
        await service.StartAsync();
        Assert.True(service.IsNightModeActive);

        // 06:00 is the end of the window and already counts as outside it.
        clock.Tick("06:00");
        await service.StopAsync();

        Assert.False(service.IsNightModeActive);
        Assert.False(service.IsDisplayPoweredOff);
        // The display powers off on entering and on again on leaving: false, then true.
        Assert.Equal(new[] { false, true }, powerChanges);
    }

    [Fact]
    public async Task ASwitchByHandHoldsUntilTheWindowNextBeginsOrEnds()
    {
        var kioskService = await SaveNightModeAsync(enabled: true, "22:00", "06:00");
        var clock = new TestClock("12:00");
        var service = new NightModeService(kioskService, clock);
        await service.InitializeAsync();
        await service.StartAsync();

        // Enabled by hand at midday, outside the window. The tick at 12:01 must not undo it,
        // because the window neither began nor ended in between.
        Assert.True(await service.EnableNightModeAsync());
        clock.Tick("12:01");
        await service.StopAsync();

        Assert.True(service.IsNightModeActive);
    }

    private static async Task<KioskService> SaveNightModeAsync(bool enabled, string start, string end)
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        var settings = await kioskService.GetKioskSettingsAsync();
        settings.NightMode = new NightModeSettings
        {
            Enabled = enabled,
            StartTime = TimeSpan.Parse(start),
            EndTime = TimeSpan.Parse(end)
        };
        await kioskService.SaveKioskSettingsAsync(settings);
        return kioskService;
    }

    /// <summary>
    /// A clock set by hand, in UTC as the local zone; the first timer made on it is fired by Tick.
    /// </summary>
    private sealed class TestClock : TimeProvider
    {
        private DateTimeOffset _now;

        public TestClock(string timeOfDay) => Set(timeOfDay);

        public TimerCallback? Callback { get; private set; }

        public override TimeZoneInfo LocalTimeZone => TimeZoneInfo.Utc;

        public override DateTimeOffset GetUtcNow() => _now;

        public void Tick(string timeOfDay)
        {
            Set(timeOfDay);
            // Callback is null until a timer has been created, so Tick before StartAsync throws.
            Callback!(null);
        }

        public override ITimer CreateTimer(TimerCallback callback, object? state, TimeSpan dueTime, TimeSpan period)
        {
            // ??= keeps only the first callback. Later timers are never fired.
            Callback ??= callback;
            return new IdleTimer();
        }

        /// <summary>
        /// Only the time of day matters; the date is any fixed day at midnight UTC.
        /// </summary>
        private void Set(string timeOfDay) => _now = new DateTimeOffset(2026, 1, 15, 0, 0, 0, TimeSpan.Zero) + TimeSpan.Parse(timeOfDay);

        /// <summary>
        /// This timer never fires on its own; only Tick calls the callback.
        /// </summary>
        private sealed class IdleTimer : ITimer
        {
            public bool Change(TimeSpan dueTime, TimeSpan period) => true;

            public void Dispose()
            {
            }

            public ValueTask DisposeAsync() => ValueTask.CompletedTask;
        }
    }
}
