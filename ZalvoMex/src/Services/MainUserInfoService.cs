/*
 * Keeps the main user list as one record under a fixed repository key, cached in memory after the
 * first read, with a session secret stored per user. Adds and deletions edit the cached list in
 * place, save the whole list back, then write or remove the affected users' secrets. Cleanup drops
 * the cache so the next read reloads from the repository.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    /// <summary>
    /// Main user store whose user count is capped by _maxUserCount.
    /// </summary>
    public class MainUserInfoService : UserInfoService, IMainUserInfoService, IUserInfoService
    {
        private const string Key = "MainUserInfo";

        private readonly int _maxUserCount;
        /// <summary>
        /// Holds all user records.
        /// </summary>
        private IList<UserInfo> _allUserInfo;

        public MainUserInfoService(ILogHandler logHandler, UserInfoRepository userInfoRepository, int maxUserCount)
            : base(logHandler, userInfoRepository)
        {
            _maxUserCount = maxUserCount;
        }

        /// <summary>
        /// The cached instance itself is returned, so the in-place edits in AddOrUpdateAsync and
        /// DeleteOneAsync change the cache before the list is saved.
        /// </summary>
        public override async Task<IList<UserInfo>> GetAllAsync() =>
            _allUserInfo ?? (_allUserInfo = await UserInfoRepository.GetAllAsync<UserInfo>(Key).ConfigureAwait(false));

        public override async Task<UserInfo> GetOneAsync(Func<UserInfo, bool> filter) => (await GetAllAsync().ConfigureAwait(false)).FirstOrDefault(filter);

        /// <summary>
        /// The user goes first in the list; past the cap, the users signed in longest ago are
        /// dropped with their sessions.
        /// </summary>
        public override async Task AddOrUpdateAsync(UserInfo userInfo, UserSession currentSession)
        {
            var allUserInfo = await GetAllAsync().ConfigureAwait(false);
            // Remove uses the list's equality for UserInfo, so an entry equal to this one is taken
            // out before the insert rather than left as a second copy.
            allUserInfo.Remove(userInfo);
            allUserInfo.Insert(0, userInfo);
            // Example: with a cap of 3 and three stored users, adding a new one makes 4; one pass
            // removes the last entry, leaving 3.
            while (allUserInfo.Count > _maxUserCount)
            {
                // The secret is deleted before RemoveAt, since it is found through the entry at
                // the last index.
                await DeleteSessionSecretAsync(allUserInfo[allUserInfo.Count - 1]).ConfigureAwait(false);
                allUserInfo.RemoveAt(allUserInfo.Count - 1);
            }

            await UserInfoRepository.AddOrUpdateAsync(Key, allUserInfo).ConfigureAwait(false);
            await UserInfoRepository.AddOrUpdateSessionSecretAsync(userInfo, currentSession).ConfigureAwait(false);
        }

        public override async Task DeleteOneAsync(UserInfo userInfo)
        {
            var allUserInfo = await GetAllAsync().ConfigureAwait(false);
            allUserInfo.Remove(userInfo);
            await UserInfoRepository.AddOrUpdateAsync(Key, allUserInfo).ConfigureAwait(false);
            await DeleteSessionSecretAsync(userInfo).ConfigureAwait(false);
        }

        public async Task DeleteOneAsync(string userId)
        {
            // No user with that id means nothing is saved or deleted.
            var userInfo = await GetOneAsync(x => x.UserId == userId).ConfigureAwait(false);
            if (userInfo != null)
                await DeleteOneAsync(userInfo).ConfigureAwait(false);
        }

        public override async Task DeleteAllAsync()
        {
            foreach (var userInfo in await GetAllAsync().ConfigureAwait(false))
                await DeleteSessionSecretAsync(userInfo).ConfigureAwait(false);
            // An empty list rather than null, so reads after this return no users without loading
            // the record again.
            _allUserInfo = new List<UserInfo>();
            await UserInfoRepository.DeleteAsync(Key).ConfigureAwait(false);
        }

        /// <summary>
        /// The next read loads the records again.
        /// </summary>
        public override void Cleanup() => _allUserInfo = null;
    }
}
