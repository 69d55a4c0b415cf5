/*
 * Event data for a navigation to a game group: the group, and whether this is the first
 * navigation. Both are set once in the constructor.
 */
using System;
using Formula.Data.Game;

namespace ZalvoMex.Events
{
    public class GameGroupNavigatedEventArgs : EventArgs
    {
        private readonly GroupId _groupId;

        private readonly bool _isInitial;

        public GameGroupNavigatedEventArgs(GroupId groupId, bool isInitial)
        {
            _groupId = groupId;
            _isInitial = isInitial;
        }

        public GroupId GroupId => _groupId;

        /// <summary>
        /// The first navigation since the context was cleared.
        /// </summary>
        public bool IsInitial => _isInitial;
    }
}
