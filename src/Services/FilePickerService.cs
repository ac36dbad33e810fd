using VelreRia.Contracts.Services;
using Windows.Storage;

namespace VelreRia.Services;

public class FilePickerService : IFilePickerService
{
    public Task<StorageFile?> PickImageFileAsync() => Task.FromResult<StorageFile?>(null);
    public Task<string> CopyFileToLocalFolderAsync(StorageFile file, string fileName) => Task.FromResult(string.Empty);
}
