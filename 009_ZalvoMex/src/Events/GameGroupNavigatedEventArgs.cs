using System;
using Formula.Data.Game;

namespace ZalvoMex.Events
{
    public class GameGroupNavigatedEventArgs : EventArgs
    {
        private readonly GroupId _groupId;

        private readonly bool _isInitial;
    }
}
