/*
 * Bundles what one policy-validation run needs: the API gate, the terms configuration, the user,
 * the build and its game info, and a per-run cache of shared requests. The validation service
 * makes one context per call. It hands the context first to the registry, which starts prefetches,
 * and then to each validator in turn, so a request started in Prefetch is the same task that
 * ValidateAsync later awaits.
 */
namespace ZalvoMex.PolicyValidator
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;

    using Formula.Data.Game;
    using Formula.Services.Log;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Services;

    using ZalvoMex.Core.Enums;
    using ZalvoMex.Models;
    using ZalvoMex.Services;

    /// <summary>
    /// Per-run data for all validators; the shared task cache lets validators reuse one request
    /// instead of each calling the API.
    /// </summary>
    internal sealed class PolicyValidationContext
    {
        private readonly IGameDataService _gameDataService;

        private readonly SharedTaskCache _sharedTasks;

        private readonly UserInfo _userInfo;

        private readonly GameInfo _gameInfo;

        private readonly ApiGate _apiGate;

        private readonly ILogHandler _logHandler;

        private readonly ITermsConfigManager _termsConfigManager;

        private readonly BuildId _buildId;

        public PolicyValidationContext(ApiGate apiGate, ILogHandler logHandler, IGameDataService gameDataService, ITermsConfigManager termsConfigManager,
                                       UserInfo userInfo, BuildId buildId, GameInfo gameInfo)
        {
            _apiGate = apiGate;
            _logHandler = logHandler;
            _gameDataService = gameDataService;
            _termsConfigManager = termsConfigManager;
            _userInfo = userInfo;
            _buildId = buildId;
            _gameInfo = gameInfo;
            // A new cache for each context, so shared requests never outlive one run. Within a
            // run, a faulted task stays cached and every later asker of its key gets the same
            // fault.
            _sharedTasks = new SharedTaskCache();
        }

        /// <summary>
        /// Validators call the gate only through GetSharedTask keys, such as "allowed/" plus a
        /// code, so two validators asking the same thing share one call.
        /// </summary>
        public ApiGate ApiGate => _apiGate;

        public ITermsConfigManager TermsConfigManager => _termsConfigManager;

        public UserInfo UserInfo => _userInfo;

        public BuildId BuildId => _buildId;

        public GameInfo GameInfo => _gameInfo;

        /// <summary>
        /// One request per key for the run, whichever validator asks first.
        /// </summary>
        public Task<T> GetSharedTask<T>(string key, Func<Task<T>> taskFactory) => _sharedTasks.GetOrAdd(key, taskFactory);
    }
}
