/*
 * Declares the Win32 calls and structures for starting a process with CreateProcess, resuming its
 * thread, waiting on it and closing its handles. StartUpInfo and ProcessInformation mirror
 * STARTUPINFO and PROCESS_INFORMATION field for field, so their order must stay as it is.
 * CreateProcess returns a process handle and a thread handle, and each needs CloseHandle.
 */
using System.Runtime.InteropServices;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// CharSet.Auto marshals the strings as Unicode on current Windows, which matches the Unicode
    /// CreateProcess below.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct StartUpInfo
    {
        /// <summary>
        /// Win32 requires this field to hold the struct's size in bytes, for example from
        /// Marshal.SizeOf.
        /// </summary>
        public int Cb;
        public string LpReserved;
        public string LpDesktop;
        public string LpTitle;
        public int DwX;
        public int DwY;
        public int DwXSize;
        public int DwYSize;
        public int DwXCountChars;
        public int DwYCountChars;
        public int DwFillAttribute;
        public int DwFlags;
        public short WShowWindow;
        public short CbReserved2;
        public nint LpReserved2;
        public nint HStdInput;
        public nint HStdOutput;
        public nint HStdError;
    }

    /// <summary>
    /// C# structs are laid out sequentially by default, so this plain layout of handles and ids
    /// needs no attribute.
    /// </summary>
    public struct ProcessInformation
    {
        public nint HProcess;
        public nint HThread;
        public int DwProcessId;
        public int DwThreadId;
    }

    public static class Kernel32Helper
    {
        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error give the cause when this returns false.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool CreateProcess(
            nint lpApplicationName,
            string lpCommandLine,
            nint lpProcessAttributes,
            nint lpThreadAttributes,
            bool bInheritHandles,
            uint dwCreationFlags,
            nint lpEnvironment,
            string lpCurrentDirectory,
            [In] ref StartUpInfo lpStartupInfo,
            out ProcessInformation lpProcessInformation);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(nint hObject);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint WaitForSingleObject(nint hHandle, uint dwMilliseconds);

        /// <summary>
        /// Returns the thread's previous suspend count, or 0xFFFFFFFF on failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint ResumeThread(nint hThread);
    }
}
