namespace VelreRia.Contracts.Services;

public interface IIoTService
{
    bool IsConnected { get; }

    string DeviceId { get; }

    /// <summary>
    /// Initialization and connection are separate steps, and each reports its success as a bool.
    /// </summary>
    Task<bool> InitializeAsync();

    Task<bool> ConnectAsync();

    Task DisconnectAsync();

    Task<bool> TestConnectionAsync();

    Task<string?> InvokeDirectMethodAsync(string deviceId, string methodName, object payload);
}
