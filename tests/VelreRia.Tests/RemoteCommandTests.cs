using System.Text;
using System.Text.Json;
using Microsoft.Azure.ServiceBus;
using Microsoft.Azure.ServiceBus.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using VelreRia.Services;

namespace VelreRia.Tests;

/// <summary>
/// Commands sent with the real Service Bus client to the stand-in broker, run by the program's
/// HybridCommandService, and its answers read back from the Events queue.
/// </summary>
public class RemoteCommandTests : IAsyncLifetime
{
    private const string ConnectionString = "Endpoint=sb://messaging-namespace.example/;SharedAccessKeyName=RootManageSharedAccessKey;SharedAccessKey=YOUR_SHARED_ACCESS_KEY";

    private HybridCommandService _commands = null!;
    private string _kioskId = string.Empty;

    /// <summary>
    /// The kiosk is paired and a playlist published before any command is sent.
    /// </summary>
    public async Task InitializeAsync()
    {
        var (kioskService, cloudFolder) = await ContentSyncTests.PairedKioskAsync();
        _kioskId = (await kioskService.GetPairingDataAsync())!.KioskInfo.KioskId;
        ContentSyncTests.PublishPlaylist(cloudFolder);
        _commands = new HybridCommandService(new IoTService(kioskService), new ServiceBusService(kioskService, new ConfigurationBuilder().AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json")).Build()), kioskService, new UpdateService(NullLogger<UpdateService>.Instance));
        // Commands are only sent once InitializeAsync has reported success.
        Assert.True(await _commands.InitializeAsync());
    }

    public Task DisposeAsync() => _commands.DisconnectAsync();

    /// <summary>
    /// v1 answers carry True as the result. v2 answers use success, or unknown_command for an
    /// action it does not know; unknown actions are still answered.
    /// </summary>
    [Theory]
    [InlineData(1, "isalive", "isalive", "True")]
    [InlineData(1, "contentsync", "contentsync", "True")]
    [InlineData(2, "status_check", "status_check", "success")]
    [InlineData(2, "dance", "dance", "unknown_command")]
    public async Task CommandIsAnsweredOnTheEventsQueueInTheSendersProtocol(int version, string action, string answeredAction, string answeredResult)
    {
        await SendAsync(version, action);

        Assert.Equal(answeredResult, (await ReceiveResultAsync(answeredAction)).Result);
    }

    [Fact]
    public async Task UpdateAppWithNoNewerVersionInTheFeedAnswersThatNoneWasFound()
    {
        UpdateTests.Publish("1.0.0.0", new byte[] { 1 }, "sha256:00");
        await SendAsync(2, "update_app");

        Assert.Equal(("success", "No update found"), await ReceiveResultAsync("update_app"));
    }

    private async Task SendAsync(int version, string action)
    {
        // Commands go to the kiosk's own Actions entity, named by its id.
        var sender = new MessageSender(ConnectionString, $"{_kioskId}/Actions");
        // v1 sends an empty body with the action in the Action property. v2 sends a JSON body and
        // marks the protocol with the Version property.
        var command = version == 1
            ? new Message(Array.Empty<byte>())
            : new Message(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new Dictionary<string, object> { ["Action"] = action })));
        if (version == 1)
        {
            command.UserProperties["Action"] = action;
        }
        else
        {
            command.UserProperties["Version"] = version;
        }
        await sender.SendAsync(command);
        await sender.CloseAsync();
    }

    /// <summary>
    /// The result (and, in v2, the details' message) of the first event with this action that is
    /// not a started or progress event.
    /// </summary>
    private async Task<(string Result, string? Message)> ReceiveResultAsync(string answeredAction)
    {
        // ReceiveAndDelete removes every message on receipt, so skipped events are not seen again
        // by later reads.
        var receiver = new MessageReceiver(ConnectionString, $"{_kioskId}/Events", ReceiveMode.ReceiveAndDelete);
        try
        {
            // 60 seconds in all, in 5-second receives. An empty receive just tries again until the
            // deadline.
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (DateTime.UtcNow < deadline)
            {
                var message = await receiver.ReceiveAsync(TimeSpan.FromSeconds(5));
                if (message == null)
                {
                    continue;
                }

                string action, result;
                string? text = null;
                // A JSON content type marks a v2 event. Otherwise the v1 form carries Action and
                // Result as properties, and there is no message text.
                if (message.ContentType == "application/json")
                {
                    using var body = JsonDocument.Parse(message.Body);
                    action = body.RootElement.GetProperty("action").GetString()!;
                    result = body.RootElement.GetProperty("result").GetString()!;
                    text = body.RootElement.GetProperty("details").TryGetProperty("message", out var m) ? m.GetString() : null;
                }
                else
                {
                    action = message.UserProperties["Action"].ToString()!;
                    result = message.UserProperties["Result"].ToString()!;
                }

                // started and in_progress are interim events, not the answer.
                if (action == answeredAction && result != "started" && result != "in_progress")
                {
                    return (result, text);
                }
            }

            throw new TimeoutException("no answer on the Events queue");
        }
        finally
        {
            await receiver.CloseAsync();
        }
    }
}
