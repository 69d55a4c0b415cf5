using System;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Events
{
    public class SelfUpdateEventArgs : EventArgs
    {
        private readonly SelfUpdateType _updateType;

        private readonly SelfUpdateStatus _status;

        private readonly bool _isForced;
    }
}
