/*
 * Answers whether a user may play a build by running the policy validators in a fixed order and
 * stopping at the first failure. The registry filters the validators and starts their prefetches
 * before any is awaited. Independent API calls therefore run side by side, while results are still
 * checked one at a time.
 */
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
        /// The registry's validators for the run, in order, less the excluded types: the first
        /// deficient policy is the answer, and none when all pass.
        /// </summary>
        public async Task<PolicyValidationResult> GetDeficientPolicyAsync(UserInfo userInfo, BuildId buildId, IEnumerable<Type> excludeTypes = null)
        {
            // The game info is looked up from the build here. A fresh context per call means
            // cached requests are never reused across calls.
            var context = new PolicyValidationContext(_apiGate, _logHandler, _gameDataService, _termsConfigManager, userInfo, buildId, _gameInfoManager.GetGameInfo(buildId));
            foreach (var validator in PolicyValidatorRegistry.GetValidators(context, excludeTypes))
            {
                // Awaited one by one. An exception from a validator ends the run and reaches the
                // caller; CommonBanValidator turns only gate errors with its ban codes into a
                // result.
                var result = await validator.ValidateAsync(context).ConfigureAwait(false);
                // For example, if the ban check passes and the play-time check returns a deficient
                // policy, the age, open-date and terms validators are never asked. The prefetched
                // requests for open date and terms may still be running.
                if (result.DeficientPolicy != DeficientPolicy.None)
                {
                    _logHandler.Debug($"{nameof(GetDeficientPolicyAsync)} {validator.GetType().Name}: {result.DeficientPolicy}");
                    return result;
                }
            }

            // Also reached when every validator was excluded or none could validate.
            return new PolicyValidationResult(DeficientPolicy.None, null);
        }
    }
}
