using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

public class BoolToVisibilityConverter : IValueConverter
{
    /// <summary>
    /// Null, false and any non-bool value all collapse.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, string language) =>
        value is true ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// Only Visible maps back to true. Collapsed and any other value give false.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        value is Visibility.Visible;
}
