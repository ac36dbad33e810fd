using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

/// <summary>
/// Collapsed for null, Visible for any other value.
/// </summary>
public class NullToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language) =>
        value == null ? Visibility.Collapsed : Visibility.Visible;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
