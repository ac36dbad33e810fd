using System.Xml.Linq;
using Microsoft.Extensions.Logging.Abstractions;
using VelreRia.Services;

namespace VelreRia.Tests;

/// <summary>
/// Each test empties the profile folder first, since the first-run check is decided by what that
/// folder already holds.
/// </summary>
public class FirstTimeSetupTests
{
    [Fact]
    public async Task SetupOnAnEmptyProfileWritesTheDefaultsAndContentAndTheNextStartSkipsIt()
    {
        EmptyProfile();
        var setup = new FirstTimeSetupService(NullLogger<FirstTimeSetupService>.Instance, TestProfile.NewSettings());

        Assert.True(await setup.IsFirstTimeSetupAsync());
        await setup.PerformFirstTimeSetupAsync();

        var mediaFolder = Path.Combine(TestProfile.VelreRiaFolder, "Media");
        var playlist = XDocument.Load(Path.Combine(mediaFolder, "playlist.wpl"));
        // Playlist entries name files relative to the Media folder, so each value is joined to
        // that folder before checking that the file exists.
        var named = playlist.Descendants("media").Select(m => m.Attribute("value")!.Value).ToList();
        Assert.NotEmpty(named);
        Assert.All(named, name => Assert.True(File.Exists(Path.Combine(mediaFolder, name)), name));

        var settings = await new KioskService(TestProfile.NewSettings()).GetKioskSettingsAsync();
        Assert.Equal(Path.Combine(AppContext.BaseDirectory, "Assets", "background.png"), settings.Desktop.BackgroundImage);
        Assert.True(File.Exists(settings.Desktop.BackgroundImage));
        Assert.True(File.Exists(settings.Desktop.TileBackgroundImage));
        // A new settings object reads back what setup stored, as the next start would.
        Assert.True(await TestProfile.NewSettings().ReadSettingAsync<bool>("ManagerMode"));

        // A new service on the same profile stands for the next start.
        var nextStart = new FirstTimeSetupService(NullLogger<FirstTimeSetupService>.Instance, TestProfile.NewSettings());
        Assert.False(await nextStart.IsFirstTimeSetupAsync());
    }

    [Fact]
    public async Task ASetupThatFailsRunsAgainOnTheNextStart()
    {
        EmptyProfile();
        // A file where the Media folder belongs makes the content copy fail.
        Directory.CreateDirectory(TestProfile.VelreRiaFolder);
        File.WriteAllText(Path.Combine(TestProfile.VelreRiaFolder, "Media"), string.Empty);
        var setup = new FirstTimeSetupService(NullLogger<FirstTimeSetupService>.Instance, TestProfile.NewSettings());

        // The method group is passed so the assertion itself awaits the failing setup.
        await Assert.ThrowsAnyAsync<IOException>(setup.PerformFirstTimeSetupAsync);

        var nextStart = new FirstTimeSetupService(NullLogger<FirstTimeSetupService>.Instance, TestProfile.NewSettings());
        // A failed setup must leave the profile looking new so that setup runs again.
        Assert.True(await nextStart.IsFirstTimeSetupAsync());
        // Removes the file blocking Media so later tests find a usable profile.
        EmptyProfile();
    }

    private static void EmptyProfile()
    {
        // Pooled connections would keep writing to the deleted database file.
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        if (Directory.Exists(TestProfile.VelreRiaFolder))
        {
            Directory.Delete(TestProfile.VelreRiaFolder, recursive: true);
        }
    }
}
