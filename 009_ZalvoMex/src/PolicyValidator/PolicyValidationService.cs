namespace ZalvoMex.PolicyValidator
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Formula.Data.Game;
    using Formula.Services.Log;
    using Formula.Services.Log.Handlers;
    using Formula.Services.Platform.Services;

    using ZalvoMex.Managers;
    using ZalvoMex.Models;
    using ZalvoMex.Services;

    /// <summary>
    /// Entry point that builds a validation context and asks validators for the first failed
    /// policy.
    /// </summary>
    public class PolicyValidationService : IPolicyValidationService
    {
        private readonly ApiGate _apiGate;

        private readonly ILogHandler _logHandler;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly IGameDataService _gameDataService;

        private readonly ITermsConfigManager _termsConfigManager;

        public PolicyValidationService(ApiGate apiGate, ILogHandler logHandler, IGameInfoManager gameInfoManager, IGameDataService gameDataService, ITermsConfigManager termsConfigManager)
        {
            _apiGate = apiGate;
            _logHandler = logHandler;
            _gameInfoManager = gameInfoManager;
            _gameDataService = gameDataService;
            _termsConfigManager = termsConfigManager;
        }

        /// <summary>
        /// Until the validators are in the build, the platform's own policy answer for the game's app group
        /// decides: a game it does not allow is not played.
        /// </summary>
        public async Task<PolicyValidationResult> GetDeficientPolicyAsync(UserInfo userInfo, BuildId buildId, IEnumerable<Type> excludeTypes = null)
        {
            var gameInfo = _gameInfoManager.GetGameInfo(buildId);
            var allowed = await _apiGate.IsPlayAllowedAsync(gameInfo.AppGroupCode);
            _logHandler.Debug($"{nameof(GetDeficientPolicyAsync)} {gameInfo.AppGroupCode}: {allowed}");
            return new PolicyValidationResult(allowed ? DeficientPolicy.None : DeficientPolicy.UnknownError, null);
        }
    }
}
