using System;
using System.IO;
using System.Text.Json;

namespace VelreRia.Models;

/// <summary>
/// IoT Hub configuration that can be saved and loaded from file
/// </summary>
public class IoTConfiguration
{
    public string? ConnectionString { get; set; }

    private static readonly string ConfigFilePath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        "VelreRia",
        "iot_config.json");

    /// <summary>
    /// Load IoT configuration from file
    /// </summary>
    public static IoTConfiguration Load()
    {
        // Any read or parse failure, and a file that deserializes to null, falls back to an empty
        // configuration instead of throwing.
        try
        {
            if (File.Exists(ConfigFilePath))
            {
                var json = File.ReadAllText(ConfigFilePath);
                return JsonSerializer.Deserialize<IoTConfiguration>(json) ?? new IoTConfiguration();
            }
        }
        catch (Exception)
        {
            // Return default configuration if loading fails
        }
        
        return new IoTConfiguration();
    }

    /// <summary>
    /// Save IoT configuration to file
    /// </summary>
    public static void Save(IoTConfiguration config)
    {
        try
        {
            var directory = Path.GetDirectoryName(ConfigFilePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            var json = JsonSerializer.Serialize(config, new JsonSerializerOptions { WriteIndented = true });
            // The whole file is rewritten on each save. Failures are swallowed, so callers cannot
            // tell whether the value was persisted.
            File.WriteAllText(ConfigFilePath, json);
        }
        catch (Exception)
        {
            // Don't throw - IoT config saving shouldn't break the app
        }
    }

    /// <summary>
    /// Check if a connection string is configured
    /// </summary>
    public static bool HasConnectionString()
    {
        // The file is read again on every call with nothing cached, so a value just saved is seen
        // at once.
        var config = Load();
        return !string.IsNullOrEmpty(config.ConnectionString);
    }

    /// <summary>
    /// Get the configured connection string, or the default one
    /// </summary>
    public static string GetConnectionString()
    {
        var config = Load();
        // An empty string in the file counts as missing, the same as an absent file, and yields
        // the default.
        if (string.IsNullOrEmpty(config.ConnectionString))
        {
            return GetDefaultConnectionString();
        }
        return config.ConnectionString;
    }

    /// <summary>
    /// Get the default connection string
    /// </summary>
    private static string GetDefaultConnectionString()
    {
        return "HostName=kiosk-hub.example;SharedAccessKeyName=iothubowner;SharedAccessKey=YOUR_KEY_HERE";
    }

    /// <summary>
    /// Set the connection string and save to file
    /// </summary>
    public static void SetConnectionString(string connectionString)
    {
        // If the existing file cannot be read, Load returns an empty configuration, and this call
        // overwrites the file with it.
        var config = Load();
        config.ConnectionString = connectionString;
        Save(config);
    }
}
