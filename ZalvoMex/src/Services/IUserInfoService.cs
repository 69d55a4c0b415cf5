/*
 * Asynchronous user info store: it lists all entries, finds one by a filter, adds or updates an
 * entry with the current session, deletes one or all, and reads or deletes a user's session
 * secret. Cleanup is synchronous.
 */
using ZalvoMex.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IUserInfoService
    {
        Task<IList<UserInfo>> GetAllAsync();

        Task<UserInfo> GetOneAsync(Func<UserInfo, bool> filter);

        Task AddOrUpdateAsync(UserInfo userInfo, UserSession currentSession);

        Task DeleteOneAsync(UserInfo userInfo);

        Task DeleteAllAsync();

        Task<UserSession> GetSessionSecretAsync(UserInfo userInfo);

        Task DeleteSessionSecretAsync(UserInfo userInfo);

        void Cleanup();
    }
}
