/*
 * Tracks which game build is selected and which game group the user last navigated to, and raises
 * events when either changes. Selection sits under _selectionLock, while the navigated group and
 * the latest group change key sit under _navigationLock; per-group load state is held by the
 * tracker. A group change calls SetLatestGroupChange first. Once the group's games are loaded,
 * UpdateGameGroupSelectedGameInfo picks the game to select, and CompleteGameGroupNavigation clears
 * the navigated group only if it still matches. IsLatestGroupChange lets a request that has been
 * overtaken drop its result. Every event is raised after its lock is released.
 */
using Formula.Data.Game;
using ZalvoMex.Events;
using ZalvoMex.Models;
using System;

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
        /// <summary>
        /// The group a change is heading to. SetLatestGroupChange sets it, and it is cleared when
        /// that navigation completes or by the Clear methods; null means no navigation is pending.
        /// </summary>
        private GroupId _navigatedGroupId;
        /// <summary>
        /// Key of the newest group change; older requests compare against it and drop their result
        /// when it no longer matches.
        /// </summary>
        private string _latestGroupChangeKey;
        /// <summary>
        /// Guarded by _selectionLock and null after Clear; Select is the only method that assigns
        /// it a game.
        /// </summary>
        private GameInfo _selectedGameInfo;
        /// <summary>
        /// The game a game id or an entry selected: the change of its group that follows keeps it.
        /// </summary>
        private GameInfo _entryGameInfo;
        /// <summary>
        /// Backing delegates for the four events. They are invoked outside both locks, so a handler
        /// never runs while this context holds a lock.
        /// </summary>
        private EventHandler<GameInfo> _currentSelectedGameInfoChanged;
        private EventHandler<GameGroupInfo> _gameGroupSelectedGameInfoChanged;
        private EventHandler<GameGroupNavigatedEventArgs> _gameGroupNavigated;
        private EventHandler<GameGroupLoadStateChangedEventArgs> _gameGroupLoadStateChanged;

        public GameContext(IDefaultGameInfoSelector defaultGameInfoSelector, GameGroupLoadStateTracker loadStateTracker)
        {
            _defaultGameInfoSelector = defaultGameInfoSelector;
            _loadStateTracker = loadStateTracker;
            _navigationLock = new object();
            _selectionLock = new object();
        }

        public GameInfo SelectedGameInfo
        {
            get
            {
                lock (_selectionLock)
                {
                    return _selectedGameInfo;
                }
            }
        }

        public event EventHandler<GameInfo> CurrentSelectedGameInfoChanged { add => _currentSelectedGameInfoChanged += value; remove => _currentSelectedGameInfoChanged -= value; }

        public event EventHandler<GameGroupInfo> GameGroupSelectedGameInfoChanged { add => _gameGroupSelectedGameInfoChanged += value; remove => _gameGroupSelectedGameInfoChanged -= value; }

        public event EventHandler<GameGroupNavigatedEventArgs> GameGroupNavigated { add => _gameGroupNavigated += value; remove => _gameGroupNavigated -= value; }

        public event EventHandler<GameGroupLoadStateChangedEventArgs> GameGroupLoadStateChanged { add => _gameGroupLoadStateChanged += value; remove => _gameGroupLoadStateChanged -= value; }

        /// <summary>
        /// Resets selection, navigation and every group's load state. _entryGameInfo is left
        /// untouched, and the next SetLatestGroupChange reports itself as the initial navigation.
        /// </summary>
        public void Clear()
        {
            lock (_selectionLock)
            {
                _selectedGameInfo = null;
            }

            lock (_navigationLock)
            {
                _navigatedGroupId = null;
                _latestGroupChangeKey = null;
            }

            _loadStateTracker.Clear();
        }

        /// <summary>
        /// With applyOnlyIfLatest, a game whose group is not the latest change is dropped; gameInfo
        /// must be non-null in that case, since its GroupId is read.
        /// </summary>
        public void SetCurrentSelectedGameInfo(GameInfo gameInfo, bool applyOnlyIfLatest = false)
        {
            if (applyOnlyIfLatest && !IsLatestGroupChange(gameInfo.GroupId))
            {
                return;
            }

            // Recorded even when the selection does not change, so the group update that follows
            // keeps this game instead of the group's default.
            _entryGameInfo = gameInfo;
            if (Select(gameInfo))
            {
                _currentSelectedGameInfoChanged?.Invoke(this, gameInfo);
            }
        }

        /// <summary>
        /// Raises CurrentSelectedGameInfoChanged, not the group event, when the build changed or
        /// alwaysNotify is set; the return value tells whether it was raised.
        /// </summary>
        public bool SetGameGroupSelectedGameInfo(GameInfo gameInfo, bool alwaysNotify = false)
        {
            if (!Select(gameInfo) && !alwaysNotify)
            {
                return false;
            }

            _currentSelectedGameInfoChanged?.Invoke(this, gameInfo);
            return true;
        }

        /// <summary>
        /// Selects the group's game that a game id or an entry selected before, else its default, and tells that
        /// the group's selection changed.
        /// </summary>
        public void UpdateGameGroupSelectedGameInfo(GameGroupInfo gameGroupInfo)
        {
            // The entry game is used once, for its own group only. For example, with entry game A
            // of group G1, updating G1 selects A and clears the entry; updating G2 instead selects
            // G2's default and keeps A for a later G1 update.
            var gameInfo = _entryGameInfo;
            if (Equals(gameInfo?.GroupId, gameGroupInfo.GroupId))
                _entryGameInfo = null;
            else
                gameInfo = _defaultGameInfoSelector.GetDefaultGameInfo(gameGroupInfo);
            SetGameGroupSelectedGameInfo(gameInfo);
            // Raised even when the selection did not change, so listeners to the group always hear
            // that its selection was settled.
            _gameGroupSelectedGameInfoChanged?.Invoke(this, gameGroupInfo);
        }

        /// <summary>
        /// True only for the group still being navigated to. After a later SetLatestGroupChange to
        /// another group, completing the older one returns false and leaves the newer one pending.
        /// </summary>
        public bool CompleteGameGroupNavigation(GroupId groupId)
        {
            lock (_navigationLock)
            {
                if (!Equals(_navigatedGroupId, groupId))
                {
                    return false;
                }

                _navigatedGroupId = null;
                return true;
            }
        }

        public GameGroupLoadState GetGameGroupLoadState(GroupId groupId) => _loadStateTracker.Get(groupId);

        /// <summary>
        /// The event fires only when the tracker reports that the stored state actually changed.
        /// </summary>
        public void SetGameGroupLoadState(GroupId groupId, GameGroupLoadState state)
        {
            if (_loadStateTracker.Set(groupId, state))
            {
                _gameGroupLoadStateChanged?.Invoke(this, new GameGroupLoadStateChangedEventArgs(groupId, state));
            }
        }

        public void ClearNavigatedGameGroup()
        {
            lock (_navigationLock)
            {
                _navigatedGroupId = null;
            }
        }

        /// <summary>
        /// Compares against the latest change key, not the navigated group, so clearing fails once
        /// a newer change has replaced the key.
        /// </summary>
        public void ClearNavigatedGameGroupIfLatest(GroupId groupId)
        {
            lock (_navigationLock)
            {
                if (_latestGroupChangeKey == groupId.Value)
                {
                    _navigatedGroupId = null;
                }
            }
        }

        /// <summary>
        /// The group becomes the one navigated to; the first since the context was cleared is the initial one.
        /// </summary>
        public void SetLatestGroupChange(GroupId groupId)
        {
            // Computed inside the same lock that swaps the key, so of two changes that race after
            // a Clear, only one is reported as initial.
            bool isInitial;
            lock (_navigationLock)
            {
                isInitial = _latestGroupChangeKey == null;
                _latestGroupChangeKey = groupId.Value;
                _navigatedGroupId = groupId;
            }

            _gameGroupNavigated?.Invoke(this, new GameGroupNavigatedEventArgs(groupId, isInitial));
        }

        public bool IsLatestGroupChange(GroupId groupId)
        {
            lock (_navigationLock)
            {
                // A null key, after Clear or ClearLatestGroupChange, matches no group; a null
                // groupId also gives false.
                return _latestGroupChangeKey != null && _latestGroupChangeKey == groupId?.Value;
            }
        }

        public void ClearLatestGroupChange()
        {
            lock (_navigationLock)
            {
                _latestGroupChangeKey = null;
            }
        }

        /// <summary>
        /// Returns whether the selection changed.
        /// </summary>
        private bool Select(GameInfo gameInfo)
        {
            lock (_selectionLock)
            {
                // Compares build ids, so a different GameInfo object for the same build counts as
                // no change. Selecting null while nothing is selected also returns false.
                if (Equals(_selectedGameInfo?.BuildId, gameInfo?.BuildId))
                {
                    return false;
                }

                _selectedGameInfo = gameInfo;
                return true;
            }
        }
    }
}
