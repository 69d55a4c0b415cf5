/*
 * Declares the Win32 GetCursorPos call from user32.dll, which writes the cursor's screen position
 * into a sequential POINT of two ints.
 */
using System.Runtime.InteropServices;
using System.Windows;

namespace PurpleStyles.Helpers
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool GetCursorPos(out POINT point);
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        public readonly int X;
        public readonly int Y;
    }

}
