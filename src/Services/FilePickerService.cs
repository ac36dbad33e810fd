using VelreRia.Contracts.Services;
using Windows.Storage;
using Windows.Storage.Pickers;

namespace VelreRia.Services;

/// <summary>
/// Lets the manager pick an image file and keeps a copy of it in the app's local folder, so a
/// background stays usable when the original file moves.
/// </summary>
public class FilePickerService : IFilePickerService
{
    /// <summary>
    /// Null when the picker is cancelled.
    /// </summary>
    public async Task<StorageFile?> PickImageFileAsync()
    {
        var picker = new FileOpenPicker
        {
            ViewMode = PickerViewMode.Thumbnail,
            SuggestedStartLocation = PickerLocationId.PicturesLibrary
        };
        picker.FileTypeFilter.Add(".jpg");
        picker.FileTypeFilter.Add(".jpeg");
        picker.FileTypeFilter.Add(".png");
        picker.FileTypeFilter.Add(".bmp");
        picker.FileTypeFilter.Add(".gif");

        // A desktop app's picker needs the window that owns it.
        var hwnd = WinRT.Interop.WindowNative.GetWindowHandle(App.MainWindow);
        WinRT.Interop.InitializeWithWindow.Initialize(picker, hwnd);

        return await picker.PickSingleFileAsync();
    }

    /// <summary>
    /// Copies the file into the local folder under the given name, replacing a file of that name,
    /// and returns the copy's full path.
    /// </summary>
    public async Task<string> CopyFileToLocalFolderAsync(StorageFile file, string fileName)
    {
        var localFolder = ApplicationData.Current.LocalFolder;
        var copy = await file.CopyAsync(localFolder, fileName, NameCollisionOption.ReplaceExisting);
        return copy.Path;
    }
}
