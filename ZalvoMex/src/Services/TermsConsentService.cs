using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;
using Formula.View.Core;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels;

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
        private readonly INavigateService _navigateService;
        private readonly Func<GameEulaViewModel> _gameEulaViewModel;

        public TermsConsentService(ApiGate apiGate, ITermsConfigManager termsConfigManager, INavigateService navigateService, Func<GameEulaViewModel> gameEulaViewModel)
        {
            _apiGate = apiGate;
            _termsConfigManager = termsConfigManager;
            _navigateService = navigateService;
            _gameEulaViewModel = gameEulaViewModel;
        }

        /// <summary>
        /// Terms of the type that the user has not consented to for the app group show on the game terms screen
        /// over the main shell: once the user agrees (the consent recorded) the confirm handler runs, closed
        /// without that the cancel handler. Without such terms the pass handler runs.
        /// </summary>
        public async Task ShowTermsIfNeedAsync(IPurpleUser user, TermsType termsType, string appGroupCode, Action confirmHandler = null, Action cancelHandler = null, Action passHandler = null)
        {
            var consented = await _apiGate.GetConsentedTermsAsync(appGroupCode);
            var needed = (await _termsConfigManager.GetTermsConfigsAsync(termsType)).Where(x => !consented.Contains(x.Id.ToString())).Select(x => x.Id.ToString()).ToArray();
            if (needed.Length == 0)
            {
                passHandler?.Invoke();
                return;
            }

            var gameEula = _gameEulaViewModel();
            _navigateService.ShowAdorner(gameEula);
            await gameEula.InitializeAsync(user, termsType, appGroupCode, needed, confirmHandler, null);
            if (!await gameEula.Completion)
                cancelHandler?.Invoke();
        }

        public Task<bool> UpdateConsentAsync(string appGroupCode, IEnumerable<string> targetTermsIds) => _apiGate.UpdateConsentAsync(appGroupCode, targetTermsIds);
    }
}
