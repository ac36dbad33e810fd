/*
 * Defines the JSON contracts and local records for pairing a kiosk with a cloud service. These
 * cover request and response shapes for code pairing, status checks and a device-code flow, plus
 * PairingData, which stores tokens and pairing results, and ContentSources, which builds API URLs
 * and a small legacy XML profile from instance and kiosk ids. Most wire types map camelCase JSON
 * names through JsonPropertyName attributes; PairingStatusRequest, PairingData and ContentSources
 * have none, so their JSON names follow the serializer options in use. The logic sits in computed
 * validity and expiry checks and in string builders that insert ids verbatim.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace VelreRia.Models;

public class PairingRequest
{
    [JsonPropertyName("pairingCode")]
    public string PairingCode { get; set; } = string.Empty;

    [JsonPropertyName("hardwareFingerprint")]
    public string HardwareFingerprint { get; set; } = string.Empty;

    [JsonPropertyName("computerName")]
    public string ComputerName { get; set; } = string.Empty;

    [JsonPropertyName("operatingSystem")]
    public string OperatingSystem { get; set; } = string.Empty;
}

public class PairingResponse
{
    [JsonPropertyName("kioskId")]
    public string KioskId { get; set; } = string.Empty;

    [JsonPropertyName("kioskName")]
    public string KioskName { get; set; } = string.Empty;

    [JsonPropertyName("instanceId")]
    public string InstanceId { get; set; } = string.Empty;

    [JsonPropertyName("instanceName")]
    public string InstanceName { get; set; } = string.Empty;

    [JsonPropertyName("groupId")]
    public int GroupId { get; set; }

    [JsonPropertyName("groupName")]
    public string GroupName { get; set; } = string.Empty;

    [JsonPropertyName("externalId")]
    public string ExternalId { get; set; } = string.Empty;

    [JsonPropertyName("pairingLicense")]
    public string PairingLicense { get; set; } = string.Empty;

    [JsonPropertyName("hardwareFingerprint")]
    public string HardwareFingerprint { get; set; } = string.Empty;

    [JsonPropertyName("computerName")]
    public string ComputerName { get; set; } = string.Empty;

    [JsonPropertyName("pairedAt")]
    public DateTime PairedAt { get; set; }

    [JsonPropertyName("isActive")]
    public bool IsActive { get; set; }
}

public class PairingStatusResponse
{
    [JsonPropertyName("isPaired")]
    public bool IsPaired { get; set; }

    [JsonPropertyName("isActive")]
    public bool IsActive { get; set; }

    [JsonPropertyName("kioskId")]
    public string KioskId { get; set; } = string.Empty;

    [JsonPropertyName("kioskName")]
    public string KioskName { get; set; } = string.Empty;

    [JsonPropertyName("instanceId")]
    public string InstanceId { get; set; } = string.Empty;

    [JsonPropertyName("instanceName")]
    public string InstanceName { get; set; } = string.Empty;

    [JsonPropertyName("groupId")]
    public int GroupId { get; set; }

    [JsonPropertyName("groupName")]
    public string GroupName { get; set; } = string.Empty;

    [JsonPropertyName("externalId")]
    public string ExternalId { get; set; } = string.Empty;

    [JsonPropertyName("computerName")]
    public string ComputerName { get; set; } = string.Empty;

    [JsonPropertyName("operatingSystem")]
    public string OperatingSystem { get; set; } = string.Empty;

    [JsonPropertyName("pairedAt")]
    public DateTime PairedAt { get; set; }

    /// <summary>
    /// Computed and get-only, so deserialization never sets it. A kiosk that is paired but inactive
    /// reports false.
    /// </summary>
    public bool IsValid => IsPaired && IsActive;
}

/// <summary>
/// Has no JsonPropertyName attributes, unlike its neighbours, so the property names sent depend on
/// the serializer's naming policy.
/// </summary>
public class PairingStatusRequest
{
    public string PairingLicense { get; set; } = string.Empty;
    public string HardwareFingerprint { get; set; } = string.Empty;
}

// Device Code Flow models
public class DeviceCodeRequest
{
    [JsonPropertyName("clientId")]
    public string? ClientId { get; set; }

    [JsonPropertyName("hardwareFingerprint")]
    public string HardwareFingerprint { get; set; } = string.Empty;

    [JsonPropertyName("computerName")]
    public string ComputerName { get; set; } = string.Empty;

    [JsonPropertyName("operatingSystem")]
    public string OperatingSystem { get; set; } = string.Empty;

    [JsonPropertyName("scope")]
    public List<string>? Scope { get; set; }
}

public class DeviceCodeResponse
{
    [JsonPropertyName("deviceCode")]
    public string DeviceCode { get; set; } = string.Empty;

    [JsonPropertyName("userCode")]
    public string UserCode { get; set; } = string.Empty;

    [JsonPropertyName("verificationUri")]
    public string VerificationUri { get; set; } = string.Empty;

    [JsonPropertyName("verificationUriComplete")]
    public string VerificationUriComplete { get; set; } = string.Empty;

    [JsonPropertyName("expiresIn")]
    public int ExpiresIn { get; set; } // seconds

    [JsonPropertyName("interval")]
    public int Interval { get; set; } // seconds
}

// Response models for kiosk data polling
public class KioskDataResponse
{
    [JsonPropertyName("kiosksGroup")]
    public KiosksGroup? KiosksGroup { get; set; }
}

/// <summary>
/// Locally stored pairing state. It holds both the newer AccessToken and the obsolete
/// PairingLicense, and IsPaired reads only AccessToken.
/// </summary>
public class PairingData
{
    public string AccessToken { get; set; } = string.Empty;
    public string RefreshToken { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to construction time. IsTokenExpired treats anything within five minutes of now as
    /// expired: a token with 4 minutes left reads as expired, one with 6 minutes left does not, and
    /// a fresh instance reads as expired.
    /// </summary>
    public DateTime TokenExpiration { get; set; } = DateTime.UtcNow;
    
    // Backward compatibility
    [Obsolete("Use AccessToken instead")]
    public string PairingLicense { get; set; } = string.Empty;
    
    public int GroupId { get; set; }
    public string HardwareFingerprint { get; set; } = string.Empty;
    /// <summary>
    /// A stored flag, not a computed one. IsPaired requires it together with a non-empty
    /// AccessToken but does not consider token expiry.
    /// </summary>
    public bool IsValid { get; set; }
    public KioskInfo KioskInfo { get; set; } = new();
    public DateTime PairedDate { get; set; } = DateTime.UtcNow;
    public string InstanceId { get; set; } = string.Empty;
    
    /// <summary>
    /// Check if current token is valid for API calls
    /// </summary>
    public bool IsTokenExpired => TokenExpiration <= DateTime.UtcNow.AddMinutes(5); // 5 min buffer
    
    /// <summary>
    /// Check if pairing data indicates successful pairing
    /// </summary>
    public bool IsPaired => !string.IsNullOrEmpty(AccessToken) && IsValid;
}

/// <summary>
/// IsValid requires InstanceId, KioskId and AccessToken all to be non-empty. The URL and XML
/// builders do not check it and produce empty segments when ids are missing.
/// </summary>
public class ContentSources
{
    /// <summary>Instance ID for constructing API URLs</summary>
    public string InstanceId { get; set; } = string.Empty;
    
    /// <summary>Kiosk ID from pairing</summary>
    public string KioskId { get; set; } = string.Empty;
    
    /// <summary>Access token for API authentication</summary>
    public string AccessToken { get; set; } = string.Empty;
    
    /// <summary>Legacy pairing license (for backward compatibility)</summary>
    [Obsolete("Use AccessToken instead")]
    public string PairingLicense { get; set; } = string.Empty;
    
    /// <summary>Construct the programmatic content URL for a specific provider</summary>
    public string GetProgrammaticContentUrl(string programmaticId)
    {
        // InstanceId fills both the instance segment and the playlist segment. The ids and
        // programmaticId are inserted verbatim, with no URL escaping.
        return $"https://api.signage-cloud.example/v1/instances/{InstanceId}/digitalsignage/playlists/{InstanceId}/kiosks/{KioskId}/providers/{programmaticId}/content";
    }
    
    /// <summary>Construct the impression tracking URL for content items</summary>
    public string GetImpressionUrl(string contentId)
    {
        // contentId is inserted verbatim, and the returned string ends with the ots query
        // parameter left empty.
        return $"https://api.signage-cloud.example/v1/instances/{InstanceId}/digitalsignage/kiosks/{KioskId}/content/{contentId}/impression?ots=";
    }
    
    /// <summary>Get XML profile content for legacy compatibility</summary>
    public string GetLegacyProfileXml()
    {
        // Ids are placed between the tags without XML escaping; FromLegacyProfileXml reads the
        // same two tags back.
        return $@"<?xml version=""1.0"" encoding=""utf-8""?>
<xml>
<IDSubscription>{InstanceId}</IDSubscription>
<IDMachine>{KioskId}</IDMachine>
</xml>";
    }
    
    /// <summary>Create from legacy XML profile content</summary>
    public static ContentSources FromLegacyProfileXml(string xmlContent)
    {
        // A missing tag yields an empty id rather than an error.
        var instanceId = ExtractValue(xmlContent, "IDSubscription");
        var kioskId = ExtractValue(xmlContent, "IDMachine");
        
        // AccessToken is left empty, so the result's IsValid stays false until a caller sets a
        // token.
        return new ContentSources
        {
            InstanceId = instanceId,
            KioskId = kioskId,
            PairingLicense = string.Empty // Legacy compatibility
        };
    }
    
    /// <summary>
    /// A plain substring search, not an XML parser: it finds the first exact open tag, then the
    /// next close tag after it. Example: for &lt;IDMachine&gt;42&lt;/IDMachine&gt;, the start index
    /// moves past the 11-character open tag and the substring up to the close tag is 42. A tag with
    /// attributes is not matched, and whitespace inside the tags is kept.
    /// </summary>
    private static string ExtractValue(string xml, string tagName)
    {
        var startTag = $"<{tagName}>";
        var endTag = $"</{tagName}>";
        var startIndex = xml.IndexOf(startTag);
        if (startIndex == -1) return string.Empty;
        
        startIndex += startTag.Length;
        var endIndex = xml.IndexOf(endTag, startIndex);
        if (endIndex == -1) return string.Empty;
        
        return xml.Substring(startIndex, endIndex - startIndex);
    }
    
    /// <summary>Check if we have the required data to fetch content</summary>
    public bool IsValid => !string.IsNullOrEmpty(InstanceId) && 
                         !string.IsNullOrEmpty(KioskId) && 
                         !string.IsNullOrEmpty(AccessToken);
}
