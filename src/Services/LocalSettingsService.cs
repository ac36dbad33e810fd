using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Configuration;
using VelreRia.Contracts.Services;
using VelreRia.Models;

namespace VelreRia.Services;

/// <summary>
/// Keeps the settings as one JSON object in a file under LocalApplicationData, in the folder and
/// file that the LocalSettingsOptions section of appsettings.json names (VelreRia/ApplicationData,
/// LocalSettings.json). A missing key reads as default; saving null removes the key. The key
/// "__ALL_SETTINGS__" reads the whole object.
/// </summary>
public class LocalSettingsService : ILocalSettingsService
{
    private const string DefaultApplicationDataFolder = "VelreRia/ApplicationData";
    private const string DefaultLocalSettingsFile = "LocalSettings.json";
    private const string AllSettingsKey = "__ALL_SETTINGS__";

    private readonly string _settingsPath;
    /// <summary>
    /// Serializes the read-modify-write of each save within this instance only; other instances or
    /// processes writing the same file are not covered.
    /// </summary>
    private readonly SemaphoreSlim _lock = new(1, 1);

    public LocalSettingsService(IConfiguration configuration)
    {
        // A missing section gives default options, and each null option falls back to its
        // constant.
        var options = configuration.GetSection(nameof(LocalSettingsOptions)).Get<LocalSettingsOptions>() ?? new LocalSettingsOptions();
        var localApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        var folder = Path.Combine(localApplicationData, options.ApplicationDataFolder ?? DefaultApplicationDataFolder);
        _settingsPath = Path.Combine(folder, options.LocalSettingsFile ?? DefaultLocalSettingsFile);
    }

    public async Task<T?> ReadSettingAsync<T>(string key)
    {
        await _lock.WaitAsync();
        try
        {
            var settings = await LoadAsync();
            // With AllSettingsKey, T has to fit the whole object, for example a dictionary.
            var node = key == AllSettingsKey ? settings : settings[key];
            // A key stored as JSON null also comes back as a null node, so it reads as default.
            return node is null ? default : node.Deserialize<T>();
        }
        finally
        {
            _lock.Release();
        }
    }

    public async Task SaveSettingAsync<T>(string key, T value)
    {
        await _lock.WaitAsync();
        try
        {
            var settings = await LoadAsync();
            if (value is null)
            {
                settings.Remove(key);
            }
            else
            {
                settings[key] = JsonSerializer.SerializeToNode(value);
            }

            // The folder is created on the first save; until then every read sees an empty object.
            Directory.CreateDirectory(Path.GetDirectoryName(_settingsPath)!);
            await File.WriteAllTextAsync(_settingsPath, settings.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
        finally
        {
            _lock.Release();
        }
    }

    private async Task<JsonObject> LoadAsync()
    {
        if (!File.Exists(_settingsPath))
        {
            return new JsonObject();
        }

        // A file whose root is not an object, such as an array, reads as empty and is overwritten
        // by the next save. Text that is not JSON makes Parse throw.
        return JsonNode.Parse(await File.ReadAllTextAsync(_settingsPath)) as JsonObject ?? new JsonObject();
    }
}
