/*
 * Fetches game data from the console API and keeps it in a persistent blob cache for each user.
 * Each call chooses whether the cache is read first, read only when the request fails, or left
 * out. Every public query goes through GetAsync, which wraps the result with a status saying where
 * the data came from, and the all-games query also records that status. The cache file is named
 * after the user guid in the given directory, and its entries expire after the configured span.
 * Once the manager is disposed, cache reads and writes are skipped but requests still run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.PurpleConsole.KeySets;
using Formula.Services.Platform.Data.PurpleConsole.Response;
using JetBrains.Annotations;
using ZalvoMex.Common;
using ZalvoMex.PolicyValidator;
using Akavache;
using Formula.Services.Platform.Services;
using System.Windows;
using System.Reactive.Subjects;

namespace ZalvoMex.Services
{
    /// <summary>
    /// How GetAsync uses the cache. Disabled neither reads nor writes it. PreferCache returns a
    /// cached value before asking the API. FallbackOnFailure asks first and reads the cache only
    /// when the request throws. Both non-disabled policies store a successful answer.
    /// </summary>
    public enum PartnersDataCachePolicy
    {
        Disabled, PreferCache, FallbackOnFailure,
    }

    /// <summary>
    /// 파트너사 데이터 캐시를 담당하고있는 클래스입니다.
    /// 메모리 캐시 전용 하위DB는 이곳에서만 사용됩니다.
    /// .
    /// </summary>
    public sealed class PartnersGameDataManager : IPartnersGameDataManager, IDisposable
    {
        /// <summary>
        /// Cache file name pattern: the user guid followed by .db.
        /// </summary>
        private const string DatabaseNameFormat = "{0}.db";

        private const string AllGameKey = "AllGame";

        /// <summary>
        /// Cache key for one game; for example, game code abc is stored under Game-abc. The full
        /// list is stored under AllGame.
        /// </summary>
        private const string GameKeyFormat = "Game-{0}";

        private const string LastUpdatedKeyFormat = "yyyy-MM-dd HH:mm:ssss";

        /// <summary>
        /// Marks that no all-games request has finished yet. Afterwards the field holds the last
        /// ApiResponseStatus as an int.
        /// </summary>
        private const int StatusNotSet = -1;

        private readonly IPurpleConsoleApiService _consoleApiService;

        private readonly IBlobCache _blobCache;

        private readonly TimeSpan _cacheExpiration;

        private ILogHandler _logHandler;

        private int _allGameResponseStatus;

        /// <summary>
        /// Volatile because Dispose can run on another thread while a request is awaiting. The flag
        /// is checked before each cache access.
        /// </summary>
        private volatile bool _isDisposed;

        /// <param name="directory">Folder of the user's cache, which is named after the user.</param>
        public PartnersGameDataManager(IPurpleConsoleApiService consoleApiService, string directory, string userGuid, TimeSpan cacheExpiration, ILogHandler logHandler)
        {
            _consoleApiService = consoleApiService;
            _blobCache = new PersistentBlobCache(Path.Combine(directory, string.Format(DatabaseNameFormat, userGuid)));
            _cacheExpiration = cacheExpiration;
            _logHandler = logHandler;
            _allGameResponseStatus = StatusNotSet;
        }

        public async Task<ApiResponseResult<IEnumerable<GameResponse>>> GetAllGameListAsync(string country, AppLanguage appLanguage, PartnersDataCachePolicy cachePolicy = PartnersDataCachePolicy.FallbackOnFailure, int? timeoutSeconds = null)
        {
            var result = await GetAsync<IEnumerable<GameResponse>>(AllGameKey, async () => await _consoleApiService.GetGamesAsync(country, appLanguage.ToString()), cachePolicy, timeoutSeconds);
            // Recorded for every policy, so it can also be Cache, Fallback or Failure.
            _allGameResponseStatus = (int)result.Status;
            return result;
        }

        /// <summary>
        /// The list of all games as cached, else as asked for.
        /// </summary>
        public Task<ApiResponseResult<IEnumerable<GameResponse>>> GetAllGameMetadataListAsync(string country, AppLanguage appLanguage) =>
            GetAllGameListAsync(country, appLanguage, PartnersDataCachePolicy.PreferCache);

        public Task<ApiResponseResult<GameResponse>> GetGameInfoAsync(string gameCode, string country, AppLanguage appLanguage, PartnersDataCachePolicy cachePolicy = PartnersDataCachePolicy.FallbackOnFailure, int? timeoutSeconds = null) =>
            GetAsync(string.Format(GameKeyFormat, gameCode), () => _consoleApiService.GetGameAsync(gameCode, country, appLanguage.ToString()), cachePolicy, timeoutSeconds);

        /// <summary>
        /// Build state and tooltip are never cached: the key is null and the policy is Disabled, so
        /// neither the cache read nor the insert runs.
        /// </summary>
        public Task<ApiResponseResult<GameBuildStateOperator>> GetBuildStateAsync(BuildId buildId, string country, AppLanguage appLanguage) =>
            GetAsync(null, () => _consoleApiService.GetBuildStateAsync(buildId.ToString(), country, appLanguage.ToString()), PartnersDataCachePolicy.Disabled, null);

        public Task<ApiResponseResult<GameBuildTooltipOperator>> GetBuildTooltipAsync(BuildId buildId, string country, AppLanguage appLanguage) =>
            GetAsync(null, () => _consoleApiService.GetBuildTooltipAsync(buildId.ToString(), country, appLanguage.ToString()), PartnersDataCachePolicy.Disabled, null);

        public void Dispose()
        {
            _isDisposed = true;
            _blobCache.Dispose();
        }

        /// <summary>
        /// Asks the platform (within the timeout when one is given) and keeps the answer in the cache, unless the
        /// policy takes the cache first or falls back to it when the request fails.
        /// </summary>
        private async Task<ApiResponseResult<T>> GetAsync<T>(string key, Func<Task<T>> request, PartnersDataCachePolicy cachePolicy, int? timeoutSeconds)
        {
            // A cache hit returns at once with status Cache. A miss, whether from a missing key or
            // a disposed manager, falls through to the request.
            if (cachePolicy == PartnersDataCachePolicy.PreferCache && await TryGetCachedAsync<T>(key) is T cached)
                return new ApiResponseResult<T>(ApiResponseStatus.Cache, cached);

            try
            {
                // The request is started once. It is awaited through WithTimeout only when a
                // timeout is given, then awaited again for its value. Anything either await throws
                // lands in the catch below.
                var task = request();
                if (timeoutSeconds != null)
                    await task.WithTimeout(TimeSpan.FromSeconds(timeoutSeconds.Value));
                var data = await task;
                // Stored with an absolute expiry of now plus the configured span; for example, a
                // one-hour span keeps the entry until one hour from now.
                if (cachePolicy != PartnersDataCachePolicy.Disabled && !_isDisposed)
                    await _blobCache.InsertObject(key, data, DateTimeOffset.Now + _cacheExpiration);
                return new ApiResponseResult<T>(ApiResponseStatus.Success, data);
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[{nameof(PartnersGameDataManager)}] {key}: {e.Message}");
                // Only FallbackOnFailure reads the cache after a failure: a hit returns with
                // status Fallback. Otherwise the result is Failure with the type's default value.
                if (cachePolicy == PartnersDataCachePolicy.FallbackOnFailure && await TryGetCachedAsync<T>(key) is T fallback)
                    return new ApiResponseResult<T>(ApiResponseStatus.Fallback, fallback);
                return new ApiResponseResult<T>(ApiResponseStatus.Failure, default);
            }
        }

        private async Task<object> TryGetCachedAsync<T>(string key)
        {
            try
            {
                // Returns null while disposed. A missing key surfaces as KeyNotFoundException and
                // also gives null. Boxing into object lets callers test the result with is T.
                return _isDisposed ? null : (object)await _blobCache.GetObject<T>(key);
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }
    }
}
