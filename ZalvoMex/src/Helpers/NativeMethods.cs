/*
 * Declares Win32 entry points for INI-file profile strings, GDI object deletion and window
 * enabling, plus three shell property keys.
 */
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Threading;

namespace ZalvoMex.Helpers
{
    internal static class NativeMethods
    {
        /// <summary>
        /// The three keys share this format id and differ only by property ids 2, 4 and 5.
        /// </summary>
        private static readonly Guid AppUserModelGuid = Guid.Parse("{9F4C2855-9F79-4B39-A8D0-E1D42DE1D5F3}");
        private static readonly PropertyKey AppUserModelRelaunchCommand = new PropertyKey(AppUserModelGuid, 2);
        private static readonly PropertyKey AppUserModelRelaunchDisplayNameResource = new PropertyKey(AppUserModelGuid, 4);
        private static readonly PropertyKey AppUserModelId = new PropertyKey(AppUserModelGuid, 5);

        /// <summary>
        /// The Unicode charset binds the wide-character form. The value goes into retVal, at most
        /// size characters, and the return counts the characters copied; def is used when the key
        /// is missing.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        internal static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        internal static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr hObject);

        [DllImport("user32.dll")]
        internal static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
    }
}
