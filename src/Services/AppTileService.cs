using VelreRia.Models;

namespace VelreRia.Services;

public class AppTileService : IAppTileService
{
    public Task<List<AppTile>> GetActiveAppTilesAsync() => Task.FromResult(new List<AppTile>());
    public Task<List<AppTile>> GetAllAppTilesAsync() => Task.FromResult(new List<AppTile>());
    public Task<AppTile?> GetAppTileByIdAsync(int id) => Task.FromResult<AppTile?>(null);
    public Task<int> CreateAppTileAsync(AppTile appTile) => Task.FromResult(0);
    public Task<bool> UpdateAppTileAsync(AppTile appTile) => Task.FromResult(false);
    public Task<bool> DeleteAppTileAsync(int id) => Task.FromResult(false);
    public Task InitializeDefaultTilesAsync() => Task.CompletedTask;
}
