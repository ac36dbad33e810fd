using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

public class InverseBooleanConverter : IValueConverter
{
    /// <summary>
    /// Null and non-bool values count as false, so both give true.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, string language) =>
        value is not true;

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        value is not true;
}
