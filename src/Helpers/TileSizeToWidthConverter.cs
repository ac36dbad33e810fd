using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

/// <summary>
/// Tiles are 150 pixels high; Small is square, Medium spans two and Large three small tiles with
/// the gaps between them. An unknown size is Medium.
/// </summary>
public class TileSizeToWidthConverter : IValueConverter
{
    public const double SmallWidth = 150;
    public const double TileMargin = 5;

    public object Convert(object value, Type targetType, object parameter, string language) =>
        GetWidth(value as string);

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();

    public static double GetWidth(string? tileSize) => tileSize?.Trim().ToLowerInvariant() switch
    {
        "small" => SmallWidth,
        "large" => 3 * SmallWidth + 4 * TileMargin,
        _ => 2 * SmallWidth + 2 * TileMargin
    };
}
