using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using VelreRia.Contracts.ViewModels;
using VelreRia.Models;
using VelreRia.Services;

namespace VelreRia.ViewModels;

/// <summary>
/// The Apps page: all app tiles of the local Apps table, and adding, editing and deleting them.
/// </summary>
public partial class AppsViewModel : ObservableRecipient, INavigationAware
{
    private readonly IAppTileService _appTileService;

    [ObservableProperty]
    private AppTile? editingTile;

    [ObservableProperty]
    private bool isEditing;

    [ObservableProperty]
    private string statusMessage = string.Empty;

    [ObservableProperty]
    private bool hasSelectedItems;

    public ObservableCollection<AppTile> AppTiles { get; } = new();

    public IReadOnlyList<string> TileTypes { get; } = Enum.GetNames<TileType>();

    public IReadOnlyList<string> TileSizes { get; } = new[] { "Small", "Medium", "Large" };

    public AppsViewModel(IAppTileService appTileService)
    {
        _appTileService = appTileService;
    }

    /// <summary>
    /// This is async void, so navigation does not wait for the load and exceptions from it do not
    /// reach the caller.
    /// </summary>
    public async void OnNavigatedTo(object parameter)
    {
        await LoadAppTilesAsync();
    }

    public void OnNavigatedFrom()
    {
    }

    private async Task LoadAppTilesAsync()
    {
        var tiles = await _appTileService.GetAllAppTilesAsync();

        AppTiles.Clear();
        foreach (var tile in tiles)
        {
            // Each loaded tile reports checkbox changes so HasSelectedItems follows the selection
            // without a rescan on every binding update.
            tile.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(AppTile.IsSelected))
                {
                    UpdateHasSelectedItems();
                }
            };
            AppTiles.Add(tile);
        }

        // This is recomputed after every reload; an empty list gives false.
        UpdateHasSelectedItems();
        StatusMessage = $"Loaded {AppTiles.Count} tiles";
    }

    private void UpdateHasSelectedItems()
    {
        HasSelectedItems = AppTiles.Any(tile => tile.IsSelected);
    }

    [RelayCommand]
    private void AddTile()
    {
        // Id stays 0, which SaveTileAsync reads as new. DisplayOrder puts the tile last: orders 1,
        // 2, 5 give 6, and an empty list starts at 1.
        EditingTile = new AppTile
        {
            Name = string.Empty,
            Type = nameof(TileType.Browser),
            TileSize = "Medium",
            TileIcon = string.Empty,
            DisplayOrder = AppTiles.Count == 0 ? 1 : AppTiles.Max(tile => tile.DisplayOrder) + 1,
            IsActive = true
        };
        IsEditing = true;
    }

    [RelayCommand]
    private async Task EditTileAsync(AppTile? tile)
    {
        if (tile == null)
        {
            return;
        }

        // The edit works on a fresh copy, so the list keeps the stored values until it is saved.
        EditingTile = await _appTileService.GetAppTileByIdAsync(tile.Id);
        IsEditing = EditingTile != null;
    }

    [RelayCommand]
    private async Task SaveTileAsync()
    {
        var tile = EditingTile;
        if (tile == null)
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(tile.Name))
        {
            StatusMessage = "A tile needs a name";
            return;
        }

        // Create counts as saved only when it returns an id above zero; update reports success
        // itself.
        var saved = tile.Id == 0
            ? await _appTileService.CreateAppTileAsync(tile) > 0
            : await _appTileService.UpdateAppTileAsync(tile);
        if (!saved)
        {
            StatusMessage = $"Could not save '{tile.Name}'";
            return;
        }

        // The editor closes only after a successful save, so on failure the edits stay for another
        // try.
        IsEditing = false;
        EditingTile = null;
        await LoadAppTilesAsync();
        // This is set after the reload, which overwrites StatusMessage with the tile count.
        StatusMessage = $"Saved '{tile.Name}'";
    }

    [RelayCommand]
    private void CancelEdit()
    {
        IsEditing = false;
        EditingTile = null;
    }

    [RelayCommand]
    private async Task DeleteSelectedAsync()
    {
        var deleted = 0;
        // The snapshot keeps the loop off the live collection while deletes are awaited.
        foreach (var tile in AppTiles.Where(tile => tile.IsSelected).ToList())
        {
            if (await _appTileService.DeleteAppTileAsync(tile.Id))
            {
                deleted++;
            }
        }

        await LoadAppTilesAsync();
        // Failed deletes are not counted.
        StatusMessage = $"Deleted {deleted} tiles";
    }
}
