/*
 * Keeps an observable list of playlist entries in sync with a playlist.wpl XML file in the media
 * folder returned by ProfileService. Navigation and the refresh command rebuild the list by
 * parsing the file's media elements. The add, clear and delete commands change the list in memory
 * and then rewrite the whole file from it. Each item created here gets a PropertyChanged handler,
 * so HasSelectedItems is recomputed whenever an item's IsSelected changes. Each command catches
 * its own errors and reports them through StatusMessage instead of letting them reach the view.
 */
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using VelreRia.Contracts.ViewModels;
using VelreRia.Models;
using VelreRia.Services;
using Windows.Storage;
using Windows.Storage.Pickers;

namespace VelreRia.ViewModels;

public partial class PlaylistViewModel : ObservableRecipient, INavigationAware
{
    /// <summary>
    /// Backs the generated StatusMessage property, which every command sets to a count or an error
    /// text.
    /// </summary>
    [ObservableProperty]
    private string statusMessage;

    /// <summary>
    /// True when at least one entry in PlaylistItems has IsSelected set; only
    /// UpdateHasSelectedItems assigns it.
    /// </summary>
    [ObservableProperty]
    private bool hasSelectedItems;

    /// <summary>
    /// Getter-only, so bindings keep one instance; reloading clears and refills it instead of
    /// replacing it.
    /// </summary>
    public ObservableCollection<PlaylistItem> PlaylistItems { get; } = new();

    /// <summary>
    /// Fallback seconds used when a media element has no parseable duration attribute, and the
    /// duration given to newly added files.
    /// </summary>
    private const int IMAGE_DISPLAY_DURATION = 5; // in seconds for images

    public PlaylistViewModel()
    {
    }

    /// <summary>
    /// LoadPlaylistAsync catches every exception inside its own body, so this awaited call does not
    /// throw out of the async void handler.
    /// </summary>
    public async void OnNavigatedTo(object parameter)
    {
        await LoadPlaylistAsync();
    }

    public void OnNavigatedFrom()
    {
    }

    private async Task LoadPlaylistAsync()
    {
        try
        {
            // Clearing before reading means a missing or malformed file leaves an empty list and
            // an error status, not stale entries.
            PlaylistItems.Clear();
            var profileFolder = await ProfileService.GetMediaFolderAsync();
            // GetFileAsync throws when playlist.wpl does not exist; the catch below turns that
            // into an error status.
            var playlistFile = await profileFolder.GetFileAsync("playlist.wpl");
            var playlistContent = await FileIO.ReadTextAsync(playlistFile);

            var doc = XDocument.Parse(playlistContent);
            // Descendants finds media elements at any depth. For example, media with value "a.png"
            // and duration "abc" gets Duration 5, because the parse fails. A missing or
            // unparseable date or time becomes null, and scheduling is on only when the element
            // text parses as true. Entries with an empty value are kept only when src equals
            // PROGRAMMATIC in any letter case.
            var items = doc.Descendants("media")
                .Select(m => new {
                    Value = m.Attribute("value")?.Value ?? string.Empty,
                    IsProgrammatic = m.Attribute("src")?.Value?.Equals("PROGRAMMATIC", StringComparison.OrdinalIgnoreCase) == true,
                    Src = m.Attribute("src")?.Value ?? string.Empty,
                    ProgrammaticCode = m.Attribute("programmatic")?.Value,
                    Duration = int.TryParse(m.Attribute("duration")?.Value, out int duration) ? duration : IMAGE_DISPLAY_DURATION,
                    HasDateTimeScheduling = bool.TryParse(m.Element("datetimescheduling")?.Value, out bool hasDateTime) && hasDateTime,
                    FromDate = DateTime.TryParse(m.Element("from_date")?.Value, out var fromDate) ? fromDate : (DateTime?)null,
                    ToDate = DateTime.TryParse(m.Element("to_date")?.Value, out var toDate) ? toDate : (DateTime?)null,
                    FromTime = TimeSpan.TryParse(m.Element("from_time")?.Value, out var fromTime) ? fromTime : (TimeSpan?)null,
                    ToTime = TimeSpan.TryParse(m.Element("to_time")?.Value, out var toTime) ? toTime : (TimeSpan?)null
                })
                .Where(m => !string.IsNullOrEmpty(m.Value) || m.IsProgrammatic)
                .ToList();

            foreach (var item in items)
            {
                // For a programmatic entry with no value, both FullPath and FileName end up empty
                // strings.
                var playlistItem = new PlaylistItem
                {
                    FullPath = item.Value,
                    FileName = Path.GetFileName(item.Value), // Set FileName to just the file name
                    IsProgrammatic = item.IsProgrammatic,
                    ProgrammaticCode = item.ProgrammaticCode,
                    DisplayDuration = item.Duration,
                    HasDateTimeScheduling = item.HasDateTimeScheduling,
                    FromDate = item.FromDate,
                    ToDate = item.ToDate,
                    FromTime = item.FromTime,
                    ToTime = item.ToTime
                };

                // Determine if the item is a video or image based on file extension only
                var fileExtension = Path.GetExtension(item.Value).ToLowerInvariant();
                // The extension is lowercased first, so "CLIP.MP4" counts as video. Because of the
                // line below, any non-programmatic entry whose extension is not in this list
                // becomes an image. A programmatic entry ending in .mp4 is still marked as video.
                playlistItem.IsVideo = fileExtension == ".mp4" || fileExtension == ".avi" || fileExtension == ".mov" || fileExtension == ".wmv" || fileExtension == ".mkv";
                playlistItem.IsImage = !playlistItem.IsVideo && !playlistItem.IsProgrammatic;

                // Set the display duration for images
                if (playlistItem.IsImage)
                {
                    // Only images get a nonzero Duration here, while DisplayDuration keeps the
                    // parsed or default number for every kind.
                    playlistItem.Duration = TimeSpan.FromSeconds(item.Duration);
                }
                else if (playlistItem.IsVideo)
                {
                    // We'll just use a placeholder or it will be populated when played
                    playlistItem.Duration = TimeSpan.Zero;
                }
                else
                {
                    // For programmatic entries, no duration
                    playlistItem.Duration = TimeSpan.Zero;
                }

                // Subscribe to property changes to track selection
                playlistItem.PropertyChanged += (s, e) =>
                {
                    // Filtering on IsSelected keeps unrelated property changes from rescanning the
                    // whole list.
                    if (e.PropertyName == nameof(PlaylistItem.IsSelected))
                    {
                        UpdateHasSelectedItems();
                    }
                };

                PlaylistItems.Add(playlistItem);
            }

            // Initial check for selected items (should be none after loading fresh)
            UpdateHasSelectedItems();

            StatusMessage = $"Loaded {PlaylistItems.Count} items";
        }
        catch (Exception ex)
        {
            StatusMessage = $"Error loading playlist: {ex.Message}";
        }
    }

    /// <summary>
    /// A linear scan over all items, run after each selection change and each list change.
    /// </summary>
    private void UpdateHasSelectedItems()
    {
        HasSelectedItems = PlaylistItems.Any(item => item.IsSelected);
    }

    [RelayCommand]
    private async Task AddFilesAsync()
    {
        try
        {
            // The picker's filters limit selection to the image and video extensions added below.
            var picker = new FileOpenPicker
            {
                ViewMode = PickerViewMode.Thumbnail,
                SuggestedStartLocation = PickerLocationId.PicturesLibrary
            };

            // Add file type filters
            picker.FileTypeFilter.Add(".jpg");
            picker.FileTypeFilter.Add(".jpeg");
            picker.FileTypeFilter.Add(".png");
            picker.FileTypeFilter.Add(".gif");
            picker.FileTypeFilter.Add(".bmp");
            picker.FileTypeFilter.Add(".mp4");
            picker.FileTypeFilter.Add(".avi");
            picker.FileTypeFilter.Add(".mov");
            picker.FileTypeFilter.Add(".wmv");
            picker.FileTypeFilter.Add(".mkv");

            // Get the main window handle
            var window = App.MainWindow as MainWindow;
            // In a desktop WinUI app the picker needs an owner window handle, which must be set
            // before PickMultipleFilesAsync is called.
            var hwnd = WinRT.Interop.WindowNative.GetWindowHandle(window);
            WinRT.Interop.InitializeWithWindow.Initialize(picker, hwnd);

            var files = await picker.PickMultipleFilesAsync();
            // Cancelling returns an empty list, so nothing is copied or saved and the status is
            // left unchanged.
            if (files.Count > 0)
            {
                // Copy files to the Media folder instead of Pictures folder
                var profileFolder = await ProfileService.GetMediaFolderAsync();

                foreach (var file in files)
                {
                    // ReplaceExisting overwrites a same-named file in the media folder, so picking
                    // the same file twice adds two entries that refer to one copy.
                    var destinationFile = await file.CopyAsync(profileFolder, file.Name, NameCollisionOption.ReplaceExisting);

                    // Here the kind comes from the MIME ContentType prefix, while
                    // LoadPlaylistAsync classifies by extension.
                    bool isVideo = destinationFile.ContentType.StartsWith("video", StringComparison.OrdinalIgnoreCase);
                    // FullPath holds only the file name, so the saved src and value are names
                    // inside the media folder.
                    var playlistItem = new PlaylistItem
                    {
                        FullPath = destinationFile.Name, // Only the file name is added to the playlist, not the full path
                        FileName = destinationFile.Name, // The file name without path
                        IsVideo = isVideo,
                        IsImage = destinationFile.ContentType.StartsWith("image", StringComparison.OrdinalIgnoreCase),
                        Duration = isVideo ? TimeSpan.Zero : TimeSpan.FromSeconds(IMAGE_DISPLAY_DURATION),
                        IsProgrammatic = false,
                        ProgrammaticCode = string.Empty,
                        DisplayDuration = IMAGE_DISPLAY_DURATION,
                        HasDateTimeScheduling = false,
                        FromDate = null,
                        ToDate = null,
                        FromTime = null,
                        ToTime = null
                    };

                    // Subscribe to property changes to track selection
                    playlistItem.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == nameof(PlaylistItem.IsSelected))
                        {
                            UpdateHasSelectedItems();
                        }
                    };

                    PlaylistItems.Add(playlistItem);
                }

                // If saving throws, the catch below replaces the save error text, and the added
                // items stay in memory without being written to the file.
                await SavePlaylistAsync();
                UpdateHasSelectedItems();
                StatusMessage = $"Added {files.Count} file(s) to playlist";
            }
        }
        catch (Exception ex)
        {
            StatusMessage = $"Error adding files: {ex.Message}";
        }
    }

    [RelayCommand]
    private async Task ClearPlaylistAsync()
    {
        try
        {
            // The save that follows writes a playlist element with no media children.
            PlaylistItems.Clear();
            await SavePlaylistAsync();
            UpdateHasSelectedItems();
            StatusMessage = "Playlist cleared";
        }
        catch (Exception ex)
        {
            StatusMessage = $"Error clearing playlist: {ex.Message}";
        }
    }

    [RelayCommand]
    private async Task DeleteSelectedAsync()
    {
        try
        {
            // ToList takes a snapshot first, because removing items while enumerating a lazy Where
            // over the same collection would throw.
            var itemsToRemove = PlaylistItems.Where(item => item.IsSelected).ToList();
            foreach (var item in itemsToRemove)
            {
                PlaylistItems.Remove(item);
            }
            await SavePlaylistAsync();
            UpdateHasSelectedItems();
            // When nothing is selected this reports zero, but the file is still rewritten.
            StatusMessage = $"Deleted {itemsToRemove.Count} item(s)";
        }
        catch (Exception ex)
        {
            StatusMessage = $"Error deleting items: {ex.Message}";
        }
    }

    [RelayCommand]
    private async Task RefreshAsync()
    {
        // Reloading creates new item objects with fresh selection handlers, so any current
        // selection is cleared.
        await LoadPlaylistAsync();
    }

    private async Task SavePlaylistAsync()
    {
        try
        {
            // src is PROGRAMMATIC or FullPath, and value is always FullPath. The programmatic
            // attribute is written only when the code is non-empty, and duration only for images.
            // XElement skips null content and flattens the nested object array. A FromTime of
            // 8h30m is written as "08:30:00", and dates use yyyy-MM-dd, which DateTime.TryParse
            // reads back on load.
            var doc = new XDocument(
                new XDeclaration("1.0", "UTF-8", null),
                new XProcessingInstruction("wpl", "version=\"1.0\""),
                new XElement("playlist",
                    PlaylistItems.Select(item =>
                        new XElement("media",
                            item.IsProgrammatic ?
                                new XAttribute("src", "PROGRAMMATIC") :
                                new XAttribute("src", item.FullPath), // Keep file path in src attribute
                            new XAttribute("value", item.FullPath),   // Add the value attribute with just the filename
                            item.IsProgrammatic && !string.IsNullOrEmpty(item.ProgrammaticCode) ?
                                new XAttribute("programmatic", item.ProgrammaticCode) : null,
                            item.IsImage ? new XAttribute("duration", item.DisplayDuration) : null,
                            item.HasDateTimeScheduling ?
                                new object[]
                                {
                                    new XElement("datetimescheduling", "true"),
                                    item.FromDate.HasValue ?
                                        new XElement("from_date", item.FromDate.Value.ToString("yyyy-MM-dd")) : null,
                                    item.ToDate.HasValue ?
                                        new XElement("to_date", item.ToDate.Value.ToString("yyyy-MM-dd")) : null,
                                    item.FromTime.HasValue ?
                                        new XElement("from_time", item.FromTime.Value.ToString(@"hh\:mm\:ss")) : null,
                                    item.ToTime.HasValue ?
                                        new XElement("to_time", item.ToTime.Value.ToString(@"hh\:mm\:ss")) : null
                                } : null
                        )
                    )
                )
            );

            // ReplaceExisting replaces the old playlist.wpl, so the file holds exactly the current
            // list.
            var profileFolder = await ProfileService.GetMediaFolderAsync();
            var file = await profileFolder.CreateFileAsync("playlist.wpl", CreationCollisionOption.ReplaceExisting);

            // Writes two-space indentation with CRLF line endings as UTF-8 without a byte order
            // mark.
            var settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace,
                Encoding = new UTF8Encoding(false) // false = no BOM
            };
            // The using declarations dispose the writer before the stream when the method ends,
            // which flushes the XML into the file.
            using var stream = await file.OpenStreamForWriteAsync();
            using var writer = XmlWriter.Create(stream, settings);
            doc.Save(writer);
        }
        catch (Exception ex)
        {
            // The error is rethrown so the calling command's catch runs, and that catch then
            // overwrites this message with its own.
            StatusMessage = $"Error saving playlist: {ex.Message}";
            throw;
        }
    }
}
