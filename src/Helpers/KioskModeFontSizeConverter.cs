using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

/// <summary>
/// The larger, touch-sized font of the kiosk screen (true), the normal one inside the manager (false).
/// </summary>
public class KioskModeFontSizeConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language) =>
        value is true ? 20d : 14d;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
