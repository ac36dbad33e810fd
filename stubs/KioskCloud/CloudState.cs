// Stand-in for the kiosk vendor's cloud services: the operator's cloud.json (instances, groups,
// kiosks, secrets) and the in-memory state of the account service (device codes, approvals,
// pairing sessions, refresh tokens) plus the HS256 access tokens it signs.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace KioskCloud;

public sealed class CloudConfig
{
    public string JwtSecret { get; set; } = "";
    public int AccessTokenLifetimeSeconds { get; set; } = 3600;
    public int DeviceCodeExpiresIn { get; set; } = 600;
    public int DeviceCodeInterval { get; set; } = 5;
    public string VerificationUri { get; set; } = "https://portal.kiosk-vendor.example/device/pair";
    public string? DefaultInstanceId { get; set; }
    public List<InstanceConfig> Instances { get; set; } = [];
    public IoTHubConfig IotHub { get; set; } = new();
    public ServiceBusConfig ServiceBus { get; set; } = new();

    public InstanceConfig? DefaultInstance =>
        Instances.FirstOrDefault(i => i.Id == DefaultInstanceId) ?? Instances.FirstOrDefault();

    public (InstanceConfig Instance, KioskConfig Kiosk)? FindKiosk(string? instanceId, string kioskId)
    {
        foreach (var inst in Instances.Where(i => instanceId == null || i.Id == instanceId))
            foreach (var k in inst.Kiosks.Where(k => k.Id == kioskId))
                return (inst, k);
        return null;
    }
}

public sealed class InstanceConfig
{
    public string Id { get; set; } = "";
    public string Name { get; set; } = "";
    public List<GroupConfig> Groups { get; set; } = [];
    public List<KioskConfig> Kiosks { get; set; } = [];
}

public sealed class GroupConfig
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
}

public sealed class KioskConfig
{
    public string Id { get; set; } = "";
    public string Name { get; set; } = "";
    public int GroupId { get; set; }
}

public sealed class IoTHubConfig
{
    public string HostName { get; set; } = "kiosk-hub.example";
    public string KeyName { get; set; } = "iothubowner";
    public string Key { get; set; } = "";
}

/// <summary>The SAS policy whose tokens the Service Bus stand-in accepts on $cbs.</summary>
public sealed class ServiceBusConfig
{
    public string KeyName { get; set; } = "";
    public string Key { get; set; } = "";
}

/// <summary>cloud.json, read once at start.</summary>
public static class CloudConfigFile
{
    static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

    public static CloudConfig Read(string path, ILogger log)
    {
        var config = JsonSerializer.Deserialize<CloudConfig>(File.ReadAllText(path), Options)
            ?? throw new InvalidDataException("cloud.json is empty");
        if (string.IsNullOrEmpty(config.JwtSecret)) throw new InvalidDataException("jwtSecret is required");
        log.LogInformation("Loaded {Path}: {Instances} instance(s), {Kiosks} kiosk(s)", path,
            config.Instances.Count, config.Instances.Sum(i => i.Kiosks.Count));
        return config;
    }
}

public enum DeviceStatus { Pending, Approved, Denied }

public sealed class DeviceAuthorization
{
    public required string DeviceCode { get; init; }
    public required string UserCode { get; init; }
    public required DateTime ExpiresAt { get; init; }
    public string HardwareFingerprint { get; init; } = "";
    public string ComputerName { get; init; } = "";
    public string OperatingSystem { get; init; } = "";
    public DeviceStatus Status { get; set; }
    public string? InstanceId { get; set; }
    public string? KioskId { get; set; }
    public bool Expired => DateTime.UtcNow >= ExpiresAt;
}

/// <summary>One pairing of a kiosk: its access tokens carry the session id, its refresh token rotates.</summary>
public sealed record Session(string Id, string InstanceId, string KioskId)
{
    public string RefreshToken { get; set; } = "";
}

public sealed record TokenIssue(string Token, string RefreshToken, DateTime Expiration,
    InstanceConfig Instance, KioskConfig Kiosk);

public sealed class CloudState(CloudConfig config)
{
    const string UserCodeAlphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

    readonly object _gate = new();
    readonly Dictionary<string, DeviceAuthorization> _byDeviceCode = new();
    readonly Dictionary<string, DeviceAuthorization> _byUserCode = new();
    readonly Dictionary<string, Session> _sessions = new();
    readonly Dictionary<string, Session> _byRefreshToken = new();

    public CloudConfig Config => config;

    public static string NormalizeUserCode(string code) => code.Replace("-", "").Trim().ToUpperInvariant();

    public DeviceAuthorization Authorize(string fingerprint, string computerName, string os)
    {
        var config = Config;
        lock (_gate)
        {
            string userCode;
            do userCode = RandomNumberGenerator.GetString(UserCodeAlphabet, 8);
            while (_byUserCode.ContainsKey(userCode));
            var auth = new DeviceAuthorization
            {
                DeviceCode = RandomToken(32),
                UserCode = userCode,
                ExpiresAt = DateTime.UtcNow.AddSeconds(config.DeviceCodeExpiresIn),
                HardwareFingerprint = fingerprint,
                ComputerName = computerName,
                OperatingSystem = os,
            };
            _byDeviceCode[auth.DeviceCode] = auth;
            _byUserCode[userCode] = auth;
            return auth;
        }
    }

    public List<DeviceAuthorization> Pending()
    {
        lock (_gate)
            return _byUserCode.Values.Where(a => a.Status == DeviceStatus.Pending && !a.Expired).ToList();
    }

    /// <summary>Approves a user code: assigns the named kiosk, or the next free kiosk of the default instance.</summary>
    public (bool Ok, int Status, string Message) Approve(string userCode, string? instanceId, string? kioskId)
    {
        var config = Config;
        lock (_gate)
        {
            var auth = _byUserCode.GetValueOrDefault(NormalizeUserCode(userCode));
            if (auth == null || auth.Expired) return (false, 404, $"The code {userCode} is unknown or has expired.");
            if (auth.Status == DeviceStatus.Denied) return (false, 409, $"The code {auth.UserCode} was already denied.");
            if (auth.Status == DeviceStatus.Approved)
                return (true, 200, $"The code {auth.UserCode} is already approved for kiosk {auth.KioskId} of instance {auth.InstanceId}.");

            (InstanceConfig Instance, KioskConfig Kiosk)? pick;
            if (!string.IsNullOrEmpty(kioskId))
            {
                pick = config.FindKiosk(string.IsNullOrEmpty(instanceId) ? null : instanceId, kioskId);
                if (pick == null) return (false, 404, $"There is no kiosk {kioskId}" + (string.IsNullOrEmpty(instanceId) ? "." : $" in instance {instanceId}."));
            }
            else
            {
                var inst = string.IsNullOrEmpty(instanceId) ? config.DefaultInstance : config.Instances.FirstOrDefault(i => i.Id == instanceId);
                if (inst == null) return (false, 404, $"There is no instance {instanceId}.");
                var free = inst.Kiosks.FirstOrDefault(k => !KioskTaken(inst.Id, k.Id));
                if (free == null) return (false, 409, $"Instance {inst.Id} has no free kiosk left.");
                pick = (inst, free);
            }
            auth.Status = DeviceStatus.Approved;
            auth.InstanceId = pick.Value.Instance.Id;
            auth.KioskId = pick.Value.Kiosk.Id;
            return (true, 200, $"The code {auth.UserCode} is approved: this device is now kiosk {pick.Value.Kiosk.Name} ({auth.KioskId}) of instance {pick.Value.Instance.Name} ({auth.InstanceId}).");
        }
    }

    public (bool Ok, int Status, string Message) Deny(string userCode)
    {
        lock (_gate)
        {
            var auth = _byUserCode.GetValueOrDefault(NormalizeUserCode(userCode));
            if (auth == null || auth.Expired) return (false, 404, $"The code {userCode} is unknown or has expired.");
            if (auth.Status == DeviceStatus.Approved) return (false, 409, $"The code {auth.UserCode} was already approved.");
            auth.Status = DeviceStatus.Denied;
            return (true, 200, $"The code {auth.UserCode} is denied.");
        }
    }

    // A kiosk is taken while it has a live session or an approval not yet picked up.
    bool KioskTaken(string instanceId, string kioskId) =>
        _sessions.Values.Any(s => s.InstanceId == instanceId && s.KioskId == kioskId) ||
        _byDeviceCode.Values.Any(a => a.Status == DeviceStatus.Approved && !a.Expired && a.InstanceId == instanceId && a.KioskId == kioskId);

    /// <summary>grantType device_code: either an error code or a new pairing session's tokens.</summary>
    public (string? Error, TokenIssue? Issue) RedeemDeviceCode(string deviceCode)
    {
        var config = Config;
        lock (_gate)
        {
            var auth = _byDeviceCode.GetValueOrDefault(deviceCode);
            if (auth == null) return ("invalid_grant", null);
            if (auth.Status == DeviceStatus.Denied) return ("access_denied", null);
            if (auth.Expired) return ("expired_token", null);
            if (auth.Status == DeviceStatus.Pending) return ("authorization_pending", null);
            _byDeviceCode.Remove(deviceCode);
            _byUserCode.Remove(auth.UserCode);
            var found = config.FindKiosk(auth.InstanceId, auth.KioskId!);
            if (found == null) return ("invalid_grant", null);
            var session = new Session(RandomToken(16), found.Value.Instance.Id, found.Value.Kiosk.Id);
            _sessions[session.Id] = session;
            return (null, Issue(config, session, found.Value.Instance, found.Value.Kiosk));
        }
    }

    /// <summary>grantType refresh_token: rotates the refresh token; null when unknown or revoked.</summary>
    public TokenIssue? Refresh(string refreshToken)
    {
        var config = Config;
        lock (_gate)
        {
            if (!_byRefreshToken.TryGetValue(refreshToken, out var session)) return null;
            _byRefreshToken.Remove(refreshToken);
            var found = config.FindKiosk(session.InstanceId, session.KioskId);
            if (found == null) { _sessions.Remove(session.Id); return null; }
            return Issue(config, session, found.Value.Instance, found.Value.Kiosk);
        }
    }

    /// <summary>Forgets every session (and so every token) of one kiosk.</summary>
    public int Unpair(string instanceId, string kioskId)
    {
        lock (_gate)
        {
            var gone = _sessions.Values.Where(s => s.InstanceId == instanceId && s.KioskId == kioskId).ToList();
            foreach (var s in gone)
            {
                _sessions.Remove(s.Id);
                _byRefreshToken.Remove(s.RefreshToken);
            }
            return gone.Count;
        }
    }

    TokenIssue Issue(CloudConfig config, Session session, InstanceConfig inst, KioskConfig kiosk)
    {
        var now = DateTimeOffset.UtcNow;
        var exp = now.AddSeconds(config.AccessTokenLifetimeSeconds);
        var payload = new JsonObject
        {
            ["sub"] = kiosk.Id,
            ["kioskId"] = kiosk.Id,
            ["instanceId"] = inst.Id,
            ["kioskName"] = kiosk.Name,
            ["instanceName"] = inst.Name,
            ["groupId"] = kiosk.GroupId,
            ["sid"] = session.Id,
            ["iat"] = now.ToUnixTimeSeconds(),
            ["exp"] = exp.ToUnixTimeSeconds(),
        };
        session.RefreshToken = RandomToken(32);
        _byRefreshToken[session.RefreshToken] = session;
        return new TokenIssue(Jwt.Sign(payload, config.JwtSecret), session.RefreshToken,
            DateTimeOffset.FromUnixTimeSeconds(exp.ToUnixTimeSeconds()).UtcDateTime, inst, kiosk);
    }

    /// <summary>The claims of a bearer token whose signature, expiry and session are all good; else null.</summary>
    public JsonObject? ValidateBearer(string? authorization)
    {
        if (authorization == null || !authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return null;
        var claims = Jwt.Verify(authorization["Bearer ".Length..].Trim(), Config.JwtSecret);
        if (claims == null) return null;
        lock (_gate)
            return claims["sid"]?.GetValue<string>() is { } sid && _sessions.ContainsKey(sid) ? claims : null;
    }

    static string RandomToken(int bytes) => Jwt.B64Url(RandomNumberGenerator.GetBytes(bytes));
}

public static class Jwt
{
    public static string B64Url(byte[] data) => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    static byte[] FromB64Url(string s)
    {
        s = s.Replace('-', '+').Replace('_', '/');
        return Convert.FromBase64String(s + new string('=', (4 - s.Length % 4) % 4));
    }

    static byte[] Mac(string secret, string signingInput) =>
        HMACSHA256.HashData(Encoding.UTF8.GetBytes(secret), Encoding.ASCII.GetBytes(signingInput));

    public static string Sign(JsonObject payload, string secret)
    {
        var head = B64Url(Encoding.UTF8.GetBytes("""{"alg":"HS256","typ":"JWT"}"""));
        var body = B64Url(Encoding.UTF8.GetBytes(payload.ToJsonString()));
        return $"{head}.{body}.{B64Url(Mac(secret, head + "." + body))}";
    }

    public static JsonObject? Verify(string token, string secret)
    {
        try
        {
            var parts = token.Split('.');
            if (parts.Length != 3) return null;
            if (JsonNode.Parse(FromB64Url(parts[0]))?["alg"]?.GetValue<string>() != "HS256") return null;
            if (!CryptographicOperations.FixedTimeEquals(FromB64Url(parts[2]), Mac(secret, parts[0] + "." + parts[1]))) return null;
            var claims = JsonNode.Parse(FromB64Url(parts[1])) as JsonObject;
            var exp = claims?["exp"]?.GetValue<long>() ?? 0;
            return exp > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? claims : null;
        }
        catch (Exception ex) when (ex is FormatException or JsonException or InvalidOperationException)
        {
            return null;
        }
    }
}
