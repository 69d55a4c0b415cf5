/*
 * Base for user-record stores. Subclasses supply listing, lookup, saving and deletion of user
 * records. This class handles each user's session secret through the shared repository and logs
 * every secret deletion.
 */
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using JetBrains.Annotations;
using ZalvoMex.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using ZalvoMex.Common;

namespace ZalvoMex.Services
{
    /// <summary>
    /// UserInfoService
    /// 사용자 정보 서비스 입니다.
    /// </summary>
    public abstract class UserInfoService : IUserInfoService
    {
        private readonly ILogHandler _logHandler;

        private readonly UserInfoRepository _userInfoRepository;

        /// <summary>
        /// Protected, so only subclasses construct it; they share one repository with the secret
        /// methods here.
        /// </summary>
        protected UserInfoService(ILogHandler logHandler, UserInfoRepository userInfoRepository)
        {
            _logHandler = logHandler;
            _userInfoRepository = userInfoRepository;
        }

        /// <summary>
        /// The store of the records, for the implementations.
        /// </summary>
        protected UserInfoRepository UserInfoRepository => _userInfoRepository;

        public abstract System.Threading.Tasks.Task<IList<UserInfo>> GetAllAsync();

        public abstract System.Threading.Tasks.Task<UserInfo> GetOneAsync([JetBrains.Annotations.NotNull] Func<UserInfo, bool> filter);

        /// <summary>
        /// The current session is passed alongside the user's record, and both are marked not null.
        /// </summary>
        public abstract System.Threading.Tasks.Task AddOrUpdateAsync([JetBrains.Annotations.NotNull] UserInfo userInfo, [JetBrains.Annotations.NotNull] UserSession currentSession);

        public abstract System.Threading.Tasks.Task DeleteOneAsync([JetBrains.Annotations.NotNull] UserInfo userInfo);

        public abstract System.Threading.Tasks.Task DeleteAllAsync();

        public abstract void Cleanup();

        /// <summary>
        /// The session secret is kept apart from the records, one per user.
        /// </summary>
        public Task<UserSession> GetSessionSecretAsync(UserInfo userInfo) => _userInfoRepository.GetSessionSecretAsync(userInfo);

        /// <summary>
        /// The deletion is logged with the user id before the repository call, so the log line
        /// appears even when the deletion then fails.
        /// </summary>
        public Task DeleteSessionSecretAsync(UserInfo userInfo)
        {
            _logHandler.Debug($"[UserInfoService] session secret of {userInfo.UserId} deleted");
            return _userInfoRepository.DeleteSessionSecretAsync(userInfo);
        }
    }
}
