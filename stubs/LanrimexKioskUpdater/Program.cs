// Stand-in for the vendor's kiosk updater (LanrimexKioskUpdater.exe), which this repository does
// not hold. Not the vendor's code. UpdateService.InstallUpdateAsync starts it with the downloaded
// zip, the app folder, the main executable's path and whether the update is partial; it waits
// until that program has exited, unpacks the zip into the app folder, overwriting (partial or
// not), and starts the program again: the .exe, or the apphost without .exe when that is absent.
using System.Diagnostics;
using System.IO.Compression;

var (zip, appFolder, exe) = (args[0], args[1], args[2]);
var program = File.Exists(exe) ? exe : Path.ChangeExtension(exe, null);
foreach (var running in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exe)))
{
    if (running.MainModule?.FileName == program)
    {
        running.WaitForExit();
    }
}

ZipFile.ExtractToDirectory(zip, appFolder, overwriteFiles: true);
Process.Start(program);
