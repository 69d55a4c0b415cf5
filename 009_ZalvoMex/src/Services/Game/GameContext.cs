using Formula.Data.Game;
using ZalvoMex.Events;
using ZalvoMex.Models;
using System;
using System.Collections.Concurrent;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Holds the selected game and group navigation state; selection and navigation use separate
    /// locks so one does not block the other.
    /// </summary>
    public sealed class GameContext : IGameContext
    {
        private readonly IDefaultGameInfoSelector _defaultGameInfoSelector;
        private readonly GameGroupLoadStateTracker _loadStateTracker;
        private readonly object _navigationLock;
        private readonly object _selectionLock;
        private GroupId _navigatedGroupId;
        /// <summary>
        /// Key of the newest group change; older requests compare against it and drop their result
        /// when it no longer matches.
        /// </summary>
        private string _latestGroupChangeKey;
        private GameInfo _selectedGameInfo;
        private EventHandler<GameInfo> _currentSelectedGameInfoChanged;
        private EventHandler<GameGroupInfo> _gameGroupSelectedGameInfoChanged;
        private EventHandler<GameGroupNavigatedEventArgs> _gameGroupNavigated;
        private EventHandler<GameGroupLoadStateChangedEventArgs> _gameGroupLoadStateChanged;
    }
}
