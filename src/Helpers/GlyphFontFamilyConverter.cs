using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;

namespace VelreRia.Helpers;

/// <summary>
/// The font for a tile's icon text from its IsGlyphIcon: the symbol font for a glyph, the text
/// font otherwise.
/// </summary>
public class GlyphFontFamilyConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        var resourceKey = value is true ? "SymbolThemeFontFamily" : "ContentControlThemeFontFamily";
        return Application.Current.Resources.TryGetValue(resourceKey, out var fontFamily) && fontFamily is FontFamily
            ? fontFamily
            : new FontFamily(resourceKey == "SymbolThemeFontFamily" ? "Segoe MDL2 Assets" : "Segoe UI");
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
