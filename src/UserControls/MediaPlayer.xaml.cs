using Microsoft.UI.Xaml.Controls;

namespace VelreRia.UserControls;

public sealed partial class MediaPlayer : UserControl
{
    public MediaPlayer()
    {
        InitializeComponent();
    }

    public bool IsPlaying { get; private set; }
    public bool IsSyncIndicatorVisible { get; private set; }
    public void ShowSyncIndicator() => IsSyncIndicatorVisible = true;
    public void HideSyncIndicator() => IsSyncIndicatorVisible = false;
    public Task RefreshPlaylistAsync() => Task.CompletedTask;
}
