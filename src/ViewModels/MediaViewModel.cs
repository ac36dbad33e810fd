using CommunityToolkit.Mvvm.ComponentModel;
using VelreRia.Contracts.ViewModels;
using Windows.Media.Core;
using Windows.Media.Playback;

namespace VelreRia.ViewModels;

public partial class MediaViewModel : ObservableObject, INavigationAware
{
    // The video the media page plays: the template's sample video.
    private const string DefaultSource = "https://sec.ch9.ms/ch9/db15/43c9fbed-535e-4013-8a4a-a74cc00adb15/C9L12WinTemplateStudio_high.mp4";

    [ObservableProperty]
    private IMediaPlaybackSource source;

    public MediaViewModel()
    {
        // The source is created only here, once per view model instance.
        Source = MediaSource.CreateFromUri(new Uri(DefaultSource));
    }

    public void OnNavigatedTo(object parameter)
    {
    }

    /// <summary>
    /// Leaving the page disposes the source when it is disposable; nothing recreates it on return.
    /// </summary>
    public void OnNavigatedFrom()
    {
        (Source as IDisposable)?.Dispose();
    }
}
