/*
 * Wraps a native updater library in a static API keyed by the IntPtr handle that Create returns.
 * Create registers a USNativeContext for each nonzero handle. Start, CheckFiles, DownloadInstaller
 * and Stop store the caller's callback delegates in that context under a lock, then pass those
 * same delegates to the native call. Close removes the entry after the native close has run. While
 * a handle stays registered, the static dictionary keeps its stored delegates reachable, so native
 * code can still call them between calls. The remaining methods pass their arguments straight
 * through without looking at the registry.
 */
using System;
using System.Collections.Generic;

namespace TinyUpdater.NET
{
  public static class USNativeMethods
  {
    /// <summary>
    /// Maps each handle from a successful Create to its callbacks until Close removes it; every
    /// read and write of this dictionary happens inside _context_lock.
    /// </summary>
    private static readonly Dictionary<IntPtr, USNativeContext> _contexts = new Dictionary<IntPtr, USNativeContext>();
    /// <summary>
    /// Serialises the lookup, change and write-back sequence in each method, so two threads
    /// updating the same handle cannot interleave and lose one another's delegates.
    /// </summary>
    private static readonly object _context_lock = new object();

    /// <summary>
    /// Filled through the ref parameter of GetCompanyServiceInfo. Sequential layout keeps fields in
    /// declaration order, and Pack = 4 aligns them to at most four bytes. Order, types and every
    /// SizeConst must match the native structure byte for byte, because resizing or reordering one
    /// field shifts every field after it.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
    public struct CompanyServiceInfo
    {
      /// <summary>
      /// ByValArray embeds the array inline with exactly SizeConst elements rather than as a
      /// pointer; exeFileName is held as raw bytes while the other text fields below are char
      /// arrays.
      /// </summary>
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
      public byte[] exeFileName;
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
      public char[] exeArgument;
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2049)]
      public char[] gameArgument;
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1025)]
      public char[] gameLanguagePack;
      public uint updateMethodCode;
      public uint exeEnableFlag;
      public uint globalVersion;
      public uint forwardVersion;
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
      public char[] postPageUrl;
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4096)]
      public char[] fullDownloadUrl;
      public uint fullDownloadType;
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
      public char[] fullDownloadSize;
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
      public char[] fullDownloadVersion;
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
      public char[] message;
      /// <summary>
      /// With no MarshalAs, a bool field in a marshalled struct takes the default four-byte Win32
      /// BOOL form, so it occupies four bytes in this layout, not one.
      /// </summary>
      public bool success;
    }

    /// <summary>
    /// Registers an empty context only for a nonzero native handle. For example, if native code
    /// returns IntPtr.Zero, Create returns IntPtr.Zero unregistered, and a later Start with that
    /// handle fails at TryGetValue and returns false. Assigning through the indexer replaces any
    /// entry already stored under the same handle instead of throwing.
    /// </summary>
    public static IntPtr Create()
    {
      IntPtr handle = USNativeMethodsInternal.Create();
      if (handle == IntPtr.Zero)
      {
        return IntPtr.Zero;
      }
      lock (_context_lock)
      {
        _contexts[handle] = new USNativeContext();
      }
      return handle;
    }

    /// <summary>
    /// Takes no handle, so this setting is not tied to any registered context and is forwarded
    /// unchanged.
    /// </summary>
    public static void SetBootstrapMode(bool enable)
    {
      USNativeMethodsInternal.SetBootstrapMode(enable);
    }

    /// <summary>
    /// Also handle-free: the local version is looked up from the directory and game id alone and
    /// returned as the native uint.
    /// </summary>
    public static uint GetLocalVersion(string targetDirectory, string gameId)
    {
      return USNativeMethodsInternal.GetLocalVersion(targetDirectory, gameId);
    }

    /// <summary>
    /// Does not check tiny against the registry; the result and the filled struct come straight
    /// from the native call.
    /// </summary>
    public static bool GetCompanyServiceInfo(IntPtr tiny, ref CompanyServiceInfo companyServiceInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string address, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string gameId, uint companyId)
    {
      return USNativeMethodsInternal.GetCompanyServiceInfo(tiny, ref companyServiceInfo, address, gameId, companyId);
    }

    /// <summary>
    /// Returns false without calling native code when tiny was not registered by Create. Otherwise
    /// it overwrites every callback slot it takes, including with null, so a delegate left by an
    /// earlier run is replaced and loses its reference from the registry.
    /// </summary>
    public static bool Start(
      IntPtr tiny,
      string address,
      string gameId,
      uint companyId,
      string targetDirectory,
      uint networkThreadCount,
      uint localThreadCount,
      bool forceDirectUpdate,
      string selectFolders,
      long download_speed,
      string signed_url,
      USNativeHandler.CheckLocalFileHandler checkLocalFilesHandler,
      USNativeHandler.UpdateInfoHandler updateInfoHandler,
      USNativeHandler.DownloadByteHandler downloadByteHandler,
      USNativeHandler.DownloadFileNameHandler downloadFileNameHandler,
      USNativeHandler.ErrorHandler errorHandler,
      USNativeHandler.JobStateHandler jobStateHandler,
      USNativeHandler.LogHandler logHandler,
      USNativeHandler.ProgressHandler progressHandler,
      USNativeHandler.UpdateTargetHandler updateTargetVersionHandler,
      USNativeHandler.FileCheckProgressHandler fileCheckProgressHandler,
      USNativeHandler.UpdateModeHandler updateModeHandler,
      USNativeHandler.LevelInfoHandler levelInfoHandler,
      USNativeHandler.CompletedLevelHandler completedLevelHandler,
      USNativeHandler.PausedHandler pausedHandler,
      USNativeHandler.FinishedWithIPHandler finishedHandler)
    {
      USNativeContext context;
      lock (_context_lock)
      {
        if (!_contexts.TryGetValue(tiny, out context))
        {
          return false;
        }
        context.CheckLocalFile = checkLocalFilesHandler;
        context.UpdateInfo = updateInfoHandler;
        context.DownloadByte = downloadByteHandler;
        context.DownloadFileName = downloadFileNameHandler;
        context.Error = errorHandler;
        context.JobState = jobStateHandler;
        context.Log = logHandler;
        context.Progress = progressHandler;
        context.UpdateTarget = updateTargetVersionHandler;
        context.FileCheckProgress = fileCheckProgressHandler;
        context.UpdateMode = updateModeHandler;
        context.LevelInfo = levelInfoHandler;
        context.CompletedLevel = completedLevelHandler;
        context.Paused = pausedHandler;
        context.FinishedWithIP = finishedHandler;
        // USNativeContext is a struct, so TryGetValue returned a copy; without this write-back the
        // dictionary would keep the old delegates, and the new ones would have no reference held
        // while native code keeps their function pointers.
        _contexts[tiny] = context;
      }
      // The native call runs outside the lock, so neither the native work nor callbacks raised
      // during it hold _context_lock. It passes the copy's delegates, which are the same instances
      // now stored in the dictionary.
      return USNativeMethodsInternal.Start(
        tiny,
        address,
        gameId,
        companyId,
        targetDirectory,
        networkThreadCount,
        localThreadCount,
        forceDirectUpdate,
        selectFolders,
        download_speed,
        signed_url,
        context.CheckLocalFile,
        context.UpdateInfo,
        context.DownloadByte,
        context.DownloadFileName,
        context.Error,
        context.JobState,
        context.Log,
        context.Progress,
        context.UpdateTarget,
        context.FileCheckProgress,
        context.UpdateMode,
        context.LevelInfo,
        context.CompletedLevel,
        context.Paused,
        context.FinishedWithIP);
    }

    /// <summary>
    /// Uses the same register-then-call pattern as Start but takes no forceDirectUpdate and no
    /// level handlers. LevelInfo and CompletedLevel keep whatever an earlier Start on this handle
    /// stored.
    /// </summary>
    public static bool CheckFiles(
      IntPtr tiny,
      string address,
      string gameId,
      uint companyId,
      string targetDirectory,
      uint networkThreadCount,
      uint localThreadCount,
      string selectFolders,
      long download_speed,
      string signed_url,
      USNativeHandler.CheckLocalFileHandler checkLocalFilesHandler,
      USNativeHandler.UpdateInfoHandler updateInfoHandler,
      USNativeHandler.DownloadByteHandler downloadByteHandler,
      USNativeHandler.DownloadFileNameHandler downloadFileNameHandler,
      USNativeHandler.ErrorHandler errorHandler,
      USNativeHandler.JobStateHandler jobStateHandler,
      USNativeHandler.LogHandler logHandler,
      USNativeHandler.ProgressHandler progressHandler,
      USNativeHandler.UpdateTargetHandler updateTargetVersionHandler,
      USNativeHandler.FileCheckProgressHandler fileCheckProgressHandler,
      USNativeHandler.UpdateModeHandler updateModeHandler,
      USNativeHandler.PausedHandler pausedHandler,
      USNativeHandler.FinishedWithIPHandler finishedHandler)
    {
      USNativeContext context;
      lock (_context_lock)
      {
        if (!_contexts.TryGetValue(tiny, out context))
        {
          return false;
        }
        context.CheckLocalFile = checkLocalFilesHandler;
        context.UpdateInfo = updateInfoHandler;
        context.DownloadByte = downloadByteHandler;
        context.DownloadFileName = downloadFileNameHandler;
        context.Error = errorHandler;
        context.JobState = jobStateHandler;
        context.Log = logHandler;
        context.Progress = progressHandler;
        context.UpdateTarget = updateTargetVersionHandler;
        context.FileCheckProgress = fileCheckProgressHandler;
        context.UpdateMode = updateModeHandler;
        context.Paused = pausedHandler;
        context.FinishedWithIP = finishedHandler;
        // Writes the changed copy back for the same reason as in Start; without it, the stored
        // delegates would stay the old ones.
        _contexts[tiny] = context;
      }
      // Called outside the lock, with the delegates that were just stored.
      return USNativeMethodsInternal.CheckFiles(
        tiny,
        address,
        gameId,
        companyId,
        targetDirectory,
        networkThreadCount,
        localThreadCount,
        selectFolders,
        download_speed,
        signed_url,
        context.CheckLocalFile,
        context.UpdateInfo,
        context.DownloadByte,
        context.DownloadFileName,
        context.Error,
        context.JobState,
        context.Log,
        context.Progress,
        context.UpdateTarget,
        context.FileCheckProgress,
        context.UpdateMode,
        context.Paused,
        context.FinishedWithIP);
    }

    /// <summary>
    /// Sets only seven slots: UpdateInfo, DownloadByte, DownloadFileName, Error, Log, Progress and
    /// FinishedWithIP. CheckLocalFile, JobState, UpdateTarget and the other slots keep what earlier
    /// calls stored. relay_download is forwarded as given.
    /// </summary>
    public static bool DownloadInstaller(
      IntPtr tiny,
      string address,
      string gameId,
      uint companyId,
      string targetDirectory,
      bool relay_download,
      USNativeHandler.UpdateInfoHandler updateInfoHandler,
      USNativeHandler.DownloadByteHandler downloadByteHandler,
      USNativeHandler.DownloadFileNameHandler downloadFileNameHandler,
      USNativeHandler.ErrorHandler errorHandler,
      USNativeHandler.LogHandler logHandler,
      USNativeHandler.ProgressHandler progressHandler,
      USNativeHandler.FinishedWithIPHandler finishedHandler)
    {
      USNativeContext context;
      lock (_context_lock)
      {
        if (!_contexts.TryGetValue(tiny, out context))
        {
          return false;
        }
        context.UpdateInfo = updateInfoHandler;
        context.DownloadByte = downloadByteHandler;
        context.DownloadFileName = downloadFileNameHandler;
        context.Error = errorHandler;
        context.Log = logHandler;
        context.Progress = progressHandler;
        context.FinishedWithIP = finishedHandler;
        // Write-back of the struct copy; the seven new delegates stay referenced only through this
        // entry.
        _contexts[tiny] = context;
      }
      return USNativeMethodsInternal.DownloadInstaller(
        tiny,
        address,
        gameId,
        companyId,
        targetDirectory,
        relay_download,
        context.UpdateInfo,
        context.DownloadByte,
        context.DownloadFileName,
        context.Error,
        context.Log,
        context.Progress,
        context.FinishedWithIP);
    }

    /// <summary>
    /// Stores stoppedHandler before the native stop, so the delegate stays referenced after this
    /// method returns, until a later Stop replaces it or Close drops the entry. An unregistered
    /// handle returns false without reaching native code.
    /// </summary>
    public static bool Stop(IntPtr tiny, USNativeHandler.StoppedHandler stoppedHandler)
    {
      USNativeContext context;
      lock (_context_lock)
      {
        if (!_contexts.TryGetValue(tiny, out context))
        {
          return false;
        }
        context.Stopped = stoppedHandler;
        _contexts[tiny] = context;
      }
      return USNativeMethodsInternal.Stop(tiny, context.Stopped);
    }

    /// <summary>
    /// Unlike the methods that take callbacks, this one and the calls after it do not consult the
    /// registry, so they reach native code even for a handle never registered or already closed;
    /// force_gv defaults to 0.
    /// </summary>
    public static bool CheckLatestVersion(
      IntPtr tiny,
      string address,
      string gameId,
      uint companyId,
      string targetDirectory,
      bool hashCheck,
      uint force_gv = 0)
    {
      return USNativeMethodsInternal.CheckLatestVersion(
        tiny,
        address,
        gameId,
        companyId,
        targetDirectory,
        hashCheck,
        force_gv);
    }

    /// <summary>
    /// Returns the native uint result rather than a bool. When path is omitted it is forwarded as
    /// null, and force_gv as 0.
    /// </summary>
    public static uint CheckFilesHash(
      IntPtr tiny,
      string address,
      string gameId,
      uint companyId,
      string targetDirectory,
      string path = null,
      uint force_gv = 0)
    {
      return USNativeMethodsInternal.CheckFilesHash(
        tiny,
        address,
        gameId,
        companyId,
        targetDirectory,
        path,
        force_gv);
    }

    /// <summary>
    /// Takes the folder selection as one string, like the selectFolders argument of Start and
    /// CheckFiles, and forwards it unchanged.
    /// </summary>
    public static bool CheckSelectedFolders(
      IntPtr tiny,
      string address,
      string gameId,
      uint companyId,
      string targetDirectory,
      string selectedFolders)
    {
      return USNativeMethodsInternal.CheckSelectedFolders(
        tiny,
        address,
        gameId,
        companyId,
        targetDirectory,
        selectedFolders);
    }

    /// <summary>
    /// downloadSpeed is a long like download_speed in Start and CheckFiles; no range check is made
    /// here, so zero or negative values reach native code as given.
    /// </summary>
    public static bool SetDownloadSpeed(IntPtr tiny, long downloadSpeed)
    {
      return USNativeMethodsInternal.SetDownloadSpeed(tiny, downloadSpeed);
    }

    /// <summary>
    /// Pause and Resume register no callbacks of their own; any PausedHandler in the context is the
    /// one last stored by Start or CheckFiles.
    /// </summary>
    public static bool Pause(IntPtr tiny)
    {
      return USNativeMethodsInternal.Pause(tiny);
    }

    public static bool Resume(IntPtr tiny)
    {
      return USNativeMethodsInternal.Resume(tiny);
    }

    /// <summary>
    /// closedHandler is kept in the context until native close has run, and the context is
    /// dropped only afterwards. Callbacks fired while closing still find their delegates alive.
    /// The entry is removed whether or not the native close succeeded.
    /// </summary>
    public static bool Close(IntPtr tiny, USNativeHandler.ClosedHandler closedHandler)
    {
      // When the handle is unknown, nothing is stored here, but the native close below is still
      // called with closedHandler.
      lock (_context_lock)
      {
        if (_contexts.TryGetValue(tiny, out USNativeContext context))
        {
          context.Closed = closedHandler;
          _contexts[tiny] = context;
        }
      }
      // Runs between the two locks, so the registry is not held during the native close, and the
      // entry, with all its delegates, is still present for callbacks raised while it runs.
      bool result = USNativeMethodsInternal.Close(tiny, closedHandler);
      lock (_context_lock)
      {
        // Removing a key that is absent returns false without throwing, so a second Close or a
        // Close on an unregistered handle leaves the registry unchanged.
        _contexts.Remove(tiny);
      }
      return result;
    }
  }

  /// <summary>
  /// Holds one delegate slot per callback type for a single handle. Being a value type, each method
  /// reads a copy out of _contexts, changes it and writes it back. A slot keeps its delegate until
  /// a later call assigns it again or Close removes the whole entry.
  /// </summary>
  internal struct USNativeContext
  {
    public USNativeHandler.CheckLocalFileHandler CheckLocalFile;

    public USNativeHandler.UpdateInfoHandler UpdateInfo;

    public USNativeHandler.DownloadByteHandler DownloadByte;

    public USNativeHandler.DownloadFileNameHandler DownloadFileName;

    public USNativeHandler.ErrorHandler Error;

    public USNativeHandler.JobStateHandler JobState;

    public USNativeHandler.LogHandler Log;

    public USNativeHandler.ProgressHandler Progress;

    public USNativeHandler.UpdateTargetHandler UpdateTarget;

    public USNativeHandler.FileCheckProgressHandler FileCheckProgress;

    public USNativeHandler.UpdateModeHandler UpdateMode;

    public USNativeHandler.LevelInfoHandler LevelInfo;

    public USNativeHandler.CompletedLevelHandler CompletedLevel;

    public USNativeHandler.CheckFilesHashHandler CheckFilesHash;

    /// <summary>
    /// Stopped is assigned only by Stop, for a registered handle.
    /// </summary>
    public USNativeHandler.StoppedHandler Stopped;

    public USNativeHandler.FinishedHandler Finished;

    public USNativeHandler.FinishedWithIPHandler FinishedWithIP;

    public USNativeHandler.PausedHandler Paused;

    /// <summary>
    /// Closed is assigned only by Close, and only while the handle is still registered.
    /// </summary>
    public USNativeHandler.ClosedHandler Closed;
  }

  /// <summary>
  /// Delegate types for the native callbacks. UnmanagedFunctionPointer with StdCall makes each
  /// delegate marshal to a stdcall function pointer, so each signature here must match the native
  /// callback's parameters and return type exactly.
  /// </summary>
  public static class USNativeHandler
  {
    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void CheckFilesHashHandler(bool valid);

    /// <summary>
    /// Returns a bool, so the managed handler's result is handed back to the native code that
    /// invoked it.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate bool CheckLocalFileHandler(uint localVersion);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void ClosedHandler();

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void CompletedLevelHandler(uint level);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void DownloadByteHandler(uint bytes);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void DownloadFileNameHandler(string fileName);

    /// <summary>
    /// ErrorHandler and LogHandler share the same uint-plus-string shape; the string arrives
    /// through default delegate string marshalling, since no MarshalAs is given.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void ErrorHandler(uint code, string msg);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void FileCheckProgressHandler(ulong check, ulong total);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void FinishedHandler();

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void FinishedWithIPHandler(string ipListStr);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void JobStateHandler(uint state);

    /// <summary>
    /// Reports a file count as uint and a byte total as ulong, the same count-then-bytes pair as
    /// UpdateInfoHandler.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void LevelInfoHandler(uint level1FileCount, ulong level1UpdateBytes);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void LogHandler(uint code, string msg);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void PausedHandler();

    /// <summary>
    /// Byte totals use ulong, so they are not limited to four-byte values, while currentCount stays
    /// a uint.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void ProgressHandler(ulong updated, ulong total, uint currentCount);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void StoppedHandler();

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void UpdateInfoHandler(uint totalUpdateFileCount, ulong totalUpdateBytes);

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void UpdateModeHandler(uint mode);

    /// <summary>
    /// The only callback besides CheckLocalFileHandler that returns a value; the uint it returns
    /// goes back to native code.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate uint UpdateTargetHandler(uint globalVersion, uint forwardVersion);
  }
}
