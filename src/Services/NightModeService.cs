using VelreRia.Contracts.Services;

namespace VelreRia.Services;

public class NightModeService : INightModeService
{
    public bool IsNightModeActive { get; private set; }
    public bool IsDisplayPoweredOff { get; private set; }
    public event EventHandler<bool>? NightModeChanged;
    public event EventHandler<bool>? DisplayPowerChanged;
    public Task<bool> InitializeAsync() => Task.FromResult(false);
    public Task StartAsync() => Task.CompletedTask;
    public Task StopAsync() => Task.CompletedTask;
    public Task<bool> EnableNightModeAsync() => Task.FromResult(false);
    public Task<bool> DisableNightModeAsync() => Task.FromResult(false);
    public Task<bool> TurnOffDisplayAsync() => Task.FromResult(false);
    public Task<bool> TurnOnDisplayAsync() => Task.FromResult(false);
    public Task<bool> SetBrightnessAsync(int brightness) => Task.FromResult(false);
    public Task<int> GetCurrentBrightnessAsync() => Task.FromResult(100);
}
