using System.Text.Json.Nodes;
using VelreRia.Models;
using VelreRia.Services;

namespace VelreRia.Tests;

public class KioskSettingsTests
{
    [Fact]
    public async Task SavedKioskSettingsAreReadBackFromTheSettingsFile()
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        var settings = await kioskService.GetKioskSettingsAsync();
        settings.Mode = KioskMode.WebBrowser;
        settings.WebBrowser.HomeUrl = "https://example.org/home";

        await kioskService.SaveKioskSettingsAsync(settings);

        var file = Path.Combine(TestProfile.VelreRiaFolder, "ApplicationData", "LocalSettings.json");
        var stored = JsonNode.Parse(File.ReadAllText(file))!["KioskSettings"]!;
        Assert.Equal((int)KioskMode.WebBrowser, stored["Mode"]!.GetValue<int>());

        var readBack = await new KioskService(TestProfile.NewSettings()).GetKioskSettingsAsync();
        Assert.Equal(KioskMode.WebBrowser, readBack.Mode);
        Assert.Equal("https://example.org/home", readBack.WebBrowser.HomeUrl);
    }
}
