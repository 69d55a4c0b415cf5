/*
 * Key-based asynchronous store for user data. It returns typed lists for all entries or for one
 * key, adds or updates class instances, deletes by key, and reads a single value with a fallback
 * factory. It also keeps a session secret for each UserInfo.
 */
using ZalvoMex.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services
{
    public interface IUserInfoRepository
    {
        Task<IList<T>> GetAllAsync<T>();

        Task<IList<T>> GetAllAsync<T>(string key);

        Task AddOrUpdateAsync<T>(string key, T target) where T : class;

        Task DeleteAsync(string key);

        Task<TValue> GetOneOrDefaultValueAsync<TValue>(string key, Func<TValue> defaultValueFunc);

        Task AddOrUpdateSessionSecretAsync(UserInfo userInfo, UserSession userSession);

        Task DeleteSessionSecretAsync(UserInfo userInfo);

        Task<UserSession> GetSessionSecretAsync(UserInfo userInfo);
    }
}
