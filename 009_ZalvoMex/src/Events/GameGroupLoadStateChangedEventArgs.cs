using System;
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Events
{
    public class GameGroupLoadStateChangedEventArgs : EventArgs
    {
        private readonly GroupId _groupId;

        private readonly GameGroupLoadState _loadState;
    }
}
