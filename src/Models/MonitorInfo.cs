/*
 * Describes one display's position, size, power and brightness, and derives display text and state
 * flags from those stored values.
 */
namespace VelreRia.Models;

public class MonitorInfo
{
    public bool IsPrimary { get; set; }
    public bool IsActive { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    /// <summary>
    /// Example: Width 1920 and Height 1080 give 1920x1080.
    /// </summary>
    public string Resolution => $"{Width}x{Height}";
    public string DeviceName { get; set; } = string.Empty;
    public bool IsPoweredOn { get; set; } = true;
    public int MaxBrightness { get; set; } = 100;
    public int Brightness { get; set; } = 0;
    public int MinBrightness { get; set; } = 0;
    public string PowerState => IsPoweredOn ? "On" : "Off";
    public string BrightnessState => Brightness == 0 ? "Dark" : $"Brightness: {Brightness}%";
    /// <summary>
    /// Brightness defaults to 0, so a new instance is Dark. Power off makes both flags false.
    /// </summary>
    public bool IsDark => IsPoweredOn && Brightness == 0;
    public bool IsWorking => IsPoweredOn && Brightness > 0;
}
