/*
 * Declares the managed entry points into a native updater library, all with the cdecl calling
 * convention, where the caller cleans the stack. Create yields an opaque handle as an IntPtr, and
 * each entry point with a tiny parameter receives such a handle to act on that native instance.
 * Each text argument states its own encoding: address, game id, folder selections and signed URLs
 * go as single-byte ANSI strings, and directories and paths go as UTF-16. Results flow back
 * through delegates passed as function pointers, so the order and types of every parameter must
 * match the native signatures exactly.
 */
using System;
using System.Runtime.InteropServices;

namespace TinyUpdater.NET
{
    // these API calls deal with the native typed objects used to pass more complex data into and out of Native library
    static internal class USNativeMethodsInternal
    {
        #region P/Invoke Native function calls
        // all extern/native functions must pass UnmanagedCode verification check
        // methods must not be private
        const string DllName = "NCTinyUpdater.dll";
        /// <summary>
        /// Returns the native instance handle as a raw IntPtr, and nothing in this class wraps or
        /// releases it. PreserveSig only restates the DllImport default, so the native return value
        /// comes back unchanged instead of being turned into an exception. SetLastError, used on
        /// every import here, makes the runtime save the native last-error value after the call,
        /// readable through Marshal.GetLastWin32Error.
        /// </summary>
        [PreserveSig]
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr /*USTinyHandle*/ Create();

        /// <summary>
        /// Takes no handle, so the flag is not tied to any instance from Create. The bool has no
        /// MarshalAs, so it travels as a four-byte Win32 BOOL, nonzero for true.
        /// </summary>
        [DllImport(DllName, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBootstrapMode(bool enable);

        /// <summary>
        /// Needs no handle either: only the target directory, sent as UTF-16, and the game id, sent
        /// as ANSI, are passed in. The result is a 32-bit unsigned value that this class passes
        /// through without interpreting.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint GetLocalVersion([MarshalAs(UnmanagedType.LPWStr)] string targetDirectory,
																			   [MarshalAs(UnmanagedType.LPStr)] string gameId);

        /// <summary>
        /// The struct is passed by reference with In and Out, so the native side sees its current
        /// fields and the caller sees any changes after the call. Its managed layout must therefore
        /// match the native struct. The bool return has no MarshalAs, so it is read as a four-byte
        /// BOOL.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetCompanyServiceInfo(IntPtr/*USTinyHandle*/ tiny, [In, Out]ref USNativeMethods.CompanyServiceInfo companyServiceInfo,
                                                        [MarshalAs(UnmanagedType.LPStr)] string address,
                                                        [MarshalAs(UnmanagedType.LPStr)] string gameId,
                                                        uint companyId);
        
        /// <summary>
        /// The I1 return reads a single byte, matching a C++ bool. The marshaler turns each
        /// delegate into a function pointer that stays valid only while the delegate object is
        /// reachable. The caller must therefore keep every handler referenced for as long as native
        /// code may invoke it, or a callback can land on a collected thunk. download_speed is a
        /// signed 64-bit value, and a null string for selectFolders or signed_url is passed as a
        /// null pointer.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] // returns bool
        public static extern bool Start(IntPtr/*USTinyHandle*/ tiny,
                                                   [MarshalAs(UnmanagedType.LPStr)] string address,
                                                   [MarshalAs(UnmanagedType.LPStr)]string gameId,
												   uint companyId,
                                                   [MarshalAs(UnmanagedType.LPWStr)] string targetDirectory,
                                                   uint networkThreadCount,
                                                   uint localThreadCount,
                                                   bool forceDirectUpdate,
                                                   [MarshalAs(UnmanagedType.LPStr)]string selectFolders,
                                                   long download_speed,
                                                   [MarshalAs(UnmanagedType.LPStr)]string signed_url,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.CheckLocalFileHandler checkLocalFilesHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.UpdateInfoHandler updateInfoHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.DownloadByteHandler downloadByteHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.DownloadFileNameHandler downloadFileNameHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.ErrorHandler errorHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.JobStateHandler jobStateHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.LogHandler logHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.ProgressHandler progressHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.UpdateTargetHandler updateTargetVersionHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.FileCheckProgressHandler fileCheckProgressHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.UpdateModeHandler updateModeHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.LevelInfoHandler levelInfoHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.CompletedLevelHandler completedLevelHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.PausedHandler pausedHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.FinishedWithIPHandler finishedHandler);
        

        /// <summary>
        /// Takes the same leading arguments as Start, in the same order, but drops
        /// forceDirectUpdate and the level-info and completed-level handlers. Its handler list is
        /// therefore not interchangeable with Start's. The same delegate lifetime rule as Start
        /// applies to every handler passed here.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] // returns bool
		public static extern bool CheckFiles(IntPtr/*USTinyHandle*/ tiny,
												   [MarshalAs(UnmanagedType.LPStr)] string address,
												   [MarshalAs(UnmanagedType.LPStr)] string gameId,
												   uint companyId,
												   [MarshalAs(UnmanagedType.LPWStr)] string targetDirectory,
												   uint networkThreadCount,
												   uint localThreadCount,
												   [MarshalAs(UnmanagedType.LPStr)] string selectFolders,
												   long download_speed,
												   [MarshalAs(UnmanagedType.LPStr)] string signed_url,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.CheckLocalFileHandler checkLocalFilesHandler,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.UpdateInfoHandler updateInfoHandler,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.DownloadByteHandler downloadByteHandler,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.DownloadFileNameHandler downloadFileNameHandler,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.ErrorHandler errorHandler,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.JobStateHandler jobStateHandler,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.LogHandler logHandler,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.ProgressHandler progressHandler,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.UpdateTargetHandler updateTargetVersionHandler,
												   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.FileCheckProgressHandler fileCheckProgressHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.UpdateModeHandler updateModeHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.PausedHandler pausedHandler,
                                                   [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.FinishedWithIPHandler finishedHandler);


		/// <summary>
		/// Uses a smaller handler set than Start: there are no local-file check, job state, target
		/// version, file check progress, update mode or pause callbacks. relay_download, like the
		/// other bool parameters without MarshalAs, goes as a four-byte BOOL.
		/// </summary>
		[DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)] // returns bool
        public static extern bool DownloadInstaller(IntPtr/*USTinyHandle*/ tiny,
                                                          [MarshalAs(UnmanagedType.LPStr)] string address,
                                                          [MarshalAs(UnmanagedType.LPStr)] string gameId,
                                                          uint companyId,
                                                          [MarshalAs(UnmanagedType.LPWStr)] string targetDirectory,
                                                          bool relay_download,
                                                          [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.UpdateInfoHandler updateInfoHandler,
                                                          [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.DownloadByteHandler downloadByteHandler,
                                                          [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.DownloadFileNameHandler downloadFileNameHandler,
                                                          [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.ErrorHandler errorHandler,
                                                          [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.LogHandler logHandler,
                                                          [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.ProgressHandler progressHandler,
                                                          [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.FinishedWithIPHandler finishedHandler);

        /// <summary>
        /// The stoppedHandler is handed to native code as a function pointer. It must stay
        /// referenced for as long as the native side may still call it.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)] // returns bool
		public static extern bool Stop(IntPtr/*USTinyHandle*/ tiny, [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.StoppedHandler stoppedHandler);


        /// <summary>
        /// force_gv defaults to 0 through a C# optional parameter, which the compiler fills in at
        /// each call site, so the native function always receives a value. hashCheck goes as a
        /// four-byte BOOL, while the return is read as one byte.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] // returns bool
        public static extern bool CheckLatestVersion(IntPtr/*USTinyHandle*/ tiny,
													 [MarshalAs(UnmanagedType.LPStr)] string address,
													 [MarshalAs(UnmanagedType.LPStr)] string gameId,
													 uint companyId,
													 [MarshalAs(UnmanagedType.LPWStr)] string targetDirectory,
													 bool hashCheck,
													 uint force_gv = 0);

        /// <summary>
        /// Returns a uint rather than a bool, and nothing here interprets it. When path is left at
        /// its default of null, the marshaler passes a null pointer. force_gv is filled with 0 at
        /// the call site unless the caller gives one.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint CheckFilesHash(IntPtr/*USTinyHandle*/ tiny,
                                                 [MarshalAs(UnmanagedType.LPStr)] string address,
                                                 [MarshalAs(UnmanagedType.LPStr)] string gameId,
                                                 uint companyId,
                                                 [MarshalAs(UnmanagedType.LPWStr)] string targetDirectory,
                                                 [MarshalAs(UnmanagedType.LPWStr)] string path = null,
                                                 uint force_gv = 0);

        /// <summary>
        /// selectedFolders is a single ANSI string, so any set of folders has to be packed into
        /// that one string in whatever form the native side reads.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] // returns bool            
        public static extern bool CheckSelectedFolders(IntPtr/*USTinyHandle*/tiny,
													   [MarshalAs(UnmanagedType.LPStr)] string address,
													   [MarshalAs(UnmanagedType.LPStr)] string gameId,
													   uint companyId,
													   [MarshalAs(UnmanagedType.LPWStr)] string targetDirectory,
													   [MarshalAs(UnmanagedType.LPStr)] string selectedFolders);

        /// <summary>
        /// downloadSpeed has the same signed 64-bit type as the download_speed argument of Start
        /// and CheckFiles. The bool return has no MarshalAs, so it is read as a four-byte BOOL.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetDownloadSpeed(IntPtr/*USTinyHandle*/ tiny,
                                                          long downloadSpeed);

        /// <summary>
        /// Takes only the handle, so it acts solely on the native instance that handle refers to,
        /// and it reports a one-byte bool.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] // returns bool
        public static extern bool Pause(IntPtr/*USTinyHandle*/ tiny);

        /// <summary>
        /// Counterpart of Pause on the same handle, with the same one-byte bool return.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] // returns bool
        public static extern bool Resume(IntPtr/*USTinyHandle*/ tiny);

        /// <summary>
        /// Like Stop, this hands over a callback as a function pointer, so closedHandler must stay
        /// reachable while native code may still invoke it.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)] // returns bool
        public static extern bool Close(IntPtr/*USTinyHandle*/ tiny, [MarshalAs(UnmanagedType.FunctionPtr)] USNativeHandler.ClosedHandler closedHandler);

        #endregion
    }
}
