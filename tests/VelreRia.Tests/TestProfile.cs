using System.Runtime.CompilerServices;
using Microsoft.Extensions.Configuration;
using VelreRia.Services;

// The tests share one profile folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelreRia.Tests;

/// <summary>
/// Points LocalApplicationData at a fresh folder for the whole test run, so the program's settings
/// file, database and media folder are the tests' own.
/// </summary>
internal static class TestProfile
{
    public static string DataHome { get; } = Path.Combine(Path.GetTempPath(), "velreria-tests-" + Guid.NewGuid().ToString("N"));

    [ModuleInitializer]
    internal static void Initialize()
    {
        Directory.CreateDirectory(DataHome);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
    }

    public static string VelreRiaFolder => Path.Combine(DataHome, "VelreRia");

    public static LocalSettingsService NewSettings() => new(new ConfigurationBuilder().Build());
}
