/*
 * Keeps the launcher's game users in a DynamicData source list and publishes it as an observable
 * list that others can subscribe to. The group overload walks each build of a group and hands the
 * main user and the matching sub-users to the private AddOrUpdateAsync. That method finds the
 * entry by user id and build id or makes one, sets its signed-in user and game id, and applies the
 * stored character. It adds a new entry only after these steps. Sub-user entries are also passed
 * to the sub-user controller.
 */
namespace ZalvoMex.Models.GameUsers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    using DynamicData;

    using Formula.Data.Game;
    using Formula.Data.GameServices;
    using Formula.Services.Log;
    using Formula.Services.Log.Handlers;

    using ZalvoMex.Extensions;
    using ZalvoMex.Managers;
    using ZalvoMex.Services;
    using ZalvoMex.Services.Game;
    using ZalvoMex.Services.SignIn;

    public class GameUserProvider : IGameUserProvider, IDisposable
    {
        private readonly ILogHandler _logHandler;

        private readonly IGameInfoManager _gameInfoManager;

        /// <summary>
        /// Resolved on the first use of Value, which here is the first sub-user added or updated.
        /// </summary>
        private readonly Lazy<ISubUserController> _lazySubUserController;

        private readonly Lazy<IGameUserCharacterHandler> _gameUserCharacterHandler;

        private readonly Lazy<IGameCharacterManager> _gameCharacterManager;

        private bool _disposed;

        private ISourceList<GameUser> _gameUserList;

        public GameUserProvider(ILogHandler logHandler, IGameInfoManager gameInfoManager, Lazy<ISubUserController> lazySubUserController,
                                Lazy<IGameUserCharacterHandler> gameUserCharacterHandler, Lazy<IGameCharacterManager> gameCharacterManager)
        {
            _logHandler = logHandler;
            _gameInfoManager = gameInfoManager;
            _lazySubUserController = lazySubUserController;
            _gameUserCharacterHandler = gameUserCharacterHandler;
            _gameCharacterManager = gameCharacterManager;
            _gameUserList = new SourceList<GameUser>();
        }

        public IObservableList<GameUser> GameUsers => _gameUserList;

        /// <summary>
        /// Each build of the group gets the main user and the sub-users whose registered games hold
        /// the build's game. Which process is whose is written nowhere (GameProcessInfo has no
        /// members yet), so the running processes are not merged here.
        /// </summary>
        public async Task AddOrUpdateAsync(GroupId groupId, GameInfo[] gameInfos, MainUser mainUser, SubUser[] subUsers, IEnumerable<GameProcessInfo> gameProcessInfos)
        {
            // The calls run one after another, with the main user first. With builds B1 and B2, a
            // main user and a sub-user registered only for B1's game, the order is main/B1,
            // sub/B1, main/B2.
            foreach (var gameInfo in gameInfos)
            {
                if (mainUser != null)
                    await AddOrUpdateAsync(mainUser, gameInfo.BuildId).ConfigureAwait(false);
                // A sub-user gets an entry only for builds whose game id appears in its registered
                // game list.
                foreach (var subUser in subUsers.Where(x => x.Info.RegisteredGameList.Any(g => g.Id == gameInfo.GameId)))
                    await AddOrUpdateAsync(subUser, gameInfo.BuildId).ConfigureAwait(false);
            }

            _logHandler.Debug($"[GameUserProvider] the users of {groupId} added or updated");
        }

        public Task AddSubUsersAsync(params GameUser[] gameUsers)
        {
            // Except uses default equality and yields distinct elements only, so objects already
            // in the list and repeats within the argument are not added again.
            _gameUserList.AddRange(gameUsers.Except(_gameUserList.Items));
            return Task.CompletedTask;
        }

        /// <summary>
        /// The sub-user's game user of the build, linked to the sub-user by the sub-user controller.
        /// </summary>
        public async Task AddOrUpdateAsync(SubUser subUser, BuildId buildId)
        {
            // The cast selects the private IPurpleUser overload. Without it, the call would
            // resolve to this method again.
            var gameUser = await AddOrUpdateAsync((IPurpleUser)subUser, buildId).ConfigureAwait(false);
            _lazySubUserController.Value.SetGameUserInfo(subUser, gameUser);
        }

        /// <summary>
        /// Matches on user id alone, so the sub-user's entries for every build are removed. ToArray
        /// takes a snapshot before the list changes.
        /// </summary>
        public void RemoveUsers(SubUser subUser) => RemoveUsers(_gameUserList.Items.Where(x => x.UserId == subUser.Info.UserId).ToArray());

        public void RemoveUsers(params GameUser[] gameUsers) => _gameUserList.RemoveMany(gameUsers);

        public void Clear() => _gameUserList.Clear();

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            _gameUserList.Dispose();
        }

        /// <summary>
        /// The user's game user of the build, new or as it stands, with its signed-in user, its game
        /// and the character kept for it.
        /// </summary>
        private async Task<GameUser> AddOrUpdateAsync(IPurpleUser purpleUser, BuildId buildId)
        {
            var userId = purpleUser.Info.UserId;
            // Static Equals also handles a null BuildId on either side.
            var gameUser = _gameUserList.Items.FirstOrDefault(x => x.UserId == userId && Equals(x.BuildId, buildId));
            var isNew = gameUser == null;
            if (isNew)
                gameUser = new GameUser(buildId, userId);
            gameUser.PurpleUser = purpleUser;
            // Null when the manager has no game info for the build.
            gameUser.GameId = _gameInfoManager.GetGameInfo(buildId)?.GameId;
            // Awaited before the add below, so a new entry enters the list with its character
            // already applied. An existing entry is updated in place and notifies through its
            // properties.
            var gameCharacterData = await _gameCharacterManager.Value.GameCharacterFromStorageAsync(gameUser).ConfigureAwait(false);
            if (gameCharacterData != null)
                _gameUserCharacterHandler.Value.SetGameUserCharacter(gameUser, gameCharacterData);
            if (isNew)
                _gameUserList.Add(gameUser);
            return gameUser;
        }
    }
}
