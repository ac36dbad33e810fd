using Microsoft.UI.Xaml.Data;
using VelreRia.Models;

namespace VelreRia.Helpers;

/// <summary>
/// The width of one row holding all the tiles, with their margins.
/// </summary>
public class TilesToMinWidthConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language) =>
        value is IEnumerable<AppTile> tiles
            ? tiles.Sum(tile => TileSizeToWidthConverter.GetWidth(tile.TileSize) + 2 * TileSizeToWidthConverter.TileMargin)
            : 0d;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
