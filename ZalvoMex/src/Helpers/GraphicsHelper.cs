/*
 * Reads the screen's logical DPI once through GDI and keeps its ratio to 96 for later calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace ZalvoMex.Helpers
{
    public static class GraphicsHelper
    {
        private const int DefaultDpiScaleFactor = 1;
        private static double _dpiScale;
        private const int LogPixelsX = 88;

        /// <summary>
        /// The screen's DPI against 96, read once; DefaultDpiScaleFactor when it can't be read.
        /// </summary>
        public static double GetDpiScale()
        {
            // Zero means the scale has not been read yet, since a stored scale is always positive.
            if (_dpiScale > 0)
            {
                return _dpiScale;
            }
            IntPtr dc = GetDC(IntPtr.Zero);
            // The LogPixelsX index asks the screen device context for its horizontal logical DPI.
            int dpi = GetDeviceCaps(dc, LogPixelsX);
            ReleaseDC(IntPtr.Zero, dc);
            // At 144 DPI the scale is 1.5. A failed read that gives 0 falls back to 1.
            return _dpiScale = dpi > 0 ? dpi / 96d : DefaultDpiScaleFactor;
        }

        [SuppressUnmanagedCodeSecurity, DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [SuppressUnmanagedCodeSecurity, DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [SuppressUnmanagedCodeSecurity, DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
    }
}
