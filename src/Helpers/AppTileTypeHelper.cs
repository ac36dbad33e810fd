using VelreRia.Models;

namespace VelreRia.Helpers;

/// <summary>
/// What a dashboard tile does, by its Type (the names of TileType, matched ignoring case as
/// KioskDashboardViewModel.GetTileBackgroundImage does) and its Command: a Browser tile opens the
/// web address in Command in the desktop's frame; an RSSReader tile shows the newest item of the feed
/// whose address is in Command. Any other type, or a Command that is not an http(s) address, does
/// nothing.
/// </summary>
public static class AppTileTypeHelper
{
    public static TileType? GetTileType(string? type) =>
        Enum.GetValues<TileType>().Where(t => string.Equals(t.ToString(), type, StringComparison.OrdinalIgnoreCase))
            .Select(t => (TileType?)t)
            .FirstOrDefault();

    public static bool IsRSSReader(string? type) => GetTileType(type) == TileType.RSSReader;

    /// <summary>
    /// The page a Browser tile opens; null for other tiles.
    /// </summary>
    public static Uri? GetBrowserUri(AppTile tile) =>
        GetTileType(tile.Type) == TileType.Browser ? GetWebAddress(tile.Command) : null;

    /// <summary>
    /// The feed an RSSReader tile shows; null for other tiles.
    /// </summary>
    public static Uri? GetFeedUri(AppTile tile) =>
        GetTileType(tile.Type) == TileType.RSSReader ? GetWebAddress(tile.Command) : null;

    private static Uri? GetWebAddress(string? command) =>
        Uri.TryCreate(command?.Trim(), UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
            ? uri
            : null;
}
