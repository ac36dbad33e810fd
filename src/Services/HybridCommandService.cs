/*
 * Carries device commands in both directions over two channels. Outgoing commands go out as an IoT
 * Hub direct method while a hub session is enabled and connected, and otherwise go to Service Bus.
 * Incoming Service Bus commands arrive through a callback registered in InitializeAsync, are
 * dispatched by action name in ExecuteCommandAsync, and produce started, progress, result or error
 * events back through Service Bus. A hub session is opened on demand for a number of minutes and
 * closed by a one-shot timer. SendCommandAsync does nothing until InitializeAsync has succeeded,
 * and DisconnectAsync detaches the callback, closes the hub and then disconnects Service Bus.
 */
using VelreRia.Contracts.Services;
using Serilog;

namespace VelreRia.Services;

/// <summary>
/// Hybrid command service that uses Service Bus for commands by default,
/// with IoT Hub available for fast debug operations
/// </summary>
public class HybridCommandService : IHybridCommandService
{
    private readonly IIoTService _iotService;
    private readonly IServiceBusService _serviceBusService;
    private readonly IKioskService _kioskService;
    private readonly IUpdateService _updateService;
    private readonly ILogger _logger;
    /// <summary>
    /// Set true only at the end of a successful InitializeAsync and back to false at the end of
    /// DisconnectAsync; IsConnected reports this flag, not a live link.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Set only after the hub both initializes and connects, and cleared once the hub disconnect
    /// returns; IsIoTHubEnabled also requires the live connection.
    /// </summary>
    private bool _iotHubEnabled;
    /// <summary>
    /// One-shot timer that ends a hub session; each enable or extend disposes the previous timer,
    /// so only the latest deadline can fire.
    /// </summary>
    private Timer? _iotHubDisconnectTimer;
    private CancellationTokenSource? _commandProcessingCancellation;
    private Task? _commandProcessingTask;

    /// <summary>
    /// Reflects successful initialization only; the live Service Bus state is
    /// IsServiceBusConnected.
    /// </summary>
    public bool IsConnected => _isInitialized;
    public bool IsIoTHubEnabled => _iotHubEnabled && _iotService.IsConnected;
    public bool IsServiceBusConnected => _serviceBusService.IsConnected;

    public HybridCommandService(
        IIoTService iotService,
        IServiceBusService serviceBusService,
        IKioskService kioskService,
        IUpdateService updateService)
    {
        _iotService = iotService;
        _serviceBusService = serviceBusService;
        _kioskService = kioskService;
        _updateService = updateService;
        _logger = Serilog.Log.ForContext<HybridCommandService>();
    }

    /// <summary>
    /// Returns false instead of throwing when the device is unpaired, when Service Bus fails to
    /// start, or on any exception; in each of these cases _isInitialized is left unchanged.
    /// </summary>
    public async Task<bool> InitializeAsync()
    {
        try
        {
            _logger.Information("Initializing Hybrid Command Service...");

            // Check if device is paired via the kiosk service
            var isPaired = await _kioskService.IsPairedAsync();
            if (!isPaired)
            {
                _logger.Warning("Hybrid Command Service not initialized - device not paired");
                return false;
            }
            // Register Service Bus command callback for real-time processing, before the message
            // pump starts, so a command already waiting in the queue is run and not just completed
            _serviceBusService.OnCommandReceived = ExecuteCommandAsync;
            _logger.Information("Service Bus command callback registered");

            // Initialize Service Bus connection
            var serviceBusInitialized = await _serviceBusService.InitializeAsync();
            if (!serviceBusInitialized)
            {
                _logger.Error("Failed to initialize Service Bus Service");
                return false;
            }

            // IoT Hub is optional and disabled by default
            _iotHubEnabled = false;
            _logger.Information("IoT Hub disabled by default");

            _isInitialized = true;
            _logger.Information("Hybrid Command Service initialized successfully");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to initialize Hybrid Command Service");
            return false;
        }
    }

    /// <summary>
    /// Before a successful InitializeAsync this only logs a warning and returns.
    /// </summary>
    public async Task SendCommandAsync(string action, Dictionary<string, object>? parameters = null)
    {
        if (!IsConnected)
        {
            _logger.Warning("Hybrid Command Service not connected. Cannot send command.");
            return;
        }

        try
        {
            // Use IoT Hub when it is enabled and connected
            if (_iotHubEnabled && _iotService.IsConnected)
            {
                _logger.Information("Sending command via IoT Hub: {Action}", action);
                // The direct method targets the IoT service's own DeviceId, and null parameters
                // become an empty dictionary, while the Service Bus path passes them through
                // unchanged, possibly null.
                await _iotService.InvokeDirectMethodAsync(_iotService.DeviceId, action, parameters ?? new Dictionary<string, object>());
            }
            else
            {
                _logger.Information("Sending command via Service Bus: {Action}", action);
                await _serviceBusService.SendCommandAsync(action, parameters);
            }
        }
        catch (Exception ex)
        {
            // Without the hub flag the failure is only logged; with it the command is sent once
            // more through Service Bus, also when the failed send was itself the Service Bus one
            // (flag set but hub disconnected), and an exception from that second send reaches the
            // caller.
            _logger.Error(ex, "Failed to send command: {Action}", action);
            
            // Fallback to Service Bus if IoT Hub fails
            if (_iotHubEnabled)
            {
                _logger.Information("IoT Hub failed, falling back to Service Bus: {Action}", action);
                await _serviceBusService.SendCommandAsync(action, parameters);
            }
        }
    }

    /// <summary>
    /// Errors are logged and not thrown; a caller such as the connect command reads _iotHubEnabled
    /// to know whether the hub came up.
    /// </summary>
    public async Task EnableIoTHubAsync(int durationMinutes = 30)
    {
        try
        {
            _logger.Information("Enabling IoT Hub for {DurationMinutes} minutes", durationMinutes);
            
            // ConnectAsync runs only when InitializeAsync returned true, because &&
            // short-circuits.
            var iotHubInitialized = await _iotService.InitializeAsync();
            if (iotHubInitialized && await _iotService.ConnectAsync())
            {
                _iotHubEnabled = true;
                
                // Set up automatic disconnect timer
                _iotHubDisconnectTimer?.Dispose();
                // Due time durationMinutes with an infinite period makes the callback fire once,
                // e.g. 30 disables the hub 30 minutes from now; HandleConnectIoTHubAsync passes
                // only positive values, and DisableIoTHubAsync catches its own errors inside the
                // async callback.
                _iotHubDisconnectTimer = new Timer(async _ =>
                {
                    await DisableIoTHubAsync();
                }, null, TimeSpan.FromMinutes(durationMinutes), Timeout.InfiniteTimeSpan);
                
                _logger.Information("IoT Hub enabled successfully for {DurationMinutes} minutes", durationMinutes);
            }
            else
            {
                _logger.Warning("Failed to initialize or connect IoT Hub");
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to enable IoT Hub");
        }
    }

    public async Task DisableIoTHubAsync()
    {
        try
        {
            _logger.Information("Disabling IoT Hub");
            
            // The timer is disposed first, so a pending deadline cannot fire a second disable
            // after a manual one.
            _iotHubDisconnectTimer?.Dispose();
            _iotHubDisconnectTimer = null;
            
            await _iotService.DisconnectAsync();
            // Cleared only after DisconnectAsync returns; if that call throws, the flag stays true
            // and the error is only logged.
            _iotHubEnabled = false;
            
            _logger.Information("IoT Hub disabled successfully");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to disable IoT Hub");
        }
    }

    /// <summary>
    /// Polls Service Bus instead of using the callback: it runs until the token is cancelled or
    /// IsConnected turns false, waits 1 second between polls and 5 seconds after an error, and runs
    /// each command with session "logs" and protocol version 1.
    /// </summary>
    private async Task ProcessIncomingCommandsAsync(CancellationToken cancellationToken)
    {
        _logger.Information("Starting Service Bus command processing loop");
        
        while (!cancellationToken.IsCancellationRequested && IsConnected)
        {
            try
            {
                // Receive command from Service Bus
                var command = await _serviceBusService.ReceiveCommandAsync();
                
                if (command != null)
                {
                    _logger.Information("Processing Service Bus command: {Action}", command.Action);
                    await ExecuteCommandAsync(command.Action, command.Parameters, "logs", 1);
                }
                
                // Wait before next poll
                await Task.Delay(1000, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                _logger.Information("Command processing loop cancelled");
                break;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error in command processing loop");
                // A cancellation during this wait is raised inside the catch block, so it leaves
                // the method as OperationCanceledException instead of reaching the break above.
                await Task.Delay(5000, cancellationToken);
            }
        }
        
        _logger.Information("Service Bus command processing loop stopped");
    }

    /// <summary>
    /// Matches the OnCommandReceived callback shape; the order is an optional started event, then
    /// the handler, then one response event, and any handler exception becomes an "error" response
    /// with message and stack trace.
    /// </summary>
    private async Task ExecuteCommandAsync(string action, Dictionary<string, object> parameters, string sessionId, int protocolVersion)
    {
        try
        {
            _logger.Information("Executing command: {Action}", action);
            
            // Send "started" event only for slow operations
            if (!IsFastOperation(action))
            {
                // Started details carry the raw incoming parameters alongside the timestamp.
                var startedDetails = new Dictionary<string, object>
                {
                    ["timestamp"] = DateTime.UtcNow.ToString("O"),
                    ["parameters"] = parameters
                };
                await _serviceBusService.SendEventAsync(action, "started", startedDetails, sessionId, protocolVersion);
            }
            
            string result = "success";
            var details = new Dictionary<string, object>
            {
                ["completed_at"] = DateTime.UtcNow.ToString("O")
            };
            
            // Handle different command types
            switch (action.ToLower())
            {
                case "restart_app":
                case "restart":
                    await RestartApplicationAsync(parameters);
                    details["message"] = "Application restart initiated";
                    break;
                    
                case "sync_content":
                    await SyncContentWithProgressAsync(parameters, sessionId, protocolVersion);
                    details["message"] = "Content synchronization completed";
                    break;
                    
                case "update_app":
                    details["message"] = await UpdateAppAsync(parameters) ? "Application update completed" : "No update found";
                    break;
                    
                case "execute_command":
                    await ExecuteCustomCommandAsync(parameters);
                    details["message"] = "Custom command executed";
                    break;
                    
                // The handler throws when the hub cannot connect, so the caller gets an "error"
                // response instead of this message.
                case "connect_iot_hub":
                    await HandleConnectIoTHubAsync(parameters);
                    details["message"] = "IoT Hub connection established";
                    break;
                    
                case "disconnect_iot_hub":
                    await HandleDisconnectIoTHubAsync(parameters);
                    details["message"] = "IoT Hub disconnected";
                    break;
                    
                case "status_check":
                    await StatusCheckAsync(parameters);
                    details["message"] = "Status check completed";
                    break;
                    
                case "take_snapshot":
                    await TakeSnapshotAsync(parameters);
                    details["message"] = "Snapshot captured";
                    break;
                    
                // Unknown actions still get a normal response event, with result "unknown_command"
                // and not "error".
                default:
                    result = "unknown_command";
                    details["error"] = "Unknown command: " + action;
                    _logger.Warning("Unknown command received: {Action}", action);
                    break;
            }
            
            // Publish response event (map to legacy response action for v1)
            var responseAction = MapResponseActionForLegacy(action, protocolVersion);
            await _serviceBusService.SendEventAsync(responseAction, result, details, sessionId, protocolVersion);
            _logger.Information("Command executed successfully: {Action} - {Result}", action, result);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error executing command: {Action}", action);
            
            // Publish error response event (map to legacy response action for v1)
            var responseAction = MapResponseActionForLegacy(action, protocolVersion);
            var errorDetails = new Dictionary<string, object>
            {
                ["error"] = ex.Message,
                ["stack_trace"] = ex.StackTrace
            };
            // If this send also fails, the exception leaves ExecuteCommandAsync to its caller.
            await _serviceBusService.SendEventAsync(responseAction, "error", errorDetails, sessionId, protocolVersion);
        }
    }

    /// <summary>
    /// Determines if a command is fast enough that it doesn't need a separate "started" event
    /// </summary>
    /// <param name="action">The command action</param>
    /// <returns>True if the command is fast and doesn't need a "started" event</returns>
    private bool IsFastOperation(string action)
    {
        // Actions in this list skip the "started" event; every other known action, such as restart
        // or update_app, gets one before its result.
        var fastOperations = new[]
        {
            "status_check",
            "take_snapshot",
            "connect_iot_hub",
            "disconnect_iot_hub"
        };
        
        // The lookup lowercases the action, so "Status_Check" counts as fast.
        return fastOperations.Contains(action.ToLower());
    }

    /// <summary>
    /// Maps command actions to legacy response actions for v1 protocol
    /// </summary>
    /// <param name="action">The command action</param>
    /// <param name="protocolVersion">The protocol version</param>
    /// <returns>The response action to use</returns>
    private string MapResponseActionForLegacy(string action, int protocolVersion)
    {
        // Only version 1 is remapped; any other value, including 0 or 3, returns the action
        // unchanged.
        if (protocolVersion == 1)
        {
            // Map some v2/new actions to their legacy counterparts for v1
            return action.ToLower() switch
            {
                "status_check" => "isalive", // Map the frontend's status_check to legacy isalive response
                "update_app" => "updatediditinterface", // Map the frontend's update_app to legacy updatediditinterface response
                "sync_content" => "contentsync",
                _ => action
            };
        }
        
        // Unmapped version 1 actions also fall back to the action exactly as received, original
        // casing included.
        return action; // v2 uses same response action names
    }

    private async Task RestartApplicationAsync(Dictionary<string, object> parameters)
    {
        try
        {
            _logger.Information("Restarting application via Service Bus command...");
            
            // For example, "5000" gives 5000 ms, while "abc" or "-1" keep 2000.
            var delay = 2000; // Default 2 seconds
            if (parameters.TryGetValue("delay", out var delayObj))
            {
                // A value that does not parse, or a negative one, keeps the 2000 default.
                if (!int.TryParse(delayObj.ToString(), out delay) || delay < 0)
                {
                    // Reassigned because a failed int.TryParse sets delay to 0.
                    delay = 2000;
                }
            }
            
            // Restart application on background thread to avoid blocking
            _ = Task.Run(async () =>
            {
                await Task.Delay(delay);
                
                // The new instance is launched from the current executable before
                // Environment.Exit(0) ends this process.
                System.Diagnostics.Process.Start(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                Environment.Exit(0);
            });
            
            _logger.Information("Application restart scheduled in {Delay}ms", delay);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to restart application");
            // Rethrown so ExecuteCommandAsync turns the failure into an "error" response.
            throw;
        }
    }

    /// <summary>
    /// force and content_type are parsed and logged only; the kiosk sync call takes no arguments.
    /// </summary>
    private async Task SyncContentAsync(Dictionary<string, object> parameters)
    {
        try
        {
            _logger.Information("Starting content sync via Service Bus command...");
            
            var force = false;
            if (parameters.TryGetValue("force", out var forceObj))
            {
                // bool.TryParse accepts "true" or "True"; any other text leaves force false.
                bool.TryParse(forceObj.ToString(), out force);
            }
            
            var contentType = "all";
            if (parameters.TryGetValue("content_type", out var contentTypeObj))
            {
                contentType = contentTypeObj.ToString() ?? "all";
            }
            
            _logger.Information("Content sync parameters - Force: {Force}, Type: {ContentType}", force, contentType);
            
            // Use existing sync functionality
            var success = await _kioskService.SyncContentAsync();
            
            if (success)
            {
                _logger.Information("Content sync completed successfully");
            }
            else
            {
                _logger.Warning("Content sync completed with warnings or errors");
                // A false result from the kiosk sync is turned into an exception, so callers see
                // failure the same way as a thrown error.
                throw new InvalidOperationException("Content sync failed");
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to sync content");
            throw;
        }
    }

    /// <summary>
    /// Sends in_progress events at 0 and 25 percent, runs the kiosk sync, then sends 90 percent;
    /// the final result event comes from ExecuteCommandAsync under the mapped name.
    /// </summary>
    private async Task SyncContentWithProgressAsync(Dictionary<string, object> parameters, string sessionId, int protocolVersion)
    {
        try
        {
            _logger.Information("Starting content sync with progress updates...");
            
            // Extract parameters
            var force = false;
            if (parameters.TryGetValue("force", out var forceObj))
            {
                bool.TryParse(forceObj.ToString(), out force);
            }
            
            var contentType = "all";
            if (parameters.TryGetValue("content_type", out var contentTypeObj))
            {
                contentType = contentTypeObj.ToString() ?? "all";
            }
            
            // Send initial progress
            var progressDetails = new Dictionary<string, object>
            {
                ["stage"] = "initializing",
                ["progress_percent"] = 0,
                ["message"] = "Initializing content synchronization...",
                ["force"] = force,
                ["content_type"] = contentType
            };
            // Progress events always use the name "sync_content", even for version 1, where the
            // final response is "contentsync".
            await _serviceBusService.SendEventAsync("sync_content", "in_progress", progressDetails, sessionId, protocolVersion);
            
            // The same dictionary is updated in place and sent again for each stage.
            progressDetails["stage"] = "downloading";
            progressDetails["progress_percent"] = 25;
            progressDetails["message"] = "Downloading content metadata...";
            await _serviceBusService.SendEventAsync("sync_content", "in_progress", progressDetails, sessionId, protocolVersion);
            
            // Perform the actual sync
            var success = await _kioskService.SyncContentAsync();
            
            // Send final progress
            progressDetails["stage"] = "finalizing";
            progressDetails["progress_percent"] = 90;
            progressDetails["message"] = "Finalizing content synchronization...";
            // The 90 percent event goes out even when the sync failed, before the exception below.
            await _serviceBusService.SendEventAsync("sync_content", "in_progress", progressDetails, sessionId, protocolVersion);
            
            if (success)
            {
                _logger.Information("Content sync with progress completed successfully");
                // Final success event is sent by the main command handler
            }
            else
            {
                throw new InvalidOperationException("Content sync failed");
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to sync content with progress");
            throw;
        }
    }

    /// <summary>
    /// False when the feed has no newer version; a failed update throws (an "error" event), and a
    /// successful install ends the program before any result event.
    /// </summary>
    private async Task<bool> UpdateAppAsync(Dictionary<string, object> parameters)
    {
        _logger.Information("Updating application...");
        var check = await _updateService.CheckForUpdatesAsync();
        // PerformUpdateAsync runs only when an update exists, and UpdateInfo is taken as non-null
        // in that case.
        if (check.HasUpdate && !await _updateService.PerformUpdateAsync(check.UpdateInfo!))
        {
            throw new InvalidOperationException("Application update failed");
        }
        // Returns true after an update was performed and false when none was found.
        return check.HasUpdate;
    }

    private async Task ExecuteCustomCommandAsync(Dictionary<string, object> parameters)
    {
        _logger.Information("Executing custom command...");
        await Task.Delay(1000); // Simulate command execution time
    }

    private async Task HandleConnectIoTHubAsync(Dictionary<string, object> parameters)
    {
        try
        {
            _logger.Information("Processing IoT Hub connect command...");
            
            // Extract duration parameter, default to 30 minutes
            var durationMinutes = 30;
            // For example, "45" gives 45 minutes, while "0", "-3" or "abc" log a warning and keep
            // 30.
            if (parameters.TryGetValue("duration_minutes", out var durationObj))
            {
                if (int.TryParse(durationObj.ToString(), out var parsedDuration) && parsedDuration > 0)
                {
                    durationMinutes = parsedDuration;
                }
                else
                {
                    _logger.Warning("Invalid duration_minutes parameter: {Duration}, using default 30 minutes", durationObj);
                }
            }
            
            // An enabled hub is not reconnected; only the deadline moves, e.g. a request for 45
            // minutes makes the hub close 45 minutes from now, whatever time was left before.
            if (_iotHubEnabled)
            {
                _logger.Information("IoT Hub is already enabled. Extending connection for {DurationMinutes} minutes", durationMinutes);
                
                // Reset the timer to extend the connection
                _iotHubDisconnectTimer?.Dispose();
                _iotHubDisconnectTimer = new Timer(async _ =>
                {
                    await DisableIoTHubAsync();
                }, null, TimeSpan.FromMinutes(durationMinutes), Timeout.InfiniteTimeSpan);
                
                _logger.Information("IoT Hub connection extended for {DurationMinutes} minutes", durationMinutes);
            }
            else
            {
                _logger.Information("Enabling IoT Hub for {DurationMinutes} minutes", durationMinutes);
                await EnableIoTHubAsync(durationMinutes);
                // EnableIoTHubAsync logs its errors without throwing, so the flag is the only sign
                // of failure.
                if (!_iotHubEnabled)
                {
                    throw new InvalidOperationException("IoT Hub could not be connected");
                }
                _logger.Information("IoT Hub enabled successfully for {DurationMinutes} minutes", durationMinutes);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to connect IoT Hub");
            throw;
        }
    }
    
    private async Task HandleDisconnectIoTHubAsync(Dictionary<string, object> parameters)
    {
        try
        {
            _logger.Information("Processing IoT Hub disconnect command...");
            
            // A disconnect while disabled is a no-op that still ends in a success response.
            if (!_iotHubEnabled)
            {
                _logger.Information("IoT Hub is already disabled");
                return;
            }
            
            _logger.Information("Disabling IoT Hub");
            await DisableIoTHubAsync();
            _logger.Information("IoT Hub disabled successfully");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to disconnect IoT Hub");
            throw;
        }
    }
    
    /// <summary>
    /// Takes about 200 ms and reports success; the response for version 1 goes out as "isalive".
    /// </summary>
    private async Task StatusCheckAsync(Dictionary<string, object> parameters)
    {
        try
        {
            _logger.Information("Performing comprehensive status check (legacy: isalive)...");
        
            // Simple status check - just log the request and return success
            // This is a real-time operation without complex data gathering
            
            await Task.Delay(200); // Minimal delay to simulate real status check
            
            _logger.Information("Status check completed successfully");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to perform status check");
            throw;
        }
    }
    
    /// <summary>
    /// Completes after about a second without throwing, and being in the fast list, gets no started
    /// event before its response.
    /// </summary>
    private async Task TakeSnapshotAsync(Dictionary<string, object> parameters)
    {
        _logger.Information("Taking snapshot (legacy: snapshot)...");
        await Task.Delay(1000); // Simulate snapshot capture
    }

    public async Task DisconnectAsync()
    {
        try
        {
            // The callback is detached first, so no new commands are dispatched during teardown.
            if (_serviceBusService != null)
            {
                _serviceBusService.OnCommandReceived = null;
            }
            

            // DisableIoTHubAsync logs its own errors, so a hub failure does not stop the Service
            // Bus disconnect.
            await DisableIoTHubAsync();
            await _serviceBusService.DisconnectAsync();
            // Reached only if the Service Bus disconnect succeeds; otherwise the error is logged,
            // not thrown, and IsConnected stays true.
            _isInitialized = false;
            _logger.Information("Hybrid Command Service disconnected");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error disconnecting Hybrid Command Service");
        }
    }
}
