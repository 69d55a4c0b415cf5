/*
 * Immutable event data reporting a self-update's status and progress, and whether it completed or
 * was canceled, all set once in the constructor.
 */
using System;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Events
{
    public class SelfUpdateProgressEventArgs : EventArgs
    {
        private readonly SelfUpdateStatus _status;

        private readonly double _progress;

        /// <summary>
        /// Completed and canceled are separate flags; nothing in this class stops both from being
        /// true.
        /// </summary>
        private readonly bool _isCompleted;

        private readonly bool _isCanceled;

        public SelfUpdateProgressEventArgs(SelfUpdateStatus status, double progress, bool isCompleted, bool isCanceled)
        {
            _status = status;
            _progress = progress;
            _isCompleted = isCompleted;
            _isCanceled = isCanceled;
        }

        public SelfUpdateStatus Status => _status;

        public double Progress => _progress;

        public bool IsCompleted => _isCompleted;

        public bool IsCanceled => _isCanceled;
    }
}
