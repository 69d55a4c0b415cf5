/*
 * Keeps the sub-user accounts and the game user records in the encrypted user store, reading each
 * list once and caching it in memory. Every change edits the cached list and then writes the whole
 * list back under its key, and account changes also add or delete that user's session secret.
 * Cleanup drops both caches, so the next read comes from the store again.
 */
using ZalvoMex.Models;
using ZalvoMex.Services.SignIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services
{
    /// <summary>
	/// 사용자 정보 서비스
	/// </summary>
    public class SubUserInfoService : UserInfoService, ISubUserInfoService
    {
        private const string Key = "SubUserInfo";

        private readonly ILogHandler _logHandler;

        /// <summary>
        /// Accounts kept for multi-account sign-in.
        /// </summary>
        private IList<UserInfo> _multiAccounts;

        /// <summary>
        /// The game user records as read; callers update and delete the ones they were given.
        /// </summary>
        private IList<GameUserInfo> _gameUserInfos;

        public SubUserInfoService(ILogHandler logHandler, UserInfoRepository userInfoRepository)
            : base(logHandler, userInfoRepository)
        {
            _logHandler = logHandler;
        }

        /// <summary>
        /// The first call reads and caches the list; a missing or unreadable entry gives an empty
        /// list from the repository.
        /// </summary>
        public override async Task<IList<UserInfo>> GetAllAsync() =>
            _multiAccounts ?? (_multiAccounts = await UserInfoRepository.GetAllAsync<UserInfo>(Key).ConfigureAwait(false));

        public override async Task<UserInfo> GetOneAsync(Func<UserInfo, bool> filter) => (await GetAllAsync().ConfigureAwait(false)).FirstOrDefault(filter);

        public override async Task AddOrUpdateAsync(UserInfo userInfo, UserSession currentSession)
        {
            var multiAccounts = await GetAllAsync().ConfigureAwait(false);
            // IndexOf uses UserInfo's equality, so an account equal to a stored one replaces it in
            // place instead of being added twice.
            var index = multiAccounts.IndexOf(userInfo);
            if (index < 0)
                multiAccounts.Add(userInfo);
            else
                multiAccounts[index] = userInfo;
            await UserInfoRepository.AddOrUpdateAsync(Key, multiAccounts).ConfigureAwait(false);
            // The list is written before the session secret, each as its own store entry.
            await UserInfoRepository.AddOrUpdateSessionSecretAsync(userInfo, currentSession).ConfigureAwait(false);
        }

        public override async Task DeleteOneAsync(UserInfo userInfo)
        {
            var multiAccounts = await GetAllAsync().ConfigureAwait(false);
            multiAccounts.Remove(userInfo);
            await UserInfoRepository.AddOrUpdateAsync(Key, multiAccounts).ConfigureAwait(false);
            await DeleteSessionSecretAsync(userInfo).ConfigureAwait(false);
        }

        public override async Task DeleteAllAsync()
        {
            foreach (var userInfo in await GetAllAsync().ConfigureAwait(false))
                await DeleteSessionSecretAsync(userInfo).ConfigureAwait(false);
            // The cache becomes an empty list, not null, so later reads see no accounts without
            // going back to the store, whose key is then emptied.
            _multiAccounts = new List<UserInfo>();
            await UserInfoRepository.DeleteAsync(Key).ConfigureAwait(false);
        }

        public override void Cleanup()
        {
            _multiAccounts = null;
            _gameUserInfos = null;
        }

        public async Task AddOrUpdateGameUserInfoAsync(GameUserInfo gameUserInfo)
        {
            var gameUserInfos = await GetGameUserInfoListAsync().ConfigureAwait(false);
            // A record already in the list is not added again, but the whole list is saved anyway,
            // which also stores changes callers made to records they hold.
            if (!gameUserInfos.Contains(gameUserInfo))
                gameUserInfos.Add(gameUserInfo);
            // Saved under nameof(GameUserInfo), the same key that GetAllAsync<GameUserInfo>()
            // reads by type name.
            await UserInfoRepository.AddOrUpdateAsync(nameof(GameUserInfo), gameUserInfos).ConfigureAwait(false);
        }

        public async Task<IEnumerable<GameUserInfo>> GetGameUserInfosAsync() => await GetGameUserInfoListAsync().ConfigureAwait(false);

        public async Task DeleteGameUserInfoAsync(GameUserInfo gameUserInfo)
        {
            var gameUserInfos = await GetGameUserInfoListAsync().ConfigureAwait(false);
            gameUserInfos.Remove(gameUserInfo);
            await UserInfoRepository.AddOrUpdateAsync(nameof(GameUserInfo), gameUserInfos).ConfigureAwait(false);
        }

        /// <summary>
        /// Adds the game to the user's registered games, or takes it out, and keeps the accounts.
        /// </summary>
        public void UpdateRegisteredGame(UserInfo userInfo, GameInfo gameInfo, bool isEnabled)
        {
            // Registered games are matched by game id; the final else returns without logging or
            // saving when the list already matches, for example when enabling a game that is
            // already there.
            var registeredGame = userInfo.RegisteredGameList.FirstOrDefault(x => x.Id == gameInfo.GameId);
            if (isEnabled && registeredGame == null)
                userInfo.RegisteredGameList.Add(new RegisteredGameInfo(gameInfo.GameId));
            else if (!isEnabled && registeredGame != null)
                userInfo.RegisteredGameList.Remove(registeredGame);
            else
                return;

            _logHandler.Debug($"[SubUserInfoService] {userInfo.UserId} {gameInfo.GameId} registered: {isEnabled}");
            // The change reaches the store only through the cached list, so it is written only
            // when this same userInfo object is in it; the save's task is not awaited.
            if (_multiAccounts != null)
                UserInfoRepository.AddOrUpdateAsync(Key, _multiAccounts);
        }

        /// <summary>
        /// The first read is cached for later calls.
        /// </summary>
        private async Task<IList<GameUserInfo>> GetGameUserInfoListAsync() =>
            _gameUserInfos ?? (_gameUserInfos = await UserInfoRepository.GetAllAsync<GameUserInfo>().ConfigureAwait(false));
    }
}
