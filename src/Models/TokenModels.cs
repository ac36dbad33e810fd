using System.Text.Json.Serialization;

namespace VelreRia.Models;

/// <summary>
/// Body of POST /v1/account/token: a device code ("device_code") or a refresh token ("refresh_token").
/// </summary>
public class TokenRequest
{
    [JsonPropertyName("grantType")]
    public string GrantType { get; set; } = string.Empty;

    [JsonPropertyName("code")]
    public string Code { get; set; } = string.Empty;
}

public class TokenResponse
{
    [JsonPropertyName("token")]
    public string Token { get; set; } = string.Empty;

    [JsonPropertyName("refreshToken")]
    public string RefreshToken { get; set; } = string.Empty;

    /// <summary>
    /// System.Text.Json sets the DateTime Kind from the text: Utc for a trailing Z, Local for an
    /// offset, Unspecified for neither.
    /// </summary>
    [JsonPropertyName("expiration")]
    public DateTime Expiration { get; set; }

    /// <summary>
    /// These are nullable, so an answer that omits them leaves null. A missing groupId stays null
    /// rather than 0.
    /// </summary>
    [JsonPropertyName("kioskId")]
    public string? KioskId { get; set; }

    [JsonPropertyName("instanceId")]
    public string? InstanceId { get; set; }

    [JsonPropertyName("kioskName")]
    public string? KioskName { get; set; }

    [JsonPropertyName("instanceName")]
    public string? InstanceName { get; set; }

    [JsonPropertyName("groupId")]
    public int? GroupId { get; set; }
}

public class TokenErrorResponse
{
    [JsonPropertyName("error")]
    public string Error { get; set; } = string.Empty;
}

public class KioskInfo
{
    /// <summary>
    /// There is no JsonPropertyName here, so the property names are the JSON keys under the
    /// serializer's naming options.
    /// </summary>
    public string KioskId { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Location { get; set; } = string.Empty;
    public string Version { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
}

public class KiosksGroup
{
    /// <summary>
    /// The JSON key is idKioskGroup, not the groupId used by TokenResponse.
    /// </summary>
    [JsonPropertyName("idKioskGroup")]
    public int IdKioskGroup { get; set; }
}
