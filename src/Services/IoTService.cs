using VelreRia.Contracts.Services;

namespace VelreRia.Services;

public class IoTService : IIoTService
{
    public bool IsConnected { get; private set; }
    public string DeviceId { get; private set; } = string.Empty;
    public Task<bool> InitializeAsync() => Task.FromResult(false);
    public Task<bool> ConnectAsync() => Task.FromResult(false);
    public Task DisconnectAsync() => Task.CompletedTask;
    public Task<bool> TestConnectionAsync() => Task.FromResult(false);
    public Task<string?> InvokeDirectMethodAsync(string deviceId, string methodName, object payload) => Task.FromResult<string?>(null);
}
