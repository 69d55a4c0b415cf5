using System;
using System.Threading;
using Formula.Updaters.Data;
using Formula.Updaters.Events;
using TinyUpdater.NET;

namespace Formula.Updaters
{
    /// <summary>
    /// The <see cref="IUpdater"/> over one <see cref="TinyUpdater"/> session: it hands the native
    /// callbacks on as <see cref="UpdaterEventArgs"/>, keeping the job's progress as they come.
    /// </summary>
    public class GameUpdater : IUpdater
    {
        private readonly TinyUpdater _tinyUpdater;
        private readonly UpdateInfo _updateInfo;

        /// <summary>
        /// Progress of the running job, written on the native thread; each event carries a copy.
        /// </summary>
        private UpdateProgressInfo _progressInfo = new UpdateProgressInfo();
        private long _downloadSpeed;

        public GameUpdater(TinyUpdater tinyUpdater, UpdateInfo updateInfo)
        {
            _tinyUpdater = tinyUpdater;
            _updateInfo = updateInfo;
            _tinyUpdater.Closed += (sender, e) => Raise(UpdaterEventType.Closed);
        }

        public event EventHandler<UpdaterEventArgs> UpdaterEvent;

        /// <summary>
        /// The thread counts go as 0, leaving them to the native side.
        /// </summary>
        public bool Start(bool forceDirectUpdate = false, string selectFolders = null)
        {
            _progressInfo = new UpdateProgressInfo();
            return USNativeMethods.Start(_tinyUpdater.Handle, _updateInfo.Address, _updateInfo.GameId, _updateInfo.CompanyId, _updateInfo.TargetDirectory,
                0, 0, forceDirectUpdate, selectFolders, Interlocked.Read(ref _downloadSpeed), _updateInfo.SignedUrl,
                OnCheckLocalFile, OnUpdateInfo, OnDownloadByte, OnDownloadFileName, OnError, OnJobState, OnLog, OnProgress,
                OnUpdateTarget, OnFileCheckProgress, OnUpdateMode, OnLevelInfo, OnCompletedLevel, OnPaused, OnFinished);
        }

        public bool CheckFiles(string selectFolders = null)
        {
            _progressInfo = new UpdateProgressInfo();
            return USNativeMethods.CheckFiles(_tinyUpdater.Handle, _updateInfo.Address, _updateInfo.GameId, _updateInfo.CompanyId, _updateInfo.TargetDirectory,
                0, 0, selectFolders, Interlocked.Read(ref _downloadSpeed), _updateInfo.SignedUrl,
                OnCheckLocalFile, OnUpdateInfo, OnDownloadByte, OnDownloadFileName, OnError, OnJobState, OnLog, OnProgress,
                OnUpdateTarget, OnFileCheckProgress, OnUpdateMode, OnPaused, OnFinished);
        }

        /// <summary>
        /// Downloads straight from the server, not through a relay.
        /// </summary>
        public bool DownloadInstaller()
        {
            _progressInfo = new UpdateProgressInfo();
            return USNativeMethods.DownloadInstaller(_tinyUpdater.Handle, _updateInfo.Address, _updateInfo.GameId, _updateInfo.CompanyId, _updateInfo.TargetDirectory,
                false, OnUpdateInfo, OnDownloadByte, OnDownloadFileName, OnError, OnLog, OnProgress, OnFinished);
        }

        public bool Pause()
        {
            return USNativeMethods.Pause(_tinyUpdater.Handle);
        }

        public bool Resume()
        {
            return USNativeMethods.Resume(_tinyUpdater.Handle);
        }

        public bool Stop()
        {
            return USNativeMethods.Stop(_tinyUpdater.Handle, () => Raise(UpdaterEventType.Stopped));
        }

        public bool SetDownloadSpeed(long bytesPerSecond)
        {
            Interlocked.Exchange(ref _downloadSpeed, bytesPerSecond);
            return USNativeMethods.SetDownloadSpeed(_tinyUpdater.Handle, bytesPerSecond);
        }

        public void Dispose()
        {
            _tinyUpdater.Dispose();
        }

        /// <summary>
        /// Always goes on with the job.
        /// </summary>
        private bool OnCheckLocalFile(uint localVersion)
        {
            _progressInfo.LocalVersion = localVersion;
            Raise(UpdaterEventType.CheckLocalFile);
            return true;
        }

        /// <summary>
        /// The job goes to the global version.
        /// </summary>
        private uint OnUpdateTarget(uint globalVersion, uint forwardVersion)
        {
            _progressInfo.GlobalVersion = globalVersion;
            _progressInfo.ForwardVersion = forwardVersion;
            Raise(UpdaterEventType.UpdateTarget);
            return globalVersion;
        }

        private void OnUpdateMode(uint mode)
        {
            _progressInfo.Mode = (TinyUpdateMode)mode;
            Raise(UpdaterEventType.UpdateMode);
        }

        private void OnUpdateInfo(uint totalUpdateFileCount, ulong totalUpdateBytes)
        {
            _progressInfo.TotalFileCount = totalUpdateFileCount;
            _progressInfo.TotalBytes = totalUpdateBytes;
            Raise(UpdaterEventType.UpdateInfo);
        }

        private void OnLevelInfo(uint level1FileCount, ulong level1UpdateBytes)
        {
            _progressInfo.Level1FileCount = level1FileCount;
            _progressInfo.Level1Bytes = level1UpdateBytes;
            Raise(UpdaterEventType.LevelInfo);
        }

        private void OnDownloadFileName(string fileName)
        {
            _progressInfo.FileName = fileName;
            Raise(UpdaterEventType.DownloadFileName);
        }

        private void OnDownloadByte(uint bytes)
        {
            _progressInfo.DownloadedBytes += bytes;
            Raise(UpdaterEventType.DownloadByte);
        }

        private void OnProgress(ulong updated, ulong total, uint currentCount)
        {
            _progressInfo.UpdatedBytes = updated;
            _progressInfo.TotalBytes = total;
            _progressInfo.CurrentCount = currentCount;
            Raise(UpdaterEventType.Progress);
        }

        private void OnFileCheckProgress(ulong check, ulong total)
        {
            _progressInfo.CheckedFileCount = check;
            _progressInfo.CheckFileTotal = total;
            Raise(UpdaterEventType.FileCheckProgress);
        }

        private void OnCompletedLevel(uint level)
        {
            _progressInfo.CompletedLevel = level;
            Raise(UpdaterEventType.CompletedLevel);
        }

        private void OnJobState(uint state)
        {
            Raise(UpdaterEventType.JobState, state);
        }

        private void OnLog(uint code, string msg)
        {
            Raise(UpdaterEventType.Log, code, msg);
        }

        private void OnError(uint code, string msg)
        {
            Raise(UpdaterEventType.Error, code, msg);
        }

        private void OnPaused()
        {
            Raise(UpdaterEventType.Paused);
        }

        private void OnFinished(string ipListStr)
        {
            Raise(UpdaterEventType.Finished, 0, ipListStr);
        }

        private void Raise(UpdaterEventType type, uint code = 0, string message = null)
        {
            UpdaterEvent?.Invoke(this, new UpdaterEventArgs(type, _progressInfo.Copy(), code, message));
        }
    }
}
