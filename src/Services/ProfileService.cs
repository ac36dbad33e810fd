using Windows.Storage;

namespace VelreRia.Services;

/// <summary>
/// The program's data folders under LocalApplicationData/VelreRia, created when absent: the base
/// folder and its Media folder, which holds playlist.wpl and the media files it names by file name
/// (the sync downloads them there and the playlist editor copies them there).
/// </summary>
public static class ProfileService
{
    public static async Task<StorageFolder> GetBaseFolderAsync()
    {
        var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelreRia");
        Directory.CreateDirectory(path);
        return await StorageFolder.GetFolderFromPathAsync(path);
    }

    public static async Task<StorageFolder> GetMediaFolderAsync()
    {
        var baseFolder = await GetBaseFolderAsync();
        return await baseFolder.CreateFolderAsync("Media", CreationCollisionOption.OpenIfExists);
    }

    public static Task<StorageFolder> GetMediaFilesFolderAsync() => GetMediaFolderAsync();
}
