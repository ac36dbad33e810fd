namespace VelreRia.Contracts.Services;

public interface IHybridCommandService
{
    bool IsConnected { get; }
    bool IsIoTHubEnabled { get; }
    bool IsServiceBusConnected { get; }

    Task<bool> InitializeAsync();
    Task SendCommandAsync(string action, Dictionary<string, object>? parameters = null);
    Task EnableIoTHubAsync(int durationMinutes = 30);
    Task DisableIoTHubAsync();
    Task DisconnectAsync();
}
