using System.Globalization;
using Microsoft.Data.Sqlite;
using Serilog;
using VelreRia.Models;

namespace VelreRia.Services;

/// <summary>
/// The app tiles in the Apps table of the local Database/VelreRia.db, the table the content sync
/// replaces (KioskService.SyncAppsTableAsync). Dates are stored as 'yyyy-MM-dd HH:mm:ss' text and
/// icons in their database form (TileIconForDatabase), as the sync does.
/// </summary>
public class AppTileService : IAppTileService
{
    private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

    private const string SelectColumns =
        "SELECT Id, Name, Type, TileSize, TileBackground, TileIcon, Command, DisplayOrder, IsActive, CreatedAt, UpdatedAt FROM Apps";

    /// <summary>
    /// Equal DisplayOrder values fall back to Id, so the order is stable. Any error is logged and
    /// gives an empty list, the same as having no tiles.
    /// </summary>
    public async Task<List<AppTile>> GetActiveAppTilesAsync()
    {
        try
        {
            using var connection = await OpenConnectionAsync();
            var command = connection.CreateCommand();
            command.CommandText = $"{SelectColumns} WHERE IsActive = 1 ORDER BY DisplayOrder, Id";
            return await ReadTilesAsync(command);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Could not read the active app tiles");
            return new List<AppTile>();
        }
    }

    /// <summary>
    /// Every tile, active or not, in the same order as the active list.
    /// </summary>
    public async Task<List<AppTile>> GetAllAppTilesAsync()
    {
        try
        {
            using var connection = await OpenConnectionAsync();
            var command = connection.CreateCommand();
            command.CommandText = $"{SelectColumns} ORDER BY DisplayOrder, Id";
            return await ReadTilesAsync(command);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Could not read the app tiles");
            return new List<AppTile>();
        }
    }

    /// <summary>
    /// Null for an unknown id as well as for a read error.
    /// </summary>
    public async Task<AppTile?> GetAppTileByIdAsync(int id)
    {
        try
        {
            using var connection = await OpenConnectionAsync();
            var command = connection.CreateCommand();
            command.CommandText = $"{SelectColumns} WHERE Id = @Id";
            command.Parameters.AddWithValue("@Id", id);
            return (await ReadTilesAsync(command)).FirstOrDefault();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Could not read app tile {Id}", id);
            return null;
        }
    }

    /// <summary>
    /// Returns 0 when the tile could not be stored.
    /// </summary>
    public async Task<int> CreateAppTileAsync(AppTile appTile)
    {
        try
        {
            using var connection = await OpenConnectionAsync();
            // One timestamp serves both CreatedAt and UpdatedAt, so a new row has them equal.
            var now = DateTime.Now;
            var command = connection.CreateCommand();
            // last_insert_rowid() in the same command on the same connection returns the new row's
            // Id.
            command.CommandText = @"
                INSERT INTO Apps (Name, Type, TileSize, TileBackground, TileIcon, Command, DisplayOrder, IsActive, CreatedAt, UpdatedAt)
                VALUES (@Name, @Type, @TileSize, @TileBackground, @TileIcon, @Command, @DisplayOrder, @IsActive, @CreatedAt, @UpdatedAt);
                SELECT last_insert_rowid();";
            AddTileParameters(command, appTile, now);
            command.Parameters.AddWithValue("@CreatedAt", now.ToString(DateFormat, CultureInfo.InvariantCulture));
            // ExecuteScalar returns the rowid as a long, which is narrowed to int here.
            var id = Convert.ToInt32(await command.ExecuteScalarAsync());
            Log.Information("App tile {Id} '{Name}' created", id, appTile.Name);
            return id;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Could not create app tile '{Name}'", appTile.Name);
            // AUTOINCREMENT ids start at 1, so 0 cannot be a real id.
            return 0;
        }
    }

    /// <summary>
    /// CreatedAt is not touched. Returns false when no row has the tile's Id, as well as on error.
    /// </summary>
    public async Task<bool> UpdateAppTileAsync(AppTile appTile)
    {
        try
        {
            using var connection = await OpenConnectionAsync();
            var command = connection.CreateCommand();
            command.CommandText = @"
                UPDATE Apps SET Name = @Name, Type = @Type, TileSize = @TileSize, TileBackground = @TileBackground,
                    TileIcon = @TileIcon, Command = @Command, DisplayOrder = @DisplayOrder, IsActive = @IsActive,
                    UpdatedAt = @UpdatedAt
                WHERE Id = @Id";
            AddTileParameters(command, appTile, DateTime.Now);
            command.Parameters.AddWithValue("@Id", appTile.Id);
            return await command.ExecuteNonQueryAsync() > 0;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Could not update app tile {Id}", appTile.Id);
            return false;
        }
    }

    /// <summary>
    /// Returns false when no row had that id.
    /// </summary>
    public async Task<bool> DeleteAppTileAsync(int id)
    {
        try
        {
            using var connection = await OpenConnectionAsync();
            var command = connection.CreateCommand();
            command.CommandText = "DELETE FROM Apps WHERE Id = @Id";
            command.Parameters.AddWithValue("@Id", id);
            return await command.ExecuteNonQueryAsync() > 0;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Could not delete app tile {Id}", id);
            return false;
        }
    }

    /// <summary>
    /// Creates the Apps table when it is missing. No tile rows are added: the tiles come from the
    /// content sync or the Apps page.
    /// </summary>
    public async Task InitializeDefaultTilesAsync()
    {
        try
        {
            // Opening the connection runs CREATE TABLE IF NOT EXISTS. The connection is then
            // disposed at once.
            using var connection = await OpenConnectionAsync();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Could not create the Apps table");
        }
    }

    /// <summary>
    /// Opens the local database, creating its folder, file and Apps table when they are missing.
    /// </summary>
    private static async Task<SqliteConnection> OpenConnectionAsync()
    {
        // Every call opens a fresh connection and re-runs the create statement. The caller owns
        // the connection and must dispose it.
        var baseFolder = await ProfileService.GetBaseFolderAsync();
        var databaseFolder = Path.Combine(baseFolder.Path, "Database");
        // Does nothing when the folder already exists.
        Directory.CreateDirectory(databaseFolder);

        var connection = new SqliteConnection($"Data Source={Path.Combine(databaseFolder, "VelreRia.db")}");
        await connection.OpenAsync();

        var createCommand = connection.CreateCommand();
        createCommand.CommandText = @"
            CREATE TABLE IF NOT EXISTS Apps (
                Id INTEGER PRIMARY KEY AUTOINCREMENT,
                Name TEXT NOT NULL,
                Type TEXT NOT NULL,
                TileSize TEXT NOT NULL,
                TileBackground TEXT,
                TileIcon TEXT,
                Command TEXT,
                DisplayOrder INTEGER NOT NULL DEFAULT 0,
                IsActive INTEGER NOT NULL DEFAULT 1,
                CreatedAt TEXT NOT NULL,
                UpdatedAt TEXT NOT NULL
            )";
        await createCommand.ExecuteNonQueryAsync();
        return connection;
    }

    private static void AddTileParameters(SqliteCommand command, AppTile appTile, DateTime updatedAt)
    {
        // Null text becomes an empty string for the NOT NULL columns and DBNull for the nullable
        // ones.
        command.Parameters.AddWithValue("@Name", appTile.Name ?? string.Empty);
        command.Parameters.AddWithValue("@Type", appTile.Type ?? string.Empty);
        command.Parameters.AddWithValue("@TileSize", appTile.TileSize ?? string.Empty);
        command.Parameters.AddWithValue("@TileBackground", appTile.TileBackground ?? (object)DBNull.Value);
        command.Parameters.AddWithValue("@TileIcon", appTile.TileIconForDatabase);
        command.Parameters.AddWithValue("@Command", appTile.Command ?? (object)DBNull.Value);
        command.Parameters.AddWithValue("@DisplayOrder", appTile.DisplayOrder);
        // Microsoft.Data.Sqlite stores a bool as 1 or 0, which matches the IsActive = 1 filter.
        command.Parameters.AddWithValue("@IsActive", appTile.IsActive);
        // Invariant culture keeps the stored text parseable whatever the current locale.
        command.Parameters.AddWithValue("@UpdatedAt", updatedAt.ToString(DateFormat, CultureInfo.InvariantCulture));
    }

    private static async Task<List<AppTile>> ReadTilesAsync(SqliteCommand command)
    {
        var tiles = new List<AppTile>();
        using var reader = await command.ExecuteReaderAsync();
        while (await reader.ReadAsync())
        {
            // Ordinals follow the column order of SelectColumns, so a change there must be
            // mirrored here. A NULL in a NOT NULL column or an unparseable date throws, and the
            // caller then returns nothing for the whole read.
            var tile = new AppTile
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1),
                Type = reader.GetString(2),
                TileSize = reader.GetString(3),
                TileBackground = reader.IsDBNull(4) ? null : reader.GetString(4),
                TileIcon = reader.IsDBNull(5) ? null : reader.GetString(5),
                Command = reader.IsDBNull(6) ? null : reader.GetString(6),
                DisplayOrder = reader.GetInt32(7),
                IsActive = reader.GetBoolean(8),
                CreatedAt = DateTime.Parse(reader.GetString(9), CultureInfo.InvariantCulture),
                UpdatedAt = DateTime.Parse(reader.GetString(10), CultureInfo.InvariantCulture)
            };
            // Runs after the initializer has set TileIcon from the row.
            tile.InitializeOriginalTileIcon();
            tiles.Add(tile);
        }

        return tiles;
    }
}
