using Microsoft.Data.Sqlite;
using VelreRia.Helpers;
using VelreRia.Models;
using VelreRia.Services;

namespace VelreRia.Tests;

public class AppTilesTests
{
    /// <summary>
    /// The test profile's local database, which the second test writes rows into directly,
    /// bypassing the service.
    /// </summary>
    private static string DatabasePath => Path.Combine(TestProfile.VelreRiaFolder, "Database", "VelreRia.db");

    /// <summary>
    /// The tests share one profile database, so each test empties Apps first; otherwise the Single,
    /// Empty and Count checks would also see other tests' rows.
    /// </summary>
    private static async Task ClearAppsAsync(AppTileService service)
    {
        foreach (var tile in await service.GetAllAppTilesAsync())
        {
            await service.DeleteAppTileAsync(tile.Id);
        }
    }

    [Fact]
    public async Task TilesAreCreatedReadUpdatedAndDeletedInTheLocalAppsTable()
    {
        var service = new AppTileService();
        await ClearAppsAsync(service);

        var id = await service.CreateAppTileAsync(new AppTile
        {
            Name = "Intranet",
            Type = "Browser",
            TileSize = "Medium",
            TileBackground = "#0078D4",
            TileIcon = "&#xE774;",
            Command = "https://intranet.example/",
            DisplayOrder = 1,
            IsActive = true
        });
        Assert.True(id > 0);

        var stored = await service.GetAppTileByIdAsync(id);
        Assert.NotNull(stored);
        Assert.Equal(("Intranet", "Browser", "Medium", "#0078D4", "https://intranet.example/", 1, true),
            (stored.Name, stored.Type, stored.TileSize, stored.TileBackground, stored.Command, stored.DisplayOrder, stored.IsActive));
        Assert.Equal("\uE774", stored.TileIcon);
        Assert.Equal("&#xE774;", stored.TileIconForEditing);

        stored.Name = "Intranet home";
        stored.IsActive = false;
        Assert.True(await service.UpdateAppTileAsync(stored));
        // An inactive tile drops out of the active list but is still returned by
        // GetAllAppTilesAsync.
        Assert.Empty(await service.GetActiveAppTilesAsync());
        Assert.Equal("Intranet home", Assert.Single(await service.GetAllAppTilesAsync()).Name);

        Assert.True(await service.DeleteAppTileAsync(id));
        Assert.Null(await service.GetAppTileByIdAsync(id));
        // Once the row is gone, both delete and update report false instead of throwing.
        Assert.False(await service.DeleteAppTileAsync(id));
        Assert.False(await service.UpdateAppTileAsync(stored));
    }

    [Fact]
    public async Task RowsWrittenTheWayTheContentSyncWritesThemAreReadAsActiveTilesInDisplayOrder()
    {
        var service = new AppTileService();
        // Makes sure the Apps table exists before the raw INSERT below; any default tiles it adds
        // are then cleared.
        await service.InitializeDefaultTilesAsync();
        await ClearAppsAsync(service);

        // The statement and value forms of KioskService.SyncAppsTableAsync.
        using (var connection = new SqliteConnection($"Data Source={DatabasePath}"))
        {
            await connection.OpenAsync();
            var insert = connection.CreateCommand();
            insert.CommandText = @"
                INSERT INTO Apps (Id, Name, Type, TileSize, TileBackground, TileIcon, Command, DisplayOrder, IsActive, CreatedAt, UpdatedAt)
                VALUES (@Id, @Name, @Type, @TileSize, @TileBackground, @TileIcon, @Command, @DisplayOrder, @IsActive, @CreatedAt, @UpdatedAt)";
            // Inserted out of order (2, 0, 1) with the inactive row in between, so the read must
            // both filter and sort.
            foreach (var (appId, name, order, isActive) in new[] { (40, "Second", 2, true), (41, "Hidden", 0, false), (42, "First", 1, true) })
            {
                insert.Parameters.Clear();
                insert.Parameters.AddWithValue("@Id", appId);
                insert.Parameters.AddWithValue("@Name", name);
                insert.Parameters.AddWithValue("@Type", "RSSReader");
                insert.Parameters.AddWithValue("@TileSize", "Small");
                // A NULL background has to come back as null, not as an empty string.
                insert.Parameters.AddWithValue("@TileBackground", DBNull.Value);
                insert.Parameters.AddWithValue("@TileIcon", "\uE8A1");
                insert.Parameters.AddWithValue("@Command", "https://news.example/feed.xml");
                insert.Parameters.AddWithValue("@DisplayOrder", order);
                insert.Parameters.AddWithValue("@IsActive", isActive);
                // Timestamps are stored as text, such as "2025-06-02 09:45:00", and must parse
                // back into the same DateTime.
                insert.Parameters.AddWithValue("@CreatedAt", new DateTime(2025, 6, 1, 8, 30, 0).ToString("yyyy-MM-dd HH:mm:ss"));
                insert.Parameters.AddWithValue("@UpdatedAt", new DateTime(2025, 6, 2, 9, 45, 0).ToString("yyyy-MM-dd HH:mm:ss"));
                await insert.ExecuteNonQueryAsync();
            }
        }

        var active = await service.GetActiveAppTilesAsync();

        Assert.Equal(new[] { "First", "Second" }, active.Select(tile => tile.Name));
        Assert.Equal(new DateTime(2025, 6, 2, 9, 45, 0), active[0].UpdatedAt);
        Assert.Null(active[0].TileBackground);
        Assert.True(active[0].IsGlyphIcon);
        Assert.Equal(3, (await service.GetAllAppTilesAsync()).Count);
    }

    /// <summary>
    /// Columns: type, command, expected page URI and expected feed URI. The type matches regardless
    /// of case and the command is trimmed. Only absolute http or https commands count, and an
    /// unknown type yields neither.
    /// </summary>
    [Theory]
    [InlineData("Browser", "https://intranet.example/start", "https://intranet.example/start", null)]
    [InlineData("browser", " http://127.0.0.1:8080/ ", "http://127.0.0.1:8080/", null)]
    [InlineData("RSSReader", "https://news.example/feed.xml", null, "https://news.example/feed.xml")]
    [InlineData("Browser", "intranet.example", null, null)]
    [InlineData("Browser", "file:///etc/hosts", null, null)]
    [InlineData("Browser", null, null, null)]
    [InlineData("RSSReader", "", null, null)]
    [InlineData("Application", "https://intranet.example/", null, null)]
    [InlineData("1", "https://news.example/feed.xml", null, null)]
    [InlineData(null, "https://intranet.example/", null, null)]
    public void ATileOpensItsCommandAsAPageOrAFeedByItsType(string? type, string? command, string? page, string? feed)
    {
        // Type is not nullable; the ! lets the null-type case through.
        var tile = new AppTile { Name = "Tile", Type = type!, Command = command };

        Assert.Equal(page, AppTileTypeHelper.GetBrowserUri(tile)?.AbsoluteUri);
        Assert.Equal(feed, AppTileTypeHelper.GetFeedUri(tile)?.AbsoluteUri);
    }
}
