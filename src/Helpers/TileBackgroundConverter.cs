using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;

namespace VelreRia.Helpers;

/// <summary>
/// The image behind app tiles: the tile's own image when it has one, otherwise the image at the
/// path the dashboard sets in CurrentTileBackgroundPath, otherwise the packaged default.
/// </summary>
public class TileBackgroundConverter : IValueConverter
{
    public const string DefaultTileBackgroundPath = "ms-appx:///Assets/TileBackground.png";

    public static string CurrentTileBackgroundPath { get; set; } = DefaultTileBackgroundPath;

    public object Convert(object value, Type targetType, object parameter, string language) =>
        value as ImageSource ?? LoadImage(CurrentTileBackgroundPath) ?? new BitmapImage(new Uri(DefaultTileBackgroundPath));

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();

    /// <summary>
    /// An existing local file is read at once; an ms-appx or http(s) address is left to the image
    /// to load. Anything else gives null.
    /// </summary>
    internal static ImageSource? LoadImage(string? path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return null;
        }

        try
        {
            if (File.Exists(path))
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.SetSource(new MemoryStream(File.ReadAllBytes(path)).AsRandomAccessStream());
                return bitmapImage;
            }

            if (Uri.TryCreate(path, UriKind.Absolute, out var uri) &&
                (uri.Scheme == "ms-appx" || uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return new BitmapImage(uri);
            }
        }
        catch (Exception)
        {
            // An unreadable image counts as none.
        }

        return null;
    }
}
