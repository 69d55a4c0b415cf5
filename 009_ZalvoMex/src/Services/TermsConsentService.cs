using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;
using ZalvoMex.Services.SignIn;

namespace ZalvoMex.Services
{
    /// <summary>
	/// 약관의 수락 조건을 확인하기 위한 서비스
	/// </summary>
    public class TermsConsentService : ITermsConsentService
    {
        private readonly ApiGate _apiGate;
        /// <summary>
        /// Supplies the terms configuration for consent checks.
        /// </summary>
        private readonly ITermsConfigManager _termsConfigManager;

        public TermsConsentService(ApiGate apiGate, ITermsConfigManager termsConfigManager)
        {
            _apiGate = apiGate;
            _termsConfigManager = termsConfigManager;
        }

        /// <summary>
        /// Terms of the type that the user has not consented to for the app group are needed; without them the
        /// pass handler runs. Consent is given only on the terms page, which is not in this build, so needed terms
        /// end in the cancel handler.
        /// </summary>
        public async Task ShowTermsIfNeedAsync(IPurpleUser user, TermsType termsType, string appGroupCode, Action confirmHandler = null, Action cancelHandler = null, Action passHandler = null)
        {
            var consented = await _apiGate.GetConsentedTermsAsync(appGroupCode);
            var needed = (await _termsConfigManager.GetTermsConfigsAsync(termsType)).Where(x => !consented.Contains(x.Id.ToString()));
            if (needed.Any())
                cancelHandler?.Invoke();
            else
                passHandler?.Invoke();
        }

        public Task<bool> UpdateConsentAsync(string appGroupCode, IEnumerable<string> targetTermsIds) => _apiGate.UpdateConsentAsync(appGroupCode, targetTermsIds);
    }
}
