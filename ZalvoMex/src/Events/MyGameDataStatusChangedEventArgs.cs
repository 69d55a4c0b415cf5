/*
 * Event data for a change in the data status of one category of the user's games, with the game
 * groups that go with it when given.
 */
using System;
using System.Collections.Generic;
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Events
{
    public class MyGameDataStatusChangedEventArgs : EventArgs
    {
        private readonly MyGameCategory _category;

        private readonly GameDataStatus _status;

        private readonly IReadOnlyCollection<GameGroupInfo> _gameGroups;

        /// <summary>
        /// gameGroups defaults to null, so GameGroups is null when a caller gives none.
        /// </summary>
        public MyGameDataStatusChangedEventArgs(MyGameCategory category, GameDataStatus status, IReadOnlyCollection<GameGroupInfo> gameGroups = null)
        {
            _category = category;
            _status = status;
            _gameGroups = gameGroups;
        }

        public MyGameCategory Category => _category;

        public GameDataStatus Status => _status;

        public IReadOnlyCollection<GameGroupInfo> GameGroups => _gameGroups;
    }
}
