/*
 * Declares the Windows Restart Manager calls in rstrtmgr.dll and their structures, which find the
 * processes that hold given files open. A caller starts a session, registers the files, asks
 * RmGetList for the processes, and ends the session with the handle from the start. Each call
 * returns zero on success.
 */
namespace ZalvoMex.Natives
{
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Security.Principal;

    public static class Win32ProcessesMethods
    {
        /// <summary>
        /// The reboot-reason value RmGetList reports when no reboot is needed.
        /// </summary>
        internal const int RmRebootReasonNone = 0;

        private const int CCH_RM_MAX_APP_NAME = 255;

        private const int CCH_RM_MAX_SVC_NAME = 63;

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        internal static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        [DllImport("rstrtmgr.dll")]
        internal static extern int RmEndSession(uint pSessionHandle);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        internal static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames, uint nApplications, [In] RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

        /// <summary>
        /// On entry, pnProcInfo is the length of rgAffectedApps, and pnProcInfoNeeded receives the
        /// count needed. A first call with length zero can therefore size the array for a second
        /// call.
        /// </summary>
        [DllImport("rstrtmgr.dll")]
        internal static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In][Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;

            /// <summary>
            /// ByValTStr with the constant plus one for the terminating null gives the fixed-length
            /// character array that the native struct holds inline.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_APP_NAME + 1)]
            public string strAppName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_SVC_NAME + 1)]
            public string strServiceShortName;

            public RM_APP_TYPE ApplicationType;

            public uint AppStatus;

            public uint TSSessionId;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        /// <summary>
        /// Has no StructLayout attribute, and a C# struct is sequential by default, so the process
        /// id and start time are laid out as in the native struct.
        /// </summary>
        internal struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;

            [System.ObsoleteAttribute]
            public FILETIME ProcessStartTime;
        }

        /// <summary>
        /// The values match the native RM_APP_TYPE enumeration read into ApplicationType.
        /// </summary>
        internal enum RM_APP_TYPE
        {
            RmUnknownApp = 0,

            RmMainWindow = 0x00_00_00_01,
            RmOtherWindow = 0x00_00_00_02,
            RmService = 0x00_00_00_03,
            RmExplorer = 0x00_00_00_04,
            RmConsole = 0x00_00_00_05,
            RmCritical = 0x00_00_03_E8,
        }
    }
}
