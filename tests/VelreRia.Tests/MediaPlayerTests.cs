using VelreRia.Models;
using VelreRia.UserControls;

namespace VelreRia.Tests;

public class MediaPlayerTests
{
    /// <summary>
    /// A fixed moment keeps the schedule checks off the real date. The old.png entry ended the day
    /// before.
    /// </summary>
    private static readonly DateTime Noon = new(2026, 6, 15, 12, 0, 0);

    private static string PlaylistPath => Path.Combine(TestProfile.VelreRiaFolder, "Media", "playlist.wpl");

    private static void WritePlaylist(string entries)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(PlaylistPath)!);
        File.WriteAllText(PlaylistPath, $"<?xml version=\"1.0\" encoding=\"UTF-8\"?><?wpl version=\"1.0\"?><playlist>{entries}</playlist>");
    }

    [Fact]
    public async Task PlaylistPlaysItsEntriesInOrderSkippingProgrammaticAndOutOfScheduleOnesAndLoops()
    {
        // The programmatic entry is dropped on load. The ../../Media value is reduced to its file
        // name. The empty entry is kept with an empty name.
        WritePlaylist("""
            <media src="a.png" value="a.png" duration="3" />
            <media src="PROGRAMMATIC" programmatic="weather" />
            <media src="Media/b.png" value="../../Media/b.png" />
            <media src="old.png" value="old.png"><datetimescheduling>true</datetimescheduling><to_date>2026-06-14</to_date></media>
            <media src="" value="" />
            <media src="clip.mp4" value="clip.mp4" duration="9" />
            """);

        var items = await MediaPlayer.LoadPlaylistAsync();

        // Only the programmatic entry is gone. The empty and expired entries stay in the list and
        // are skipped when playing.
        Assert.Equal(new[] { "a.png", "", "b.png", "old.png", "clip.mp4" }, items.Select(i => i.FileName));
        Assert.Equal(TimeSpan.FromSeconds(3), items[0].Duration);
        // An image without a duration gets 5 seconds.
        Assert.Equal(TimeSpan.FromSeconds(5), items[2].Duration);
        Assert.True(items[4].IsVideo);

        var played = new List<int>();
        // Starting at -1 makes the first call return index 0.
        var index = -1;
        for (var i = 0; i < 4; i++)
        {
            index = MediaPlayer.FindNextEntry(items, index, loop: true, Noon);
            played.Add(index);
        }
        // Index 1 (empty) and index 3 (expired) are skipped. After index 4, looping wraps to 0.
        Assert.Equal(new[] { 0, 2, 4, 0 }, played);
        // Without looping, there is no entry after the last one, so the result is -1.
        Assert.Equal(-1, MediaPlayer.FindNextEntry(items, 4, loop: false, Noon));
    }

    /// <summary>
    /// An unscheduled item always plays. Date bounds cover the whole day, so a to-date of the 15th
    /// still passes at 23:59. The start time is inclusive and the end time exclusive. A start after
    /// the end crosses midnight. A start alone only bounds from below.
    /// </summary>
    [Theory]
    [InlineData(false, null, null, null, null, "2020-01-01 03:00", true)]
    [InlineData(true, null, null, null, null, "2026-06-15 12:00", true)]
    [InlineData(true, "2026-06-15", "2026-06-15", null, null, "2026-06-15 23:59", true)]
    [InlineData(true, "2026-06-16", null, null, null, "2026-06-15 12:00", false)]
    [InlineData(true, null, "2026-06-14", null, null, "2026-06-15 00:00", false)]
    [InlineData(true, null, null, "09:00:00", "17:00:00", "2026-06-15 09:00", true)]
    [InlineData(true, null, null, "09:00:00", "17:00:00", "2026-06-15 17:00", false)]
    [InlineData(true, null, null, "09:00:00", null, "2026-06-15 08:59", false)]
    [InlineData(true, null, null, "22:00:00", "02:00:00", "2026-06-15 23:30", true)]
    [InlineData(true, null, null, "22:00:00", "02:00:00", "2026-06-15 01:30", true)]
    [InlineData(true, null, null, "22:00:00", "02:00:00", "2026-06-15 12:00", false)]
    public void ScheduleRuleBoundsDaysAndTimeOfDay(bool scheduled, string? fromDate, string? toDate, string? fromTime, string? toTime, string now, bool expected)
    {
        var item = new PlaylistItem
        {
            HasDateTimeScheduling = scheduled,
            FromDate = fromDate == null ? null : DateTime.Parse(fromDate),
            ToDate = toDate == null ? null : DateTime.Parse(toDate),
            FromTime = fromTime == null ? null : TimeSpan.Parse(fromTime),
            ToTime = toTime == null ? null : TimeSpan.Parse(toTime),
        };

        Assert.Equal(expected, MediaPlayer.IsInSchedule(item, DateTime.Parse(now)));
    }
}
