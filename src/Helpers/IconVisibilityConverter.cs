using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using VelreRia.Models;

namespace VelreRia.Helpers;

/// <summary>
/// Visible for a tile whose icon is an image file.
/// </summary>
public class IconVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language) =>
        value is AppTile { IsIconImage: true } ? Visibility.Visible : Visibility.Collapsed;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
