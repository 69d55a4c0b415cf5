using System;
using Formula.Updaters.Data;

namespace Formula.Updaters.Events
{
    /// <summary>
    /// One callback of the native updater, with the job's progress as it stood then.
    /// </summary>
    public class UpdaterEventArgs : EventArgs
    {
        public UpdaterEventArgs(UpdaterEventType type, UpdateProgressInfo progressInfo, uint code = 0, string message = null)
        {
            Type = type;
            ProgressInfo = progressInfo;
            Code = code;
            Message = message;
        }

        public UpdaterEventType Type { get; }

        public UpdateProgressInfo ProgressInfo { get; }

        /// <summary>
        /// JobState: 0 completed, 1 failed, 2 stopped. Log and Error: the code.
        /// </summary>
        public uint Code { get; }

        /// <summary>
        /// Log and Error: the text. Finished: the addresses of the servers the job used.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Error: the code as an <see cref="UpdateError"/>.
        /// </summary>
        public UpdateError Error => (UpdateError)Code;
    }
}
