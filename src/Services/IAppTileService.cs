/*
 * Reads, creates, updates and deletes AppTile records by integer id, lists active tiles apart from
 * all tiles, and can seed default tiles.
 */
using VelreRia.Models;

namespace VelreRia.Services;

public interface IAppTileService
{
    Task<List<AppTile>> GetActiveAppTilesAsync();
    Task<List<AppTile>> GetAllAppTilesAsync();
    Task<AppTile?> GetAppTileByIdAsync(int id);
    Task<int> CreateAppTileAsync(AppTile appTile);
    Task<bool> UpdateAppTileAsync(AppTile appTile);
    Task<bool> DeleteAppTileAsync(int id);
    Task InitializeDefaultTilesAsync();
}
