using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;
using Serilog;
using VelreRia.Contracts.Services;
using VelreRia.Models;
using VelreRia.Services;
using VelreRia.ViewModels;
using Windows.Media.Core;
using Windows.Storage;
using Playback = Windows.Media.Playback;

namespace VelreRia.UserControls;

/// <summary>
/// Plays playlist.wpl from the media folder in order: images for their duration, videos until they
/// end or fail. Entries outside their schedule, programmatic entries and entries whose file is not
/// in the media folder are passed over. Settings is applied by RefreshPlaylistAsync, which also
/// loads the playlist the first time.
/// </summary>
public sealed partial class MediaPlayer : UserControl
{
    /// <summary>
    /// A video that has not opened by then is passed over, as when no playback backend answers.
    /// </summary>
    private static readonly TimeSpan VideoOpenTimeout = TimeSpan.FromSeconds(10);

    /// <summary>
    /// How often a looping playlist with nothing to show is looked at again, so entries whose
    /// schedule begins later start playing.
    /// </summary>
    private static readonly TimeSpan IdleRecheckInterval = TimeSpan.FromSeconds(30);

    // One timer moves the playlist on: after an image's duration, when a video has not opened in
    // time, or when the idle playlist is due to be checked again.
    private readonly DispatcherTimer _advanceTimer = new();
    private readonly Playback.MediaPlayer _videoPlayer = new() { AutoPlay = false };
    private IReadOnlyList<PlaylistItem> _items = Array.Empty<PlaylistItem>();
    private int _index = -1;

    public MediaPlayer()
    {
        InitializeComponent();
        VideoDisplay.SetMediaPlayer(_videoPlayer);

        _advanceTimer.Tick += async (s, e) => await PlayNextAsync();
        // The media player raises its events off the UI thread.
        _videoPlayer.MediaOpened += (s, e) => DispatcherQueue.TryEnqueue(() => _advanceTimer.Stop());
        _videoPlayer.MediaEnded += (s, e) => DispatcherQueue.TryEnqueue(async () => await PlayNextAsync());
        _videoPlayer.MediaFailed += (s, e) =>
        {
            Log.Warning("Video playback failed: {Error} {Message}", e.Error, e.ErrorMessage);
            DispatcherQueue.TryEnqueue(async () => await PlayNextAsync());
        };
        Unloaded += (s, e) => Stop();
    }

    public MediaPlayerSettings Settings { get; set; } = new();

    public bool IsPlaying { get; private set; }

    public bool IsSyncIndicatorVisible { get; private set; }

    public void ShowSyncIndicator() => SetSyncIndicator(true);

    public void HideSyncIndicator() => SetSyncIndicator(false);

    /// <summary>
    /// Reads playlist.wpl again and starts it from its first entry; playback starts only with
    /// AutoPlay, otherwise the first entry is shown and waits.
    /// </summary>
    public async Task RefreshPlaylistAsync()
    {
        if (!DispatcherQueue.HasThreadAccess)
        {
            var done = new TaskCompletionSource();
            DispatcherQueue.TryEnqueue(async () =>
            {
                try
                {
                    await RefreshPlaylistAsync();
                    done.SetResult();
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            await done.Task;
            return;
        }

        _items = await LoadPlaylistAsync();
        _index = -1;
        Log.Information("Media playlist loaded with {Count} entries", _items.Count);

        VideoDisplay.AreTransportControlsEnabled = Settings.ShowControls;
        _videoPlayer.Volume = Math.Clamp(Settings.DefaultVolume / 100.0, 0.0, 1.0);
        ShowIdle();
        await PlayNextAsync(Settings.AutoPlay);
    }

    /// <summary>
    /// The entries of playlist.wpl in the media folder, read by the playlist editor's own rules;
    /// a missing or unreadable playlist gives none.
    /// </summary>
    public static async Task<IReadOnlyList<PlaylistItem>> LoadPlaylistAsync()
    {
        var playlist = new PlaylistViewModel();
        await playlist.RefreshCommand.ExecuteAsync(null);
        return playlist.PlaylistItems.ToList();
    }

    /// <summary>
    /// An entry without scheduling always plays. With scheduling, FromDate and ToDate bound the
    /// days (both included), and FromTime and ToTime the time of day (ToTime excluded); a window
    /// whose ToTime is before its FromTime runs over midnight. A missing bound leaves that side
    /// open.
    /// </summary>
    public static bool IsInSchedule(PlaylistItem item, DateTime now)
    {
        if (!item.HasDateTimeScheduling)
        {
            return true;
        }

        if (now.Date < item.FromDate?.Date || now.Date > item.ToDate?.Date)
        {
            return false;
        }

        var time = now.TimeOfDay;
        if (item.FromTime is TimeSpan from && item.ToTime is TimeSpan to && to < from)
        {
            return time >= from || time < to;
        }

        return !(time < item.FromTime) && !(time >= item.ToTime);
    }

    /// <summary>
    /// The index of the entry to play after <paramref name="current"/> (-1 before the first), or
    /// -1 when none is due: past the end without looping, or no entry playable now.
    /// </summary>
    public static int FindNextEntry(IReadOnlyList<PlaylistItem> items, int current, bool loop, DateTime now)
    {
        for (var step = 1; step <= items.Count; step++)
        {
            var index = current + step;
            if (index >= items.Count)
            {
                if (!loop)
                {
                    return -1;
                }
                index %= items.Count;
            }

            // Programmatic entries are content from the cloud API, which nothing here serves.
            if (!items[index].IsProgrammatic && IsInSchedule(items[index], now))
            {
                return index;
            }
        }

        return -1;
    }

    private async Task PlayNextAsync(bool start = true)
    {
        _advanceTimer.Stop();
        // Each entry is tried at most once, so a playlist whose files all fail ends here.
        for (var attempt = 0; attempt < _items.Count; attempt++)
        {
            var next = FindNextEntry(_items, _index, Settings.LoopPlaylist, DateTime.Now);
            if (next < 0)
            {
                break;
            }

            _index = next;
            var item = _items[next];
            try
            {
                var file = await GetMediaFileAsync(item);
                if (file != null)
                {
                    await ShowEntryAsync(item, file, start);
                    return;
                }
                Log.Warning("Media file {FileName} named by the playlist is not in the media folder", item.FileName);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Could not show playlist entry {FileName}", item.FileName);
            }
        }

        // Without looping, the end of the playlist leaves its last entry on screen.
        IsPlaying = false;
        if (!Settings.LoopPlaylist && _index >= 0)
        {
            return;
        }

        ShowIdle();
        if (start && Settings.LoopPlaylist && _items.Count > 0)
        {
            _advanceTimer.Interval = IdleRecheckInterval;
            _advanceTimer.Start();
        }
    }

    private static async Task<StorageFile?> GetMediaFileAsync(PlaylistItem item)
    {
        // Entries are resolved by file name alone, since the sync and the editor store files flat
        // in the media folder.
        var folder = await ProfileService.GetMediaFilesFolderAsync();
        var path = Path.Combine(folder.Path, item.FileName);
        return File.Exists(path) ? await StorageFile.GetFileFromPathAsync(path) : null;
    }

    private async Task ShowEntryAsync(PlaylistItem item, StorageFile file, bool start)
    {
        Log.Information("Showing playlist entry {Index}: {FileName}", _index, item.FileName);
        if (item.IsVideo)
        {
            _videoPlayer.Source = MediaSource.CreateFromUri(new Uri(file.Path));
            ImageDisplay.Visibility = Visibility.Collapsed;
            IdleText.Visibility = Visibility.Collapsed;
            VideoDisplay.Visibility = Visibility.Visible;
            if (start)
            {
                _videoPlayer.Play();
                _advanceTimer.Interval = VideoOpenTimeout;
                _advanceTimer.Start();
            }
        }
        else
        {
            var bitmap = new BitmapImage();
            using (var stream = await file.OpenReadAsync())
            {
                await bitmap.SetSourceAsync(stream);
            }

            _videoPlayer.Pause();
            ImageDisplay.Source = bitmap;
            VideoDisplay.Visibility = Visibility.Collapsed;
            IdleText.Visibility = Visibility.Collapsed;
            ImageDisplay.Visibility = Visibility.Visible;
            if (start)
            {
                _advanceTimer.Interval = item.Duration;
                _advanceTimer.Start();
            }
        }

        IsPlaying = start;

        // A dual-screen mirror shows each new entry too.
        App.GetService<ISecondaryWindowService>().UpdateMirror();
    }

    private void ShowIdle()
    {
        _videoPlayer.Pause();
        ImageDisplay.Visibility = Visibility.Collapsed;
        VideoDisplay.Visibility = Visibility.Collapsed;
        IdleText.Visibility = Visibility.Visible;
    }

    private void Stop()
    {
        _advanceTimer.Stop();
        _videoPlayer.Pause();
        IsPlaying = false;
    }

    private void SetSyncIndicator(bool visible)
    {
        // Sync events may arrive off the UI thread.
        if (!DispatcherQueue.HasThreadAccess)
        {
            DispatcherQueue.TryEnqueue(() => SetSyncIndicator(visible));
            return;
        }

        IsSyncIndicatorVisible = visible;
        SyncProgress.IsActive = visible;
        SyncIndicator.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }
}
