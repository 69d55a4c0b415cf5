using System;
using Formula.Updaters.Events;

namespace Formula.Updaters
{
    /// <summary>
    /// Runs the native updater's jobs for one game and raises its callbacks as events. Start,
    /// CheckFiles and DownloadInstaller return once the job has started; it ends with
    /// <see cref="UpdaterEventType.Finished"/>.
    /// </summary>
    public interface IUpdater : IDisposable
    {
        /// <summary>
        /// Raised on the native updater's thread, in the order of its callbacks.
        /// </summary>
        event EventHandler<UpdaterEventArgs> UpdaterEvent;

        /// <summary>
        /// Brings the game to the server's global version. A direct update downloads every file;
        /// selectFolders (';'-separated) limits the job to those folders.
        /// </summary>
        bool Start(bool forceDirectUpdate = false, string selectFolders = null);

        /// <summary>
        /// Checks every file against the manifest and downloads those that differ.
        /// </summary>
        bool CheckFiles(string selectFolders = null);

        /// <summary>
        /// Downloads the game's full installer into the target folder.
        /// </summary>
        bool DownloadInstaller();

        bool Pause();

        bool Resume();

        bool Stop();

        /// <summary>
        /// Bytes per second; 0 lifts the limit. It holds for the running job and the next ones.
        /// </summary>
        bool SetDownloadSpeed(long bytesPerSecond);
    }
}
