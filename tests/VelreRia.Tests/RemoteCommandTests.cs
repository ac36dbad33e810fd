using System.Text;
using System.Text.Json;
using Microsoft.Azure.ServiceBus;
using Microsoft.Azure.ServiceBus.Core;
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

    public async Task InitializeAsync()
    {
        var (kioskService, cloudFolder) = await ContentSyncTests.PairedKioskAsync();
        _kioskId = (await kioskService.GetPairingDataAsync())!.KioskInfo.KioskId;
        ContentSyncTests.PublishPlaylist(cloudFolder);
        _commands = new HybridCommandService(new IoTService(kioskService), new ServiceBusService(kioskService), kioskService);
        Assert.True(await _commands.InitializeAsync());
    }

    public Task DisposeAsync() => _commands.DisconnectAsync();

    [Theory]
    [InlineData(1, "isalive", "isalive", "True")]
    [InlineData(1, "contentsync", "contentsync", "True")]
    [InlineData(2, "status_check", "status_check", "success")]
    [InlineData(2, "dance", "dance", "unknown_command")]
    public async Task CommandIsAnsweredOnTheEventsQueueInTheSendersProtocol(int version, string action, string answeredAction, string answeredResult)
    {
        var sender = new MessageSender(ConnectionString, $"{_kioskId}/Actions");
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

        Assert.Equal(answeredResult, await ReceiveResultAsync(answeredAction));
    }

    /// <summary>The result of the first event with this action that is not a started or progress event.</summary>
    private async Task<string> ReceiveResultAsync(string answeredAction)
    {
        var receiver = new MessageReceiver(ConnectionString, $"{_kioskId}/Events", ReceiveMode.ReceiveAndDelete);
        try
        {
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (DateTime.UtcNow < deadline)
            {
                var message = await receiver.ReceiveAsync(TimeSpan.FromSeconds(5));
                if (message == null)
                {
                    continue;
                }

                string action, result;
                if (message.ContentType == "application/json")
                {
                    using var body = JsonDocument.Parse(message.Body);
                    action = body.RootElement.GetProperty("action").GetString()!;
                    result = body.RootElement.GetProperty("result").GetString()!;
                }
                else
                {
                    action = message.UserProperties["Action"].ToString()!;
                    result = message.UserProperties["Result"].ToString()!;
                }

                if (action == answeredAction && result != "started" && result != "in_progress")
                {
                    return result;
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
