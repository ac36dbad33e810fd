using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

/// <summary>
/// Visible for text that is not empty or white space.
/// </summary>
public class StringToVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language) =>
        string.IsNullOrWhiteSpace(value as string) ? Visibility.Collapsed : Visibility.Visible;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
