/*
 * Event data naming a game group and the load state it moved to; both are fixed when the arguments
 * are made and only read afterwards.
 */
using System;
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Events
{
    public class GameGroupLoadStateChangedEventArgs : EventArgs
    {
        private readonly GroupId _groupId;

        private readonly GameGroupLoadState _loadState;

        public GameGroupLoadStateChangedEventArgs(GroupId groupId, GameGroupLoadState loadState)
        {
            _groupId = groupId;
            _loadState = loadState;
        }

        public GroupId GroupId => _groupId;

        public GameGroupLoadState LoadState => _loadState;
    }
}
