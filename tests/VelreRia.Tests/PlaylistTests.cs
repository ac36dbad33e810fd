using System.Xml.Linq;
using VelreRia.ViewModels;

namespace VelreRia.Tests;

public class PlaylistTests
{
    /// <summary>
    /// Four media elements yield three items, because the empty one is dropped. The duration "soon"
    /// does not parse and falls back to 5 seconds. The video without a duration gets zero.
    /// </summary>
    private const string ThreeEntries = """
        <?xml version="1.0" encoding="UTF-8"?>
        <?wpl version="1.0"?>
        <playlist>
          <media src="welcome.png" value="welcome.png" duration="12" />
          <media src="promo.mp4" value="promo.mp4" />
          <media src="" value="" />
          <media src="offer.jpg" value="offer.jpg" duration="soon">
            <datetimescheduling>true</datetimescheduling>
            <from_date>2025-01-01</from_date>
            <to_date>2025-12-31</to_date>
            <from_time>08:00:00</from_time>
            <to_time>18:30:00</to_time>
          </media>
        </playlist>
        """;

    private static string PlaylistPath => Path.Combine(TestProfile.VelreRiaFolder, "Media", "playlist.wpl");

    private static async Task<PlaylistViewModel> LoadAsync(string content)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(PlaylistPath)!);
        File.WriteAllText(PlaylistPath, content);

        var viewModel = new PlaylistViewModel();
        await viewModel.RefreshCommand.ExecuteAsync(null);
        return viewModel;
    }

    [Fact]
    public async Task LoadListsTheEntriesWithTheirDurationsAndScheduling()
    {
        var viewModel = await LoadAsync(ThreeEntries);

        // The count excludes the empty entry.
        Assert.Equal("Loaded 3 items", viewModel.StatusMessage);
        Assert.Equal(new[] { "welcome.png", "promo.mp4", "offer.jpg" }, viewModel.PlaylistItems.Select(i => i.FileName));

        var (image, video, scheduled) = (viewModel.PlaylistItems[0], viewModel.PlaylistItems[1], viewModel.PlaylistItems[2]);
        Assert.True(image.IsImage);
        Assert.Equal(TimeSpan.FromSeconds(12), image.Duration);
        Assert.True(video.IsVideo);
        // A video with no duration gets zero, unlike an image's 5 seconds.
        Assert.Equal(TimeSpan.Zero, video.Duration);
        Assert.False(video.HasDateTimeScheduling);

        Assert.Equal(TimeSpan.FromSeconds(5), scheduled.Duration);
        Assert.True(scheduled.HasDateTimeScheduling);
        Assert.Equal(new DateTime(2025, 1, 1), scheduled.FromDate);
        Assert.Equal(new DateTime(2025, 12, 31), scheduled.ToDate);
        Assert.Equal(new TimeSpan(8, 0, 0), scheduled.FromTime);
        Assert.Equal(new TimeSpan(18, 30, 0), scheduled.ToTime);
    }

    [Fact]
    public async Task DeleteSelectedRemovesTheItemFromTheListAndTheFile()
    {
        var viewModel = await LoadAsync(ThreeEntries);
        viewModel.PlaylistItems[0].IsSelected = true;
        Assert.True(viewModel.HasSelectedItems);

        await viewModel.DeleteSelectedCommand.ExecuteAsync(null);

        Assert.Equal("Deleted 1 item(s)", viewModel.StatusMessage);
        Assert.False(viewModel.HasSelectedItems);
        Assert.Equal(2, viewModel.PlaylistItems.Count);

        // The file is rewritten with the remaining entries, keeping their scheduling elements in
        // the same text form so a reload reads them back.
        var saved = XDocument.Load(PlaylistPath).Descendants("media").ToList();
        Assert.Equal(new[] { "promo.mp4", "offer.jpg" }, saved.Select(m => m.Attribute("value")!.Value));
        Assert.Equal("true", saved[1].Element("datetimescheduling")!.Value);
        Assert.Equal("18:30:00", saved[1].Element("to_time")!.Value);

        var reloaded = new PlaylistViewModel();
        await reloaded.RefreshCommand.ExecuteAsync(null);
        // After the delete, index 1 is offer.jpg.
        Assert.Equal(new TimeSpan(8, 0, 0), reloaded.PlaylistItems[1].FromTime);
    }

    [Fact]
    public async Task ClearEmptiesTheListAndTheFile()
    {
        var viewModel = await LoadAsync(ThreeEntries);

        await viewModel.ClearPlaylistCommand.ExecuteAsync(null);

        Assert.Equal("Playlist cleared", viewModel.StatusMessage);
        Assert.Empty(viewModel.PlaylistItems);
        // The cleared file still loads as XML, with no media elements.
        Assert.Empty(XDocument.Load(PlaylistPath).Descendants("media"));
    }

    [Fact]
    public async Task AMissingPlaylistLeavesTheListEmptyAndReportsIt()
    {
        var viewModel = await LoadAsync(ThreeEntries);
        // The list was filled by the first load, so this checks that a failed refresh empties it
        // rather than keeping old items.
        File.Delete(PlaylistPath);

        await viewModel.RefreshCommand.ExecuteAsync(null);

        Assert.StartsWith("Error loading playlist:", viewModel.StatusMessage);
        Assert.Empty(viewModel.PlaylistItems);
    }
}
