using Microsoft.UI.Xaml.Data;
using VelreRia.Models;

namespace VelreRia.Helpers;

/// <summary>
/// The picture behind an RSS reader tile: its TileBackground when that is an image file or address.
/// Other tiles get none.
/// </summary>
public class RSSBackgroundImageConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object parameter, string language) =>
        value is AppTile tile && AppTileTypeHelper.IsRSSReader(tile.Type) ? TileBackgroundConverter.LoadImage(tile.TileBackground) : null;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
