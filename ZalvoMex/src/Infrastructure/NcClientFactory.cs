/*
 * Assembles an NcClient for a pair of API and CLI gates. The factory holds the dependencies it
 * receives at construction. Each CreateNcClient call builds a new set of services over the given
 * gates: character data, cloud user, terms consent, console, policy validation, billing, build
 * permission and role use the API gate, and AuthenticateService alone gets both gates.
 */
using System;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;
using Formula.Storage;
using ZalvoMex.Managers;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels;

namespace ZalvoMex.Infrastructure
{
    public class NcClientFactory : INcClientFactory
    {
        /// <summary>
        /// These are shared by every client this factory creates; only the gate-bound services are
        /// made new on each call.
        /// </summary>
        private readonly IFileStorageService _fileStorageService = null;
        private readonly ILogHandler _logHandler = null;
        private readonly IGameInfoManager _gameInfoManager = null;
        private readonly IGameDataService _gameDataService = null;
        private readonly INcIdOAuthService _ncIdOAuthService = null;
        private readonly ITermsConfigManager _termsConfigManager = null;
        /// <summary>
        /// The terms screen of the user's terms consent, shown over the main shell.
        /// </summary>
        private readonly INavigateService _navigateService;
        /// <summary>
        /// A delegate rather than an instance, so each TermsConsentService can ask for the EULA
        /// view model at the time it needs one.
        /// </summary>
        private readonly Func<GameEulaViewModel> _gameEulaViewModel;

        public NcClientFactory(IFileStorageService fileStorageService, ILogHandler logHandler, IGameInfoManager gameInfoManager, IGameDataService gameDataService,
                               INcIdOAuthService ncIdOAuthService, ITermsConfigManager termsConfigManager, INavigateService navigateService,
                               Func<GameEulaViewModel> gameEulaViewModel)
        {
            _fileStorageService = fileStorageService;
            _logHandler = logHandler;
            _gameInfoManager = gameInfoManager;
            _gameDataService = gameDataService;
            _ncIdOAuthService = ncIdOAuthService;
            _termsConfigManager = termsConfigManager;
            _navigateService = navigateService;
            _gameEulaViewModel = gameEulaViewModel;
        }

        /// <summary>
        /// The user's services are made over the client's own API gate.
        /// </summary>
        public INcClient CreateNcClient(ApiGate apiGate, CliGate cliGate) =>
            new NcClient(apiGate, cliGate, _logHandler, _fileStorageService, _ncIdOAuthService,
                         new GameCharacterDataService(apiGate), new CloudUserService(apiGate), new TermsConsentService(apiGate, _termsConfigManager, _navigateService, _gameEulaViewModel),
                         new AuthenticateService(apiGate, cliGate), new PurpleConsoleApiService(apiGate),
                         new PolicyValidationService(apiGate, _logHandler, _gameInfoManager, _gameDataService, _termsConfigManager),
                         new BillingService(apiGate), new BuildPermissionApiService(apiGate), new RoleService(apiGate, _logHandler));
    }
}
