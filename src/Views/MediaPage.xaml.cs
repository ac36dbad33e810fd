using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class MediaPage : Page
{
    public MediaViewModel ViewModel
    {
        get;
    }

    public MediaPage()
    {
        ViewModel = App.GetService<MediaViewModel>();
        InitializeComponent();
    }

    // Leaving the page stops the video.
    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        mpe.MediaPlayer?.Pause();
    }
}
