using System.Net;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Serilog;
using VelreRia.Contracts.Services;
using VelreRia.Models;

namespace VelreRia.Services;

/// <summary>
/// IoT Hub through its service REST API with a shared access signature made from the hub's
/// connection string: the device's registry entry (connect and test) and direct methods on it.
/// The connection string is the saved IoT setting, or IoTConfiguration's when that is empty; the
/// device id is the paired kiosk's id.
/// </summary>
public class IoTService : IIoTService
{
    /// <summary>
    /// Sent as the api-version query value on every request.
    /// </summary>
    private const string ApiVersion = "2021-04-12";
    /// <summary>
    /// One client is shared by all instances. Its 60-second timeout exceeds the 30 seconds the hub
    /// may wait for a direct method's answer.
    /// </summary>
    private static readonly HttpClient HttpClient = new() { Timeout = TimeSpan.FromSeconds(60) };

    private readonly IKioskService _kioskService;
    private string _hostName = string.Empty;
    private string _keyName = string.Empty;
    private byte[] _key = Array.Empty<byte>();

    public bool IsConnected { get; private set; }

    public string DeviceId { get; private set; } = string.Empty;

    public IoTService(IKioskService kioskService)
    {
        _kioskService = kioskService;
    }

    public async Task<bool> InitializeAsync()
    {
        try
        {
            var settings = await _kioskService.GetKioskSettingsAsync();
            // A blank or whitespace-only saved string falls back to IoTConfiguration.
            var connectionString = string.IsNullOrWhiteSpace(settings.IoT?.ConnectionString)
                ? IoTConfiguration.GetConnectionString()
                : settings.IoT.ConnectionString;

            // Each part is split at its first '=' only, because the base64 key can end in '='
            // padding. Keys match ignoring case. A repeated key makes ToDictionary throw, which is
            // caught below.
            var parts = connectionString.Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(part => part.Split('=', 2))
                .Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim(), StringComparer.OrdinalIgnoreCase);
            if (!parts.TryGetValue("HostName", out var hostName) || !parts.TryGetValue("SharedAccessKeyName", out var keyName) ||
                !parts.TryGetValue("SharedAccessKey", out var key))
            {
                Log.Warning("IoT Hub connection string lacks HostName, SharedAccessKeyName or SharedAccessKey");
                return false;
            }

            _hostName = hostName;
            _keyName = keyName;
            // A key that is not valid base64 throws here, and initialization returns false.
            _key = Convert.FromBase64String(key);

            var pairingData = await _kioskService.GetPairingDataAsync();
            // Empty when the kiosk is not paired. TestConnectionAsync then declines to run.
            DeviceId = pairingData?.KioskInfo?.KioskId ?? string.Empty;
            Log.Information("IoT Hub service initialized for hub {HostName}, device {DeviceId}", _hostName, DeviceId);
            return true;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "IoT Hub service could not be initialized");
            return false;
        }
    }

    public async Task<bool> ConnectAsync()
    {
        IsConnected = await TestConnectionAsync();
        return IsConnected;
    }

    public Task DisconnectAsync()
    {
        IsConnected = false;
        Log.Information("IoT Hub disconnected");
        return Task.CompletedTask;
    }

    /// <summary>
    /// True when the hub answers for this device's registry entry.
    /// </summary>
    public async Task<bool> TestConnectionAsync()
    {
        // Without a host name or device id, no request can be addressed.
        if (string.IsNullOrEmpty(_hostName) || string.IsNullOrEmpty(DeviceId))
        {
            Log.Warning("IoT Hub test skipped: the service is not initialized or the kiosk is not paired");
            return false;
        }

        try
        {
            // Any answer, even 404, is logged with its body. Only a 2xx status counts as
            // connected.
            using var response = await SendAsync(HttpMethod.Get, $"devices/{Uri.EscapeDataString(DeviceId)}", null);
            var body = await response.Content.ReadAsStringAsync();
            Log.Information("IoT Hub answered {StatusCode} for device {DeviceId}: {Body}", (int)response.StatusCode, DeviceId, body);
            return response.IsSuccessStatusCode;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "IoT Hub could not be reached");
            return false;
        }
    }

    /// <summary>
    /// Invokes a direct method on the device and returns the hub's answer; throws when the hub
    /// refuses it (for example, a device that is not online), so callers can fall back.
    /// </summary>
    public async Task<string?> InvokeDirectMethodAsync(string deviceId, string methodName, object payload)
    {
        // The anonymous type's property names become the JSON keys. responseTimeoutInSeconds is
        // how long the hub waits for the device.
        var body = JsonSerializer.Serialize(new { methodName, payload, responseTimeoutInSeconds = 30 });
        using var response = await SendAsync(HttpMethod.Post, $"twins/{Uri.EscapeDataString(deviceId)}/methods", body);
        var answer = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode)
        {
            throw new InvalidOperationException($"IoT Hub refused direct method {methodName} ({(int)response.StatusCode}): {answer}");
        }

        return answer;
    }

    private async Task<HttpResponseMessage> SendAsync(HttpMethod method, string path, string? json)
    {
        // A request message can be sent only once, so each call builds a new one with a fresh
        // token.
        using var request = new HttpRequestMessage(method, $"https://{_hostName}/{path}?api-version={ApiVersion}");
        request.Headers.Authorization = new AuthenticationHeaderValue("SharedAccessSignature", CreateSasToken());
        if (json != null)
        {
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");
        }

        return await HttpClient.SendAsync(request);
    }

    private string CreateSasToken()
    {
        // The signed resource is the URL-encoded host name, and that same encoded form goes into
        // sr.
        var resource = WebUtility.UrlEncode(_hostName);
        // Each token expires one hour after it is made. Because every request gets a new token,
        // none expires while in use.
        var expiry = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds().ToString();
        // HMAC-SHA256 with the decoded key over the resource, a newline, and the expiry in Unix
        // seconds.
        var signature = Convert.ToBase64String(HMACSHA256.HashData(_key, Encoding.UTF8.GetBytes(resource + "\n" + expiry)));
        // The base64 signature can contain '+', '/' and '=', so it is URL-encoded for the header.
        return $"sr={resource}&sig={WebUtility.UrlEncode(signature)}&se={expiry}&skn={_keyName}";
    }
}
