using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using VelreRia.Models;

namespace VelreRia.Helpers;

/// <summary>
/// Visible for a tile whose icon is text (a glyph or other characters), not an image file.
/// </summary>
public class IconTextVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language) =>
        value is AppTile tile && !string.IsNullOrEmpty(tile.TileIcon) && !tile.IsIconImage ? Visibility.Visible : Visibility.Collapsed;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
