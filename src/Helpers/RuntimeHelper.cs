using System.Runtime.InteropServices;
using System.Text;

namespace VelreRia.Helpers;

public class RuntimeHelper
{
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern int GetCurrentPackageFullName(ref int packageFullNameLength, StringBuilder? packageFullName);

    /// <summary>
    /// True when the program runs from an MSIX package. Off Windows there is no package identity,
    /// so the answer is false.
    /// </summary>
    public static bool IsMSIX
    {
        get
        {
            if (!OperatingSystem.IsWindows())
            {
                return false;
            }

            var length = 0;
            return GetCurrentPackageFullName(ref length, null) != 15700L;
        }
    }
}
