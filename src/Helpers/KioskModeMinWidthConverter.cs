using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

/// <summary>
/// The touch-sized minimum width of a control on the kiosk screen (true), the normal one inside the
/// manager (false).
/// </summary>
public class KioskModeMinWidthConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language) =>
        value is true ? 64d : 40d;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
