namespace VelreRia.Contracts.Services;

/// <summary>
/// Service for handling C2D (cloud-to-device) messages from Lanrimex Connect Service
/// </summary>
public interface IServiceBusService
{
    /// <summary>
    /// Initialize Service Bus connection and start listening for messages
    /// </summary>
    Task<bool> InitializeAsync();
    
    /// <summary>
    /// Disconnect from Service Bus
    /// </summary>
    Task DisconnectAsync();
    
    /// <summary>
    /// Gets whether the service is connected and listening
    /// </summary>
    bool IsConnected { get; }
    
    /// <summary>
    /// Send a C2D command/action request
    /// </summary>
    Task SendCommandAsync(string action, Dictionary<string, object>? parameters = null);
    
    /// <summary>
    /// Send a D2C event/result response
    /// </summary>
    Task SendEventAsync(string action, string result, Dictionary<string, object>? details = null, string? sessionId = null, int protocolVersion = 1);
    
    /// <summary>
    /// Receive the next command from C2D queue
    /// </summary>
    Task<ServiceBusMessage?> ReceiveCommandAsync();
    
    /// <summary>
    /// Complete a command message (remove from queue)
    /// </summary>
    Task CompleteCommandAsync(string messageId);
    
    /// <summary>
    /// Dead letter a command message (move to dead letter queue)
    /// </summary>
    Task DeadLetterCommandAsync(string messageId, string reason);
    
    /// <summary>
    /// Callback invoked when a command is received from the cloud. The callback receives the action
    /// name, optional parameters, a session id and a protocol version, in the same order
    /// SendEventAsync takes them for the reply.
    /// </summary>
    Func<string, Dictionary<string, object>?, string, int, Task>? OnCommandReceived { get; set; }
    
    /// <summary>
    /// Device ID used for message routing
    /// </summary>
    string DeviceId { get; }
    
    /// <summary>
    /// Queue names
    /// </summary>
    string ActionsQueue { get; }
    string EventsQueue { get; }
}
