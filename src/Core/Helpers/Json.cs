using System.Text.Json;

namespace VelreRia.Core.Helpers;

public static class Json
{
    /// <summary>
    /// Serialization runs on the thread pool, which keeps the calling thread free.
    /// </summary>
    public static async Task<string> StringifyAsync(object value) =>
        await Task.Run(() => JsonSerializer.Serialize(value));
}
