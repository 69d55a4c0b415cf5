/*
 * Fronts the game user provider's observable list, with queries by build, game id and user,
 * change-set streams, and add, remove and clear. It keeps one running-process flag across every
 * entry of the same user and game id under one lock, and raises StreamingChanged when a user's
 * streaming flag is set. The main user and sub-users come from the static UserContext at call
 * time.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DynamicData;
using Formula.Data.Game;

namespace ZalvoMex.Services.Game
{
    public sealed class GameUserContext : IGameUserContext
    {
        /// <summary>
        /// Shared by both running-process methods, so a check-and-begin cannot interleave with a
        /// set.
        /// </summary>
        private readonly object _runningProcessLock;
        private readonly IGameUserProvider _gameUserProvider;
        private readonly ILogHandler _logHandler;
        private readonly ISubUserController _subUserController;
        /// <summary>
        /// Handlers of StreamingChanged.
        /// </summary>
        private EventHandler<GameUser> _selectedGameUserChanged;

        public GameUserContext(IGameUserProvider gameUserProvider, ILogHandler logHandler, ISubUserController subUserController)
        {
            _runningProcessLock = new object();
            _gameUserProvider = gameUserProvider;
            _logHandler = logHandler;
            _subUserController = subUserController;
        }

        public IEnumerable<GameUser> AllGameUsers => _gameUserProvider.GameUsers.Items;

        /// <summary>
        /// Raised with the user whose streaming changed.
        /// </summary>
        public event EventHandler<GameUser> StreamingChanged { add => _selectedGameUserChanged += value; remove => _selectedGameUserChanged -= value; }

        public void SetStreamingUser(BuildId buildId, string userId, bool isStreaming)
        {
            var gameUser = GetGameUser(userId, buildId);
            // An unknown user sets nothing and raises nothing.
            if (gameUser == null)
            {
                return;
            }

            gameUser.IsStreaming = isStreaming;
            // Raised even when the flag did not change.
            _selectedGameUserChanged?.Invoke(this, gameUser);
        }

        /// <summary>
        /// The signed-in main user and sub-users of the group, with its running processes; the sub-users who join
        /// the group's games, now or later, are told to the agent.
        /// </summary>
        public Task AddOrUpdateGameUserAsync(GroupId groupId, GameInfo[] gameInfos, IEnumerable<GameProcessInfo> gameProcessInfos)
        {
            foreach (var gameInfo in gameInfos)
                _subUserController.RegisterEvent(gameInfo);
            // Sub-users are copied as they are at this call.
            return _gameUserProvider.AddOrUpdateAsync(groupId, gameInfos, UserContext.MainUser, UserContext.SubUsers.ToArray(), gameProcessInfos);
        }

        /// <summary>
        /// The users of the game's builds leave the list.
        /// </summary>
        public void Remove(string gameCode)
        {
            // Copied to an array first, so the provider's list is not read while it changes.
            _gameUserProvider.RemoveUsers(AllGameUsers.Where(x => x.GameId == gameCode).ToArray());
            _logHandler.Debug($"[GameUserContext] the users of {gameCode} removed");
        }

        public void Clear() => _gameUserProvider.Clear();

        /// <summary>
        /// object.Equals compares the build ids and matches null to null.
        /// </summary>
        public IObservable<IChangeSet<GameUser>> GetGameUsersChangeSetObservable(GameInfo gameInfo) =>
            _gameUserProvider.GameUsers.Connect().Filter(x => Equals(x.BuildId, gameInfo.BuildId));

        public IObservable<IChangeSet<GameUser>> GetGameUsersChangeSetObservable() => _gameUserProvider.GameUsers.Connect();

        public IEnumerable<GameUser> GetGameUsers() => AllGameUsers;

        public IEnumerable<GameUser> GetGameUsers(BuildId buildId) => AllGameUsers.Where(x => Equals(x.BuildId, buildId));

        public IEnumerable<GameUser> GetGameUsersByGameId(string userGuid, string gameId) => GetGameUsersByGameId(gameId).Where(x => x.UserId == userGuid);

        public IEnumerable<GameUser> GetGameUsersByGameId(string gameId) => AllGameUsers.Where(x => x.GameId == gameId);

        /// <summary>
        /// The first match, or null when the user has no entry for the build.
        /// </summary>
        public GameUser GetGameUser(string userGuid, BuildId buildId) => GetGameUsers(buildId).FirstOrDefault(x => x.UserId == userGuid);

        /// <summary>
        /// The user of the build who is the signed-in main user.
        /// </summary>
        public GameUser GetMainGameUser(BuildId buildId) => GetGameUser(UserContext.MainUser?.Info?.UserId, buildId);

        /// <summary>
        /// Every user entry of the same user and game id shares the running state.
        /// </summary>
        public void SetIsRunningProcessByGameId(GameUser gameUser, bool isRunningProcess)
        {
            lock (_runningProcessLock)
            {
                foreach (var user in GetGameUsersByGameId(gameUser.UserId, gameUser.GameId))
                {
                    user.IsRunningProcess = isRunningProcess;
                }
            }
        }

        /// <summary>
        /// Example: user u1 has entries for builds B1 and B2 of game G, and B1 runs, so the result
        /// is false with B1's entry out. When neither runs, both are marked and the result is true;
        /// with no entries the result is true, nothing is marked, and the user out is null.
        /// </summary>
        public bool TryBeginRunningProcessByGameId(string userGuid, string gameId, out GameUser runningGameUser)
        {
            lock (_runningProcessLock)
            {
                // Copied to an array because it is read twice.
                var gameUsers = GetGameUsersByGameId(userGuid, gameId).ToArray();
                runningGameUser = gameUsers.FirstOrDefault(x => x.IsRunningProcess);
                if (runningGameUser != null)
                {
                    return false;
                }

                foreach (var user in gameUsers)
                {
                    user.IsRunningProcess = true;
                }

                return true;
            }
        }
    }
}
