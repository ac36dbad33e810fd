using VelreRia.Properties;

namespace VelreRia.Helpers;

public static class ResourceExtensions
{
    /// <summary>
    /// A missing key returns the key itself, so text without a translation shows its key.
    /// </summary>
    public static string GetLocalized(this string resourceKey) => Resources.ResourceManager.GetString(resourceKey) ?? resourceKey;
}
