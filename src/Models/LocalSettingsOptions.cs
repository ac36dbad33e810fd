using VelreRia.Core.Services;

namespace VelreRia.Models;

/// <summary>
/// Options for local settings
/// </summary>
public class LocalSettingsOptions
{
    /// <summary>
    /// Gets or sets the directory where settings are stored
    /// </summary>
    public string ApplicationDataFolder { get; set; }
    
    /// <summary>
    /// Gets or sets the name of the settings file
    /// </summary>
    public string LocalSettingsFile { get; set; }
}
