using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

/// <summary>
/// Formats a date with the format given as ConverterParameter ("yyyy-MM-dd HH:mm" without one).
/// DateTime.MinValue, the unset date, gives an empty text.
/// </summary>
public class DateTimeToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        if (value is DateTime dateTime && dateTime != DateTime.MinValue)
        {
            return dateTime.ToString(parameter as string ?? "yyyy-MM-dd HH:mm");
        }

        return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
