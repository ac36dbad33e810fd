/*
 * Declares one P/Invoke binding to WindowsAppRuntime_EnsureIsLoaded in
 * Microsoft.WindowsAppRuntime.dll, matched by its exact name and returning an int.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using WinRT;

namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS
{
    internal static class NativeMethods
    {
        [DllImport("Microsoft.WindowsAppRuntime.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        internal static extern int WindowsAppRuntime_EnsureIsLoaded();
    }
   
}
