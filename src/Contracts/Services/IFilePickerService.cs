using Windows.Storage;

namespace VelreRia.Contracts.Services;

public interface IFilePickerService
{
    /// <summary>
    /// Returns null when the pick yields no file.
    /// </summary>
    Task<StorageFile?> PickImageFileAsync();

    Task<string> CopyFileToLocalFolderAsync(StorageFile file, string fileName);
}
