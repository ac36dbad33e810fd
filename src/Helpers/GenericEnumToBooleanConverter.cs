using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace VelreRia.Helpers;

/// <summary>
/// Checks a radio button when the bound enum value has the name given as the converter parameter,
/// whatever the enum type. Back, a checked button gives that value of the bound enum type; an
/// unchecked one leaves the source as it is.
/// </summary>
public class GenericEnumToBooleanConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        if (value is Enum && parameter is string enumString)
        {
            return string.Equals(value.ToString(), enumString, StringComparison.Ordinal);
        }

        return false;
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        if (value is true && parameter is string enumString)
        {
            // Without the enum type (x:Bind on Uno passes none) the name goes back as it is and
            // the binding converts it to the source's enum type.
            return targetType is { IsEnum: true } ? Enum.Parse(targetType, enumString) : enumString;
        }

        return DependencyProperty.UnsetValue;
    }
}
