using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

/// <summary>
/// Visible for a tile Type of RSSReader.
/// </summary>
public class RSSVisibilityConverter : IValueConverter
{
    /// <summary>
    /// Binds to the Type string, not to the tile. A value that is not a string counts as having no
    /// type.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, string language) =>
        AppTileTypeHelper.IsRSSReader(value as string) ? Visibility.Visible : Visibility.Collapsed;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
