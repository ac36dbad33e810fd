using Microsoft.Data.Sqlite;
using VelreRia.Services;

namespace VelreRia.Tests;

/// <summary>
/// The content sync against the stand-in's content folder for the paired kiosk's instance and group.
/// </summary>
public class ContentSyncTests
{
    /// <summary>
    /// Every call pairs another kiosk; its cloud folder is ContentFolder/InstanceId/GroupId, and
    /// Media and Database are created there so the tests can publish into them.
    /// </summary>
    internal static async Task<(KioskService Service, string CloudFolder)> PairedKioskAsync()
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        var pairing = await CloudStandIn.PairAsync(kioskService);
        await new AppTileService().InitializeDefaultTilesAsync();
        var cloudFolder = Path.Combine(CloudStandIn.ContentFolder, pairing.InstanceId, pairing.GroupId.ToString());
        Directory.CreateDirectory(Path.Combine(cloudFolder, "Media"));
        Directory.CreateDirectory(Path.Combine(cloudFolder, "Database"));
        return (kioskService, cloudFolder);
    }

    /// <summary>
    /// Each value becomes both src and value of one media entry, with a duration of 3.
    /// </summary>
    internal static void PublishPlaylist(string cloudFolder, params string[] values) =>
        File.WriteAllText(Path.Combine(cloudFolder, "Media", "playlist.wpl"),
            "<?wpl version=\"1.0\"?>\n<smil>\n<body>\n<seq>\n"
            + string.Concat(values.Select(v => $"<media src=\"{v}\" value=\"{v}\" duration=\"3\"/>\n"))
            + "</seq>\n</body>\n</smil>\n");

    private static void PublishDatabase(string cloudFolder)
    {
        var path = Path.Combine(cloudFolder, "Database", "velreria.db");
        // Removes the previous test's file, because CREATE TABLE on an existing Apps table would
        // fail.
        File.Delete(path);
        // Without pooling, the file is released when the connection is disposed, so the sync can
        // read it and the next File.Delete can remove it.
        using var connection = new SqliteConnection($"Data Source={path};Pooling=False");
        connection.Open();
        var command = connection.CreateCommand();
        command.CommandText = """
            CREATE TABLE Apps (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL, Type TEXT NOT NULL, TileSize TEXT NOT NULL,
                TileBackground TEXT, TileIcon TEXT, Command TEXT, DisplayOrder INTEGER NOT NULL, IsActive INTEGER NOT NULL,
                CreatedAt TEXT NOT NULL, UpdatedAt TEXT NOT NULL);
            INSERT INTO Apps VALUES (7, 'Web', 'Browser', 'Medium', NULL, NULL, 'https://example.org', 1, 1, '2026-01-01 10:00:00', '2026-01-01 10:00:00');
            INSERT INTO Apps VALUES (8, 'News', 'RSSReader', 'Large', NULL, NULL, 'https://example.org/feed', 2, 1, '2026-01-01 10:00:00', '2026-01-01 10:00:00');
            INSERT INTO Apps VALUES (9, 'Old', 'Browser', 'Small', NULL, NULL, 'https://example.net', 3, 0, '2026-01-01 10:00:00', '2026-01-01 10:00:00');
            """;
        // Row 9 is inactive; the test expects only Web and News after the sync.
        command.ExecuteNonQuery();
    }

    [Fact]
    public async Task StartupSyncBringsTheAppsThePlaylistAndItsMedia()
    {
        var (kioskService, cloudFolder) = await PairedKioskAsync();
        PublishDatabase(cloudFolder);
        // Only a few leading bytes; the test checks that the files arrive, not what they contain.
        File.WriteAllBytes(Path.Combine(cloudFolder, "Media", "first.png"), new byte[] { 137, 80, 78, 71 });
        File.WriteAllBytes(Path.Combine(cloudFolder, "Media", "second.mp4"), new byte[] { 0, 0, 0, 24 });
        PublishPlaylist(cloudFolder, "Media/first.png", "Media/second.mp4");
        var events = new List<string>();
        kioskService.ContentSyncStarted += (_, _) => events.Add("started");
        kioskService.ContentSyncCompleted += (_, success) => events.Add($"completed {success}");

        // The startup sync first asks the stand-in's connectivity check, then syncs.
        Assert.True(await kioskService.PerformStartupSyncAsync());

        // Exactly one start and one successful completion, in that order.
        Assert.Equal(new[] { "started", "completed True" }, events);
        var mediaFolder = (await ProfileService.GetMediaFolderAsync()).Path;
        // The local playlist must match the published one exactly.
        Assert.Equal(File.ReadAllText(Path.Combine(cloudFolder, "Media", "playlist.wpl")), File.ReadAllText(Path.Combine(mediaFolder, "playlist.wpl")));
        Assert.True(File.Exists(Path.Combine(mediaFolder, "first.png")));
        Assert.True(File.Exists(Path.Combine(mediaFolder, "second.mp4")));
        var apps = await new AppTileService().GetAllAppTilesAsync();
        Assert.Equal(new[] { "Web", "News" }, apps.Select(a => a.Name));
    }

    [Fact]
    public async Task MissingMediaFailsTheSyncAndKeepsTheOldPlaylist()
    {
        var (kioskService, cloudFolder) = await PairedKioskAsync();
        var localPlaylist = Path.Combine((await ProfileService.GetMediaFolderAsync()).Path, "playlist.wpl");
        File.WriteAllText(localPlaylist, "old playlist");
        // The playlist names a file that is not in the cloud's Media folder.
        PublishPlaylist(cloudFolder, "Media/absent.png");

        Assert.False(await kioskService.SyncContentAsync());

        Assert.Equal("old playlist", File.ReadAllText(localPlaylist));
        // A failed sync must not leave a temporary playlist behind either.
        Assert.False(File.Exists(localPlaylist + ".tmp"));
    }

    [Fact]
    public async Task SyncIsRefusedWhileAutoSyncIsOff()
    {
        var (kioskService, _) = await PairedKioskAsync();
        var settings = await kioskService.GetKioskSettingsAsync();
        settings.ContentSync.AutoSyncEnabled = false;
        await kioskService.SaveKioskSettingsAsync(settings);
        // The settings persist in the profile, so auto sync is turned back on even if the
        // assertion fails, and later tests don't inherit it off.
        try
        {
            Assert.False(await kioskService.SyncContentAsync());
        }
        finally
        {
            settings.ContentSync.AutoSyncEnabled = true;
            await kioskService.SaveKioskSettingsAsync(settings);
        }
    }
}
