/*
 * Models a launcher tile with a name, description, browser or RSS type, data URL, icon, display
 * order, size and an integer enabled flag. It also models the counters and error texts produced by
 * watchdog task management.
 */
namespace VelreRia.Models;

public partial class AppTile
{
    public string TileName { get; set; } = string.Empty;
    public string Description
    {
        get; set;
    } = string.Empty;
    public TileType TileType
    {
        get; set;
    }
    public string DataUrl { get; set; } = string.Empty;
    public string IconPath { get; set; } = string.Empty;
    public int DisplaySequence
    {
        get; set;
    }
    public int Size
    {
        get; set;
    } = 1; // Default to single size for backwards compatibility
    public int Enabled
    {
        get; set;
    } = 1;

    /// <summary>
    /// Boolean view over Enabled: only exactly 1 reads as true, so a stored 2 or -1 reads as false,
    /// and setting it writes 1 or 0.
    /// </summary>
    public bool IsEnabled
    {
        get => Enabled == 1;
        set => Enabled = value ? 1 : 0;
    }
}

public enum TileType
{
    Browser = 0,
    RSSReader = 1
}

/// <summary>
/// Results from watchdog management operations performed during kiosk initialization
/// </summary>
public class WatchdogManagementResults
{
    public int SyncedTasks
    {
        get; set;
    }
    public int DisabledDuplicates
    {
        get; set;
    }
    public int AlreadyCorrect
    {
        get; set;
    }
    public string? SyncError
    {
        get; set;
    }
    public string? DuplicateError
    {
        get; set;
    }

    /// <summary>
    /// Sums the three counters; for example, 2 synced, 1 disabled and 4 already correct gives 7.
    /// </summary>
    public int TotalOperations => SyncedTasks + DisabledDuplicates + AlreadyCorrect;
    public bool HasErrors => !string.IsNullOrEmpty(SyncError) || !string.IsNullOrEmpty(DuplicateError);
}
