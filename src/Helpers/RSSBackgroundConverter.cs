using System.Globalization;
using Microsoft.UI;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using VelreRia.Models;

namespace VelreRia.Helpers;

/// <summary>
/// The colour behind an RSS reader tile: its TileBackground when that is a colour ("#RRGGBB" or
/// "#AARRGGBB"). Other tiles, and RSS tiles without a colour, get a transparent brush.
/// </summary>
public class RSSBackgroundConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        if (value is AppTile tile && AppTileTypeHelper.IsRSSReader(tile.Type))
        {
            var hex = tile.TileBackground?.Trim().TrimStart('#') ?? string.Empty;
            if ((hex.Length == 6 || hex.Length == 8) && uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
            {
                if (hex.Length == 6)
                {
                    argb |= 0xFF000000;
                }

                return new SolidColorBrush(ColorHelper.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb));
            }
        }

        return new SolidColorBrush(Colors.Transparent);
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
