using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media.Imaging;

namespace VelreRia.Helpers;

/// <summary>
/// The image behind app tiles: the path the dashboard sets in CurrentTileBackgroundPath.
/// </summary>
public class TileBackgroundConverter : IValueConverter
{
    public static string CurrentTileBackgroundPath { get; set; } = "ms-appx:///Assets/TileBackground.png";

    public object Convert(object value, Type targetType, object parameter, string language) =>
        new BitmapImage(new Uri(CurrentTileBackgroundPath));

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
