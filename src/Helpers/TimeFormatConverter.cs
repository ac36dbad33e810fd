using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using VelreRia.Models;

namespace VelreRia.Helpers;

/// <summary>
/// Checks a clock radio button when the bound TimeFormat has the name given as the converter
/// parameter (Disabled, Hour12, Hour24). Back, a checked button gives that TimeFormat; an unchecked
/// one leaves the source as it is.
/// </summary>
public class TimeFormatConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        if (value is TimeFormat timeFormat && parameter is string formatName)
        {
            return string.Equals(timeFormat.ToString(), formatName, StringComparison.Ordinal);
        }

        return false;
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        if (value is true && parameter is string formatName && Enum.TryParse(formatName, out TimeFormat timeFormat))
        {
            return timeFormat;
        }

        return DependencyProperty.UnsetValue;
    }
}
