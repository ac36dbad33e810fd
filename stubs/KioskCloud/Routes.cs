// Stand-in for the kiosk vendor's cloud services: the HTTP routes the app calls. The account API
// (device code pairing, tokens, kiosk data, unpair), the pairing portal, file serving for the
// content and update blob storage, and the IoT Hub service REST routes. Every answer is computed
// from the request, cloud.json and the in-memory state.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.StaticFiles;

namespace KioskCloud;

public static class Routes
{
    static IResult Error(int status, string error) => Results.Json(new { error }, statusCode: status);

    static async Task<JsonObject> Body(HttpRequest req)
    {
        try { return await JsonNode.ParseAsync(req.Body) as JsonObject ?? []; }
        catch (JsonException) { return []; }
    }

    static string Str(JsonObject o, string name) =>
        o[name] is JsonValue v && v.TryGetValue<string>(out var s) ? s : "";

    static string Claim(JsonObject claims, string name) => claims[name]?.ToString() ?? "";

    // ---- api.kioskcloud.example / api.kioskvendor.example ----
    public static void MapAccountApi(WebApplication app, CloudState state, params string[] hosts)
    {
        var api = app.MapGroup("/v1").RequireHost(hosts);

        api.MapPost("/account/device/authorize", async (HttpRequest req) =>
        {
            var body = await Body(req);
            var config = state.Config;
            var auth = state.Authorize(Str(body, "hardwareFingerprint"), Str(body, "computerName"), Str(body, "operatingSystem"));
            return Results.Json(new
            {
                deviceCode = auth.DeviceCode,
                userCode = auth.UserCode,
                verificationUri = config.VerificationUri,
                verificationUriComplete = $"{config.VerificationUri.TrimEnd('/')}/{auth.UserCode}",
                expiresIn = config.DeviceCodeExpiresIn,
                interval = config.DeviceCodeInterval,
            });
        });

        api.MapPost("/account/token", async (HttpRequest req) =>
        {
            var body = await Body(req);
            var code = Str(body, "code");
            if (code == "") return Error(400, "invalid_request");
            TokenIssue? issue;
            switch (Str(body, "grantType"))
            {
                case "device_code":
                    (var error, issue) = state.RedeemDeviceCode(code);
                    if (error != null) return Error(400, error);
                    break;
                case "refresh_token":
                    issue = state.Refresh(code);
                    if (issue == null) return Error(401, "invalid_grant");
                    break;
                default:
                    return Error(400, "unsupported_grant_type");
            }
            return Results.Json(new
            {
                token = issue!.Token,
                refreshToken = issue.RefreshToken,
                expiration = issue.Expiration,
                kioskId = issue.Kiosk.Id,
                instanceId = issue.Instance.Id,
                kioskName = issue.Kiosk.Name,
                instanceName = issue.Instance.Name,
                groupId = issue.Kiosk.GroupId,
            });
        });

        api.MapGet("/instances/{instanceId}/kiosks/{kioskId}", (string instanceId, string kioskId, HttpRequest req) =>
        {
            var claims = state.ValidateBearer(req.Headers.Authorization);
            if (claims == null) return Error(401, "invalid_token");
            if (state.Config.FindKiosk(instanceId, kioskId) is not (var inst, var kiosk)) return Error(404, "kiosk_not_found");
            if (Claim(claims, "instanceId") != instanceId || Claim(claims, "kioskId") != kioskId) return Error(401, "invalid_token");
            var group = inst.Groups.FirstOrDefault(g => g.Id == kiosk.GroupId);
            return Results.Json(new
            {
                idKiosk = kiosk.Id,
                name = kiosk.Name,
                idInstance = inst.Id,
                kiosksGroup = new { idKioskGroup = kiosk.GroupId, name = group?.Name },
            });
        });

        api.MapPost("/instances/{instanceId}/kiosks/pairing/unpair", (string instanceId, HttpRequest req) =>
        {
            var claims = state.ValidateBearer(req.Headers.Authorization);
            if (claims == null || Claim(claims, "instanceId") != instanceId) return Error(401, "invalid_token");
            var kioskId = Claim(claims, "kioskId");
            var revoked = state.Unpair(instanceId, kioskId);
            return Results.Json(new { instanceId, kioskId, unpaired = true, revokedSessions = revoked });
        });
    }

    // ---- portal.kiosk-vendor.example / portal.kioskvendor.example ----
    public static void MapPortal(WebApplication app, CloudState state, params string[] hosts)
    {
        static IResult Page(int status, string title, string message) => Results.Content(
            $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(title)}</title></head>" +
            $"<body><h1>{WebUtility.HtmlEncode(title)}</h1><p>{WebUtility.HtmlEncode(message)}</p></body></html>",
            "text/html; charset=utf-8", statusCode: status);

        IResult Approve(string userCode, HttpRequest req)
        {
            if (req.Query["deny"] == "1") return Deny(userCode);
            var (ok, status, message) = state.Approve(userCode, req.Query["instanceId"], req.Query["kioskId"]);
            return Page(status, ok ? "Device approved" : "Pairing not possible", message);
        }

        IResult Deny(string userCode)
        {
            var (ok, status, message) = state.Deny(userCode);
            return Page(status, ok ? "Device denied" : "Pairing not possible", message);
        }

        IResult Form(HttpRequest req)
        {
            if (req.Query["code"].ToString() is { Length: > 0 } code) return Approve(code, req);
            var pending = state.Pending();
            var list = string.Concat(pending.Select(a =>
                $"<li><a href=\"/device/pair/{a.UserCode}\">{a.UserCode}</a> {WebUtility.HtmlEncode(a.ComputerName)}</li>"));
            return Results.Content(
                "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Pair a device</title></head><body>" +
                "<h1>Pair a device</h1><form action=\"/device/pair\"><input name=\"code\" placeholder=\"Code\">" +
                $"<button>Approve</button></form><p>{pending.Count} device(s) waiting.</p><ul>{list}</ul></body></html>",
                "text/html; charset=utf-8");
        }

        app.MapGet("/", Form).RequireHost(hosts);
        var portal = app.MapGroup("/device").RequireHost(hosts);
        portal.MapGet("/pair", Form);
        portal.MapGet("/pair/{userCode}", (string userCode, HttpRequest req) => Approve(userCode, req));
    }

    // ---- kiosk-content.example and lanrimex.blob.core.windows.net/kioskapp: files from a folder ----
    public static void MapFolder(WebApplication app, string host, string prefix, string root)
    {
        var types = new FileExtensionContentTypeProvider();
        types.Mappings[".wpl"] = "application/vnd.ms-wpl";
        types.Mappings[".db"] = "application/vnd.sqlite3";
        var rootDir = Path.TrimEndingDirectorySeparator(Path.GetFullPath(root)) + Path.DirectorySeparatorChar;
        app.MapMethods(prefix + "/{**path}", ["GET", "HEAD"], (string? path) =>
        {
            if (string.IsNullOrEmpty(path)) return Results.NotFound();
            var full = Path.GetFullPath(Path.Combine(rootDir, path));
            if (!full.StartsWith(rootDir, StringComparison.Ordinal) || !File.Exists(full)) return Results.NotFound();
            if (!types.TryGetContentType(full, out var type)) type = "application/octet-stream";
            return Results.File(full, type, lastModified: File.GetLastWriteTimeUtc(full), enableRangeProcessing: true);
        }).RequireHost(host);
    }

    // ---- kiosk-hub.example: IoT Hub service REST API (no device ever connects here) ----
    public static void MapIoTHub(WebApplication app, CloudState state)
    {
        bool Known(string deviceId) => state.Config.Instances.Any(i => i.Kiosks.Any(k => k.Id == deviceId));

        var hub = state.Config.IotHub;
        app.MapGet("/devices/{deviceId}", (string deviceId, HttpRequest req) =>
        {
            if (!SasValid(state.Config.IotHub, req.Headers.Authorization)) return Error(401, "IotHubUnauthorizedAccess");
            if (!Known(deviceId)) return Error(404, "DeviceNotFound");
            // Only deviceId comes back. The real IoT Hub answers with the whole device identity,
            // including fields such as etag, status and connectionState.
            return Results.Json(new { deviceId });
        }).RequireHost(hub.HostName);

        app.MapPost("/twins/{deviceId}/methods", async (string deviceId, HttpRequest req) =>
        {
            if (!SasValid(state.Config.IotHub, req.Headers.Authorization)) return Error(401, "IotHubUnauthorizedAccess");
            var body = await Body(req);
            if (Str(body, "methodName") == "") return Error(400, "ArgumentInvalid");
            if (!Known(deviceId)) return Error(404, "DeviceNotFound");
            // A known device with a method name always gets DeviceNotOnline, because no device
            // connects here. The real IoT Hub invokes the method on a connected device and returns
            // its status and payload.
            return Error(404, "DeviceNotOnline");
        }).RequireHost(hub.HostName);
    }

    /// <summary>The IoT Hub's SAS: the resource is the hub or below it, signed URL-encoded or as sent, with the base64 key.</summary>
    static bool SasValid(IoTHubConfig hub, string? header) =>
        SasValid(header, hub.KeyName, () => Convert.FromBase64String(hub.Key), srRaw =>
        {
            var sr = Uri.UnescapeDataString(srRaw);
            return sr.Equals(hub.HostName, StringComparison.OrdinalIgnoreCase) ||
                sr.StartsWith(hub.HostName + "/", StringComparison.OrdinalIgnoreCase)
                ? new[] { WebUtility.UrlEncode(sr), srRaw } : [];
        });

    /// <summary>
    /// SharedAccessSignature sr=..&amp;sig=..&amp;se=..&amp;skn=..: skn is keyName, se has not passed, and
    /// sig = base64(HMACSHA256(key, s + "\n" + se)) for one of the strings signedAs gives for sr.
    /// </summary>
    internal static bool SasValid(string? token, string keyName, Func<byte[]> key, Func<string, string[]> signedAs)
    {
        const string scheme = "SharedAccessSignature ";
        if (token == null || !token.StartsWith(scheme, StringComparison.Ordinal)) return false;
        var fields = new Dictionary<string, string>();
        foreach (var pair in token[scheme.Length..].Split('&'))
            if (pair.Split('=', 2) is [var k, var v]) fields[k.Trim()] = v.Trim();
        if (!fields.TryGetValue("sr", out var sr) || !fields.TryGetValue("sig", out var sig) ||
            !fields.TryGetValue("se", out var se) || fields.GetValueOrDefault("skn") != keyName) return false;
        if (!long.TryParse(se, out var expiry) || expiry <= DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return false;
        try
        {
            var keyBytes = key();
            var given = Convert.FromBase64String(Uri.UnescapeDataString(sig));
            return signedAs(sr).Any(signed =>
                CryptographicOperations.FixedTimeEquals(HMACSHA256.HashData(keyBytes, Encoding.UTF8.GetBytes(signed + "\n" + se)), given));
        }
        catch (FormatException) { return false; }
    }
}
