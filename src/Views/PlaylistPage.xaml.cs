using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class PlaylistPage : Page
{
    public PlaylistViewModel ViewModel
    {
        get;
    }

    public PlaylistPage()
    {
        ViewModel = App.GetService<PlaylistViewModel>();
        InitializeComponent();
    }

    public static string FormatKind(bool isVideo, bool isImage, string? programmaticCode) =>
        isVideo ? "Video" : isImage ? "Image" : $"Programmatic {programmaticCode}".Trim();

    public static string FormatDuration(TimeSpan duration) => duration.ToString(@"hh\:mm\:ss");

    public static string FormatSchedule(bool hasDateTimeScheduling, DateTime? fromDate, DateTime? toDate, TimeSpan? fromTime, TimeSpan? toTime)
    {
        if (!hasDateTimeScheduling)
        {
            return "Always";
        }

        var dates = $"{fromDate:yyyy-MM-dd} – {toDate:yyyy-MM-dd}";
        var times = $"{fromTime:hh\\:mm} – {toTime:hh\\:mm}";
        return $"{dates}, {times}";
    }
}
