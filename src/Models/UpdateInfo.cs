namespace VelreRia.Models;

/// <summary>
/// versions/latest.json of the update feed (read case-insensitively).
/// </summary>
public class BlobUpdateInfo
{
    public string Version { get; set; } = "";
    public DateTime ReleaseDate { get; set; }
    public string Channel { get; set; } = "stable";
    public Dictionary<string, PlatformInfo> Platforms { get; set; } = new();
}

/// <summary>
/// versions/{version}/info.json of the update feed.
/// </summary>
public class UpdateInfo
{
    public string Version { get; set; } = "";
    public DateTime ReleaseDate { get; set; }
    public string Channel { get; set; } = "stable";
    public string Description { get; set; } = "";
    public List<string> Features { get; set; } = new();
    public string ReleaseNotes { get; set; } = "";
    public Dictionary<string, PlatformInfo> SupportedPlatforms { get; set; } = new();
}

/// <summary>
/// The package of one platform: where to download it, its size and SHA-256 checksum.
/// </summary>
public class PlatformInfo
{
    public string Version { get; set; } = "";
    public string DownloadUrl { get; set; } = "";
    public long FileSize { get; set; }
    public string Checksum { get; set; } = "";
    public bool IsMandatory { get; set; }
    public string MinimumVersion { get; set; } = "";
    public bool IsPartialUpdate { get; set; }
    public string UpdateType { get; set; } = "full";
}
