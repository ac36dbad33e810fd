using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.Extensions.Logging.Abstractions;
using VelreRia.Models;
using VelreRia.Services;

namespace VelreRia.Tests;

public class UpdateTests
{
    /// <summary>
    /// Base of the downloadUrl values written into the published JSON.
    /// </summary>
    private const string FeedUrl = "https://lanrimex.blob.core.windows.net/kioskapp";

    /// <summary>Publishes a version on the stand-in's feed: latest.json, info.json and the zip.</summary>
    internal static void Publish(string version, byte[] package, string checksum)
    {
        // Layout is versions/latest.json, plus versions/<version>/ holding info.json and
        // package.zip.
        var folder = Path.Combine(CloudStandIn.UpdatesFolder, "versions", version);
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "package.zip"), package);
        var platform = new { version, downloadUrl = $"{FeedUrl}/versions/{version}/package.zip", fileSize = package.Length, checksum };
        // Each call overwrites latest.json, so the check sees the most recently published version.
        // latest.json uses "platforms" and info.json "supportedPlatforms".
        File.WriteAllText(Path.Combine(CloudStandIn.UpdatesFolder, "versions", "latest.json"),
            JsonSerializer.Serialize(new { version, releaseDate = DateTime.UtcNow, channel = "stable", platforms = new Dictionary<string, object> { ["win-x64"] = platform } }));
        File.WriteAllText(Path.Combine(folder, "info.json"),
            JsonSerializer.Serialize(new { version, releaseDate = DateTime.UtcNow, channel = "stable", supportedPlatforms = new Dictionary<string, object> { ["win-x64"] = platform } }));
    }

    [Theory]
    [InlineData("9.0.0.0", true)]
    [InlineData("1.0.0.0", false)]
    public async Task CheckFindsOnlyAVersionNewerThanTheProgram(string published, bool expected)
    {
        Publish(published, new byte[] { 1, 2, 3 }, "sha256:00");
        var service = new UpdateService(NullLogger<UpdateService>.Instance);

        var result = await service.CheckForUpdatesAsync();

        Assert.Null(result.ErrorMessage);
        Assert.Equal(expected, result.HasUpdate);
        // AvailableVersion is reported even when it is not newer. UpdateInfo must not name it in
        // that case.
        Assert.Equal(published, result.AvailableVersion);
        Assert.Equal(expected, result.UpdateInfo?.Version == published);
    }

    [Fact]
    public async Task ACheckThatCannotReadTheFeedEndsInErrorAndReportsCompletion()
    {
        // Without latest.json the feed cannot be read; the next Publish recreates it.
        File.Delete(Path.Combine(CloudStandIn.UpdatesFolder, "versions", "latest.json"));
        var service = new UpdateService(NullLogger<UpdateService>.Instance);
        UpdateCheckResult? completed = null;
        service.UpdateCheckCompleted += (_, result) => completed = result;

        var result = await service.CheckForUpdatesAsync();

        Assert.NotNull(result.ErrorMessage);
        Assert.Equal(UpdateStatus.Error, service.CurrentStatus);
        // The event must carry the very result object the call returns.
        Assert.Same(result, completed);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task DownloadKeepsOnlyAPackageWhoseSha256Matches(bool checksumMatches)
    {
        var package = RandomNumberGenerator.GetBytes(200_000);
        // The mismatching case hashes a single byte: well-formed hex of the right length, but not
        // the package's.
        var hash = Convert.ToHexString(SHA256.HashData(checksumMatches ? package : new byte[] { 0 }));
        // Separate versions, so one case's downloaded package cannot be found by the other's
        // IsUpdateDownloadedAsync.
        var version = checksumMatches ? "9.1.0.0" : "9.2.0.0";
        // Convert.ToHexString gives uppercase; the feed format is lowercase after a "sha256:"
        // prefix.
        Publish(version, package, "sha256:" + hash.ToLowerInvariant());
        var service = new UpdateService(NullLogger<UpdateService>.Instance);
        var check = await service.CheckForUpdatesAsync();

        var downloaded = await service.DownloadUpdateAsync(check.UpdateInfo!);

        Assert.Equal(checksumMatches, downloaded);
        Assert.Equal(checksumMatches, await service.IsUpdateDownloadedAsync(check.UpdateInfo!));
    }
}
