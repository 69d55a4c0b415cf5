/*
 * Event data for the launcher's self-update: the update type, its status and whether it is forced,
 * each set once in the constructor.
 */
using System;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Events
{
    public class SelfUpdateEventArgs : EventArgs
    {
        private readonly SelfUpdateType _updateType;

        private readonly SelfUpdateStatus _status;

        private readonly bool _isForced;

        public SelfUpdateEventArgs(SelfUpdateType updateType, SelfUpdateStatus status, bool isForced)
        {
            _updateType = updateType;
            _status = status;
            _isForced = isForced;
        }

        public SelfUpdateType UpdateType => _updateType;

        public SelfUpdateStatus Status => _status;

        public bool IsForced => _isForced;
    }
}
