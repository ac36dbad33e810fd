/*
 * Connects a paired kiosk to two Azure Service Bus queues named after its kiosk id: one brings
 * commands in and the other carries events out. InitializeAsync checks pairing through the kiosk
 * service, opens both queue clients and starts a message pump that hands each command to
 * OnMessageReceived. That method parses the action and parameters, maps older command names,
 * passes them to the OnCommandReceived callback, and then completes or dead-letters the message.
 * SendEventAsync replies on the events queue in one of two layouts chosen by protocol version.
 * Each send and each received message re-checks pairing validity, and DisconnectAsync closes both
 * clients and clears the connected state when that check fails.
 */
using System.Text;
using System.Text.Json;
using Microsoft.Azure.ServiceBus;
using Microsoft.Extensions.Configuration;
using VelreRia.Contracts.Services;
using VelreRia.Models;
using Serilog;

namespace VelreRia.Services;

public class ServiceBusService : IServiceBusService
{
    private readonly IKioskService _kioskService;
    private readonly ILogger _logger;
    
    /// <summary>
    /// Both clients are null until InitializeAsync creates them and again after DisconnectAsync.
    /// The actions client runs the receive pump for its queue, and SendCommandAsync also sends
    /// through it.
    /// </summary>
    private QueueClient? _actionsQueueClient;
    private QueueClient? _eventsQueueClient;
    private bool _isInitialized;
    /// <summary>
    /// Read and cleared together by ReceiveCommandAsync, and cleared by DisconnectAsync.
    /// </summary>
    private ServiceBusMessage? _lastReceivedMessage;
    
    // Service Bus connection configuration: the ServiceBusConfig section of appsettings.json, so
    // the namespace key belongs to the installation and is not built into the program.
    private readonly string? _serviceBusConnectionString;
    
    // Legacy protocol constants
    private const string LEGACY_SESSION_ID = "logs";
    /// <summary>
    /// SendEventAsync treats any requested version below MODERN_PROTOCOL_VERSION as the legacy
    /// layout, so 0, 1 or a negative value all produce the property-only message. OnMessageReceived
    /// assumes 1 when a command carries no parseable Version property.
    /// </summary>
    private const int LEGACY_PROTOCOL_VERSION = 1;
    private const int MODERN_PROTOCOL_VERSION = 2;

    /// <summary>
    /// Both parts are needed: DisconnectAsync clears the flag and the client, and InitializeAsync
    /// sets the flag just before the handler is registered.
    /// </summary>
    public bool IsConnected => _isInitialized && _actionsQueueClient != null;

    public string DeviceId { get; private set; } = string.Empty;
    
    public string ActionsQueue { get; private set; } = string.Empty;
    
    /// <summary>
    /// Holds the bare name "events" until InitializeAsync replaces it with the kiosk-specific path.
    /// It also appears in the log lines written when the events queue is missing.
    /// </summary>
    public string EventsQueue { get; private set; } = "events";
    
    /// <summary>
    /// Receives the action name, the parameters dictionary, the incoming message's session id and
    /// its protocol version. OnMessageReceived awaits it before completing the message, so an
    /// exception thrown from it sends the message to the dead-letter queue.
    /// </summary>
    public Func<string, Dictionary<string, object>, string?, int, Task>? OnCommandReceived { get; set; }

    public ServiceBusService(IKioskService kioskService, IConfiguration configuration)
    {
        _kioskService = kioskService;
        // A missing ServiceBusConfig section or ConnectionString leaves this null, and it is
        // passed as-is to both QueueClient constructors in InitializeAsync.
        _serviceBusConnectionString = configuration.GetSection(nameof(ServiceBusConfig)).Get<ServiceBusConfig>()?.ConnectionString;
        _logger = Log.ForContext<ServiceBusService>();
    }

    /// <summary>
    /// Three checks run in order: the device is paired, a kiosk id exists, and the pairing is
    /// valid. Each failure returns false before DeviceId, the queue names or the clients are
    /// touched, so the log line names the first condition that failed.
    /// </summary>
    public async Task<bool> InitializeAsync()
    {
        try
        {
            _logger.Information("Initializing Service Bus Service...");
            
            // Get paired kiosk information
            var isPaired = await _kioskService.IsPairedAsync();
            if (!isPaired)
            {
                _logger.Warning("Service Bus not initialized - device not paired");
                return false;
            }

            var pairingData = await _kioskService.GetPairingDataAsync();
            // The null-conditional chain covers missing pairing data, missing kiosk info and a
            // missing id in one test, which is why the following lines use pairingData without
            // further null checks.
            if (pairingData?.KioskInfo?.KioskId == null)
            {
                _logger.Error("Service Bus not initialized - no kiosk ID available");
                return false;
            }

            if (!pairingData.IsValid)
            {
                _logger.Warning("Service Bus not initialized - pairing is invalid (token refresh failed)");
                return false;
            }

            DeviceId = pairingData.KioskInfo.KioskId!;
            // Entity paths always take a forward slash: a kiosk id "abc" gives "abc/Actions".
            ActionsQueue = $"{DeviceId}/Actions";
            EventsQueue = $"{DeviceId}/Events";

            // Initialize Service Bus clients
            _actionsQueueClient = new QueueClient(_serviceBusConnectionString, ActionsQueue, ReceiveMode.PeekLock);
            // PeekLock keeps each received message locked instead of removing it, so
            // OnMessageReceived must settle it with its lock token. The events client is only used
            // for sending in this class.
            _eventsQueueClient = new QueueClient(_serviceBusConnectionString, EventsQueue, ReceiveMode.PeekLock);

            // Register message handler for incoming commands
            var handlerOptions = new MessageHandlerOptions(OnExceptionReceived)
            {
                MaxConcurrentCalls = 1,
                AutoComplete = false
            };

            // The message pump starts here, so _isInitialized is set first: a command already
            // waiting in the queue is handled at once, and its reply must find the service
            // connected. MaxConcurrentCalls = 1 processes one command at a time. AutoComplete =
            // false leaves completion or dead-lettering to OnMessageReceived.
            _isInitialized = true;
            _actionsQueueClient.RegisterMessageHandler(OnMessageReceived, handlerOptions);

            _logger.Information("Service Bus initialized successfully. DeviceId: {DeviceId}, ActionsQueue: {ActionsQueue}", 
                DeviceId, ActionsQueue);
            _logger.Information("Message handler registered for queue: {ActionsQueue}", ActionsQueue);

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to initialize Service Bus Service");
            // Clearing the flag is enough for IsConnected to report false, even if a client was
            // already assigned before the exception.
            _isInitialized = false;
            return false;
        }
    }

    /// <summary>
    /// Sends the parameters as a JSON body onto this kiosk's actions queue, the same queue whose
    /// pump feeds OnMessageReceived.
    /// </summary>
    public async Task SendCommandAsync(string action, Dictionary<string, object>? parameters = null)
    {
        if (!IsConnected)
        {
            _logger.Warning("Service Bus not connected. Cannot send command.");
            return;
        }

        // Pairing is re-read on every send, so a pairing that became invalid after InitializeAsync
        // tears the connection down here instead of sending.
        var pairingData = await _kioskService.GetPairingDataAsync();
        if (pairingData == null || !pairingData.IsValid)
        {
            _logger.Warning("Pairing is invalid - disconnecting Service Bus and cannot send command");
            await DisconnectAsync();
            return;
        }

        try
        {
            // A null parameters argument is sent as "{}" rather than "null", so the body is always
            // a JSON object.
            var messageBody = JsonSerializer.Serialize(parameters ?? new Dictionary<string, object>());
            var message = new Message(Encoding.UTF8.GetBytes(messageBody))
            {
                MessageId = Guid.NewGuid().ToString(),
                SessionId = DeviceId,
                TimeToLive = TimeSpan.FromHours(24)
            };

            // The action travels only as a user property here. OnMessageReceived reads the
            // properties after the body and lets this property override any Action key found in
            // the JSON.
            message.UserProperties.Add("Action", action);
            message.UserProperties.Add("DeviceId", DeviceId);
            message.UserProperties.Add("Timestamp", DateTime.UtcNow.ToString("O"));

            // The null-forgiving operator relies on the IsConnected check at the top of the
            // method.
            await _actionsQueueClient!.SendAsync(message);
            
            _logger.Debug("Command sent successfully: {Action}", action);
        }
        catch (Exception ex)
        {
            // Failures are logged and swallowed, so callers get a completed task whether or not
            // the message was sent.
            _logger.Error(ex, "Failed to send command: {Action}", action);
        }
    }

    public async Task SendEventAsync(string action, string result, Dictionary<string, object>? details = null, string? sessionId = null, int requestedProtocolVersion = LEGACY_PROTOCOL_VERSION)
    {
        if (!IsConnected)
        {
            _logger.Warning("Service Bus not connected. Cannot send event.");
            return;
        }

        // The same pairing check as SendCommandAsync; an invalid pairing disconnects and drops the
        // event.
        var pairingData = await _kioskService.GetPairingDataAsync();
        if (pairingData == null || !pairingData.IsValid)
        {
            _logger.Warning("Pairing is invalid - disconnecting Service Bus and cannot send event");
            await DisconnectAsync();
            return;
        }

        try
        {
            Message message;

            // Use provided sessionId or fallback to "logs"
            var messageSessionId = sessionId ?? LEGACY_SESSION_ID;

            // For example, a requested version of 1 takes this branch, while 2 or 3 take the JSON
            // branch below.
            if (requestedProtocolVersion < MODERN_PROTOCOL_VERSION)
            {
                // LEGACY PROTOCOL: Old LanrimexInterface format
                
                // Empty body per v1 spec
                message = new Message(Encoding.UTF8.GetBytes(""))
                {
                    MessageId = Guid.NewGuid().ToString(),
                    SessionId = messageSessionId,
                    TimeToLive = TimeSpan.FromHours(24)
                };

                // Core properties (v1 format)
                message.UserProperties.Add("Action", action);
                // Convert result to boolean (true/false)
                bool resultBool = result.ToLower() switch
                {
                    "success" => true,
                    "error" => false,
                    "unknown_command" => false,
                    "started" => true,
                    "in_progress" => true,
                    _ => true // Default to true for backward compatibility
                };
                // Result is lowercased before matching, so "Error" and "ERROR" both give false.
                // Any string not listed, such as "failed", gives true.
                message.UserProperties.Add("Result", resultBool);
                message.UserProperties.Add("DeviceId", DeviceId);
                message.UserProperties.Add("IDMachine", DeviceId); // Legacy alias
                message.UserProperties.Add("Timestamp", DateTime.UtcNow.ToString("O"));
                message.UserProperties.Add("Version", LEGACY_PROTOCOL_VERSION);
                
                // Flatten details to individual UserProperties
                var detailsText = details != null && details.Any() 
                    ? string.Join(", ", details.Select(d => $"{d.Key}: {d.Value}"))
                    : result;
                // Details is one summary string: details {"a": 1, "b": true} become "a: 1, b:
                // True", and with no details it repeats the result text, such as "success".
                message.UserProperties.Add("Details", detailsText);

                // Legacy health check properties
                message.UserProperties.Add("LanrimexInterface Status", "Running");
                // These health values are fixed and sent with every legacy event; nothing here
                // measures them.
                message.UserProperties.Add("LanrimexInterface Responding", true);
                message.UserProperties.Add("CloudConnector Version", "2.0.0");
                message.UserProperties.Add("LanrimexInterface Version", "2.0.0");
                message.UserProperties.Add("LanrimexInterface WorkingSet64", "0");

                // Add all individual details as separate UserProperties
                if (details != null)
                {
                    // Each detail also becomes its own property. A key equal to one already added,
                    // such as "Action" or "Result", makes Add throw, the general handler below
                    // logs it, and the event is not sent.
                    foreach (var detail in details)
                    {
                        // Unlike the Details summary, booleans here become lowercase "true" or
                        // "false", DateTimes become round-trip ISO 8601 text, and null becomes an
                        // empty string.
                        var detailValue = detail.Value switch
                        {
                            bool b => b.ToString().ToLower(),
                            DateTime dt => dt.ToString("O"),
                            _ => detail.Value?.ToString() ?? ""
                        };
                        message.UserProperties.Add(detail.Key, detailValue);
                    }
                }
            }
            else
            {
                // MODERN PROTOCOL: New structured format
                
                // Create structured JSON body
                var resultDetails = new Dictionary<string, object>();
                if (details != null)
                {
                    foreach (var detail in details)
                    {
                        // Booleans stay JSON booleans and DateTimes become round-trip strings.
                        // Every other value, numbers included, becomes its ToString text, so 5 is
                        // written as "5". Null stays null.
                        resultDetails[detail.Key] = detail.Value switch
                        {
                            bool b => b,
                            DateTime dt => dt.ToString("O"),
                            null => null!,
                            _ => detail.Value.ToString()!
                        };
                    }
                }

                // The camel-case policy renames only the anonymous type's properties, which are
                // already lowercase or camel case. Dictionary keys inside details keep their
                // casing, because PropertyNamingPolicy does not apply to them.
                var bodyObj = new
                {
                    action,
                    result,
                    details = resultDetails,
                    deviceId = DeviceId,
                    timestamp = DateTime.UtcNow.ToString("O")
                };
                var body = JsonSerializer.Serialize(bodyObj, new JsonSerializerOptions {
                    PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                    WriteIndented = false
                });
                
                message = new Message(Encoding.UTF8.GetBytes(body))
                {
                    MessageId = Guid.NewGuid().ToString(),
                    SessionId = messageSessionId,
                    TimeToLive = TimeSpan.FromHours(24),
                    ContentType = "application/json"
                };

                // Modern protocol properties
                message.UserProperties.Add("MessageFormat", "JSON");
                // Result here keeps the original string rather than the legacy boolean, and
                // Version carries 2 instead of 1.
                message.UserProperties.Add("Version", MODERN_PROTOCOL_VERSION);
                message.UserProperties.Add("Action", action);
                message.UserProperties.Add("Result", result);
                message.UserProperties.Add("DeviceId", DeviceId);
            }

            await _eventsQueueClient!.SendAsync(message);
            
            _logger.Debug("Event sent successfully: {Action} - {Result}", action, result);
        }
        catch (MessagingEntityNotFoundException)
        {
            // A missing events queue is logged without the exception and with a hint. Like every
            // other send failure, it is not rethrown.
            _logger.Error("Events queue '{EventsQueue}' does not exist. Event feedback will not be sent: {Action} - {Result}", 
                EventsQueue, action, result);
            _logger.Information("To enable event feedback, create the '{EventsQueue}' queue in your Service Bus namespace", EventsQueue);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to send event: {Action} - {Result}", action, result);
        }
    }

    /// <summary>
    /// Hands out the held message at most once: the field is read and cleared together, so a second
    /// call without a newer message returns null.
    /// </summary>
    public async Task<ServiceBusMessage?> ReceiveCommandAsync()
    {
        if (!IsConnected)
        {
            _logger.Warning("Service Bus not connected. Cannot receive commands.");
            return null;
        }

        try
        {
            var message = _lastReceivedMessage;
            _lastReceivedMessage = null;
            
            if (message != null)
            {
                _logger.Debug("Returning Service Bus command: {Action}", message.Action);
            }
            
            return message;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to receive command");
            return null;
        }
    }

    /// <summary>
    /// When connected, this writes the id to the debug log. Received messages are settled by
    /// OnMessageReceived using their lock token.
    /// </summary>
    public async Task CompleteCommandAsync(string messageId)
    {
        if (!IsConnected)
        {
            return;
        }

        try
        {
            _logger.Debug("Command completed: {MessageId}", messageId);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to complete command: {MessageId}", messageId);
        }
    }

    /// <summary>
    /// When connected, this logs the id and reason as a warning. Received messages are
    /// dead-lettered by OnMessageReceived's error path.
    /// </summary>
    public async Task DeadLetterCommandAsync(string messageId, string reason)
    {
        if (!IsConnected)
        {
            return;
        }

        try
        {
            _logger.Warning("Command dead lettered: {MessageId}, Reason: {Reason}", messageId, reason);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to dead letter command: {MessageId}", messageId);
        }
    }

    /// <summary>
    /// Runs on the pump one message at a time, because MaxConcurrentCalls is 1. If pairing is
    /// invalid, the method returns without completing or dead-lettering, so under PeekLock the
    /// message is not removed from the queue. Any later exception, including one from
    /// OnCommandReceived, dead-letters the message with reason "ProcessingError" and the exception
    /// text as its description.
    /// </summary>
    private async Task OnMessageReceived(Message message, CancellationToken cancellationToken)
    {
        try
        {
            // Check if pairing is still valid - if not, disconnect immediately
            var pairingData = await _kioskService.GetPairingDataAsync();
            if (pairingData == null || !pairingData.IsValid)
            {
                _logger.Warning("Pairing is invalid - disconnecting Service Bus and ignoring message");
                await DisconnectAsync();
                return;
            }
            
            _logger.Information("Service Bus message received: {MessageId}", message.MessageId);
            _logger.Information("Message Body: {Body}", Encoding.UTF8.GetString(message.Body));
            _logger.Information("User Properties Count: {Count}", message.UserProperties.Count);
            
            // Log all user properties
            foreach (var prop in message.UserProperties)
            {
                _logger.Information("User Property: {Key} = {Value}", prop.Key, prop.Value);
            }

            // A JSON object body supplies both the parameters and an optional Action key. Text
            // that does not parse as an object becomes the action name with surrounding quotes
            // trimmed: a plain isalive body and a quoted "isalive" body both give isalive.
            var body = Encoding.UTF8.GetString(message.Body);
            var action = "";
            var parameters = new Dictionary<string, object>();
            
            // Handle both JSON and plain text messages
            try
            {
                if (!string.IsNullOrWhiteSpace(body))
                {
                    // Because the value type is object, values arrive as JsonElement. Handlers
                    // therefore receive JsonElement values, and ToString on a string element
                    // yields its text. A body of null leaves parameters empty.
                    var jsonDoc = JsonSerializer.Deserialize<Dictionary<string, object>>(body);
                    if (jsonDoc != null)
                    {
                        parameters = jsonDoc;
                        // The key match is case-sensitive, so a body key "action" stays only in
                        // parameters and sets no action.
                        if (jsonDoc.ContainsKey("Action"))
                        {
                            action = jsonDoc["Action"]?.ToString() ?? "";
                        }
                    }
                }
            }
            catch (JsonException)
            {
                _logger.Debug("Message body is not valid JSON, treating as plain text: {Body}", body);
                // Treat as plain text command
                action = body.Trim('"'); // Remove quotes if present
            }
            catch (Exception ex)
            {
                _logger.Warning(ex, "Unexpected error parsing message body: {Body}", body);
                action = body.Trim('"'); // Fallback to plain text
            }
            
            // Check user properties for action (legacy protocol)
            // Legacy protocol uses "Action" in user properties, not in body
            if (message.UserProperties.ContainsKey("Action"))
            {
                // A property value wins over the body, and a property holding null sets the action
                // to empty, which skips the handler below.
                action = message.UserProperties["Action"]?.ToString() ?? "";
            }

            // Map legacy commands to modern equivalents
            action = MapLegacyCommandToModern(action);

            _logger.Information("Service Bus command received: {Action}", action);

            // Extract protocol version from MessageProperties (legacy LanrimexInterface uses this)
            var protocolVersion = LEGACY_PROTOCOL_VERSION; // Default to legacy protocol
            if (message.UserProperties.ContainsKey("Version"))
            {
                // A non-numeric Version such as "v2" is ignored and the default of 1 is kept. A
                // numeric one is used as is, so "3" gives 3.
                if (int.TryParse(message.UserProperties["Version"]?.ToString(), out var version))
                {
                    protocolVersion = version;
                    _logger.Information("Command protocol version detected: {Version}", protocolVersion);
                }
            }

            // Check if we have a registered command handler
            if (OnCommandReceived != null && !string.IsNullOrEmpty(action))
            {
                _logger.Information("Processing command directly: {Action} with SessionId: {SessionId}, Version: {Version}", action, message.SessionId, protocolVersion);
                // The handler is awaited before completion, so a message is completed only after
                // the handler returns without throwing.
                await OnCommandReceived(action, parameters, message.SessionId, protocolVersion);
            }
            else
            {
                _logger.Warning("No command processor registered or empty action. Action: {Action}", action);
            }

            // Complete the message
            await _actionsQueueClient!.CompleteAsync(message.SystemProperties.LockToken);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error processing Service Bus message: {MessageId}", message.MessageId);
            // If this call itself throws, the exception leaves the handler and is reported through
            // OnExceptionReceived.
            await _actionsQueueClient!.DeadLetterAsync(message.SystemProperties.LockToken, "ProcessingError", ex.Message);
        }
    }

    /// <summary>
    /// Maps legacy LanrimexInterface commands to modern equivalents
    /// </summary>
    private string MapLegacyCommandToModern(string legacyAction)
    {
        // Matching is case-insensitive, so "IsAlive" becomes "status_check". Unknown names come
        // back unchanged with their original casing, and null or empty input returns at once.
        if (string.IsNullOrEmpty(legacyAction))
            return legacyAction;

        var modernAction = legacyAction.ToLower() switch
        {
            "isalive" => "status_check",
            "snapshot" => "take_snapshot",
            "contentsync" => "sync_content",
            "rebootinterface" => "restart_app",
            "updatediditinterface" => "update_app",
            _ => legacyAction
        };

        // The comparison is against the original string, so a name that is already modern writes
        // no log line.
        if (modernAction != legacyAction)
        {
            _logger.Information("Mapped legacy command: {LegacyAction} → {ModernAction}", legacyAction, modernAction);
        }

        return modernAction;
    }

    private Task OnExceptionReceived(ExceptionReceivedEventArgs args)
    {
        // Only logs; nothing here disconnects the service or changes its state.
        _logger.Error(args.Exception, "Service Bus message handler exception. Context: {Context}", args.ExceptionReceivedContext);
        _logger.Error("Exception details - Endpoint: {Endpoint}, EntityPath: {EntityPath}, Action: {Action}", 
            args.ExceptionReceivedContext.Endpoint, 
            args.ExceptionReceivedContext.EntityPath,
            args.ExceptionReceivedContext.Action);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Each client is closed before its field is cleared, and the flags are reset only after both
    /// closes succeed. An exception from either close is logged and leaves the remaining state as
    /// it was.
    /// </summary>
    public async Task DisconnectAsync()
    {
        try
        {
            if (_actionsQueueClient != null)
            {
                await _actionsQueueClient.CloseAsync();
                _actionsQueueClient = null;
            }

            if (_eventsQueueClient != null)
            {
                await _eventsQueueClient.CloseAsync();
                _eventsQueueClient = null;
            }

            _lastReceivedMessage = null;
            _isInitialized = false;
            
            _logger.Information("Service Bus disconnected");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error disconnecting Service Bus");
        }
    }
}
