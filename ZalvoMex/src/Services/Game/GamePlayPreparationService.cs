using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Models;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.Data;
using Formula.Updaters.Data;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Threading.Tasks;
using Formula.Data.Models;
using ZalvoMex.Managers;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Carries out the play checks; each returns false to stop the launch.
    /// </summary>
    public class GamePlayPreparationService : IGamePlayPreparationService
    {
        private readonly IGameDataService _gameDataService;
        private readonly IGameChecker _gameChecker;
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IGameInfoService _gameInfoService;
        private readonly IGameLogger _gameLogger;
        private readonly IGamePlayValidator _gamePlayValidator;
        /// <summary>
        /// Lazy to break the cycle with the play manager, which depends on this service.
        /// </summary>
        private readonly Lazy<IGamePlayManager> _lazyGamePlayManager;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IInternetCafeHandler _internetCafeHandler;
        /// <summary>
        /// Lazy to break a construction cycle with the request service.
        /// </summary>
        private readonly Lazy<IGameRequestService> _gameRequestService;

        /// <summary>
        /// The roles whose holders play without the files' hash check, and enter builds out of
        /// service.
        /// </summary>
        private static readonly MyRoles[] TestRoles = { MyRoles.Admin, MyRoles.GM, MyRoles.GA };

        public GamePlayPreparationService(IGameDataService gameDataService, IGameChecker gameChecker, IDialogMessageService dialogMessageService, IGameInfoService gameInfoService,
            IGameLogger gameLogger, IGamePlayValidator gamePlayValidator, Lazy<IGamePlayManager> lazyGamePlayManager, IGameInfoManager gameInfoManager,
            IInternetCafeHandler internetCafeHandler, Lazy<IGameRequestService> gameRequestService)
        {
            _gameDataService = gameDataService;
            _gameChecker = gameChecker;
            _dialogMessageService = dialogMessageService;
            _gameInfoService = gameInfoService;
            _gameLogger = gameLogger;
            _gamePlayValidator = gamePlayValidator;
            _lazyGamePlayManager = lazyGamePlayManager;
            _gameInfoManager = gameInfoManager;
            _internetCafeHandler = internetCafeHandler;
            _gameRequestService = gameRequestService;
        }

        public bool IsInternetCafeChargeable(GameInfo gameInfo) => _internetCafeHandler.IsInternetCafe;

        /// <summary>
        /// In an internet cafe the game is played on the cafe's charge: one already charged plays;
        /// otherwise the user is asked, and the charge is set on the platform when the user agrees.
        /// </summary>
        public async Task<bool> CheckInternetCafeChargeAsync(GameInfo gameInfo, GameUser gameUser, Action<PurpleOnResponseCode> beforeDecisionAction = null)
        {
            if (!IsInternetCafeChargeable(gameInfo))
            {
                return true;
            }

            var billingService = gameUser.PurpleUser.BillingService;
            var chargeInfo = await billingService.GetInternetCafeMultiChargeInfoAsync(gameInfo.AppGroupCode).ConfigureAwait(false);
            if (chargeInfo?.IsCharge == true)
            {
                return true;
            }

            if (await _dialogMessageService.ShowDialogMessageAsync($"{gameInfo.Name}: play on the internet cafe's charge?", "OK", "Cancel").ConfigureAwait(false) != true)
            {
                return false;
            }

            return await billingService.SetInternetCafeMultiChargeAsync(true).ConfigureAwait(false);
        }

        /// <summary>
        /// The client the game folder holds for the service's exe name; null, told to the user,
        /// when it is not there.
        /// </summary>
        public GameExeFileInfo VerifyGameExeFile(GameInfo gameInfo, GameUser gameUser, CompanyServiceInfo companyServiceInfo)
        {
            var path = _gameInfoService.GetGameClientPath(gameInfo, companyServiceInfo.ExecutionInfo?.ExeFileName ?? string.Empty);
            if (!System.IO.File.Exists(path))
            {
                _gameLogger.WriteLog($"[GamePlayPreparationService] {gameInfo.GameId}: no client at {path}");
                _dialogMessageService.ShowAlertMessage($"{gameInfo.Name}: the game's files are missing. Check the files and try again.");
                return null;
            }

            var versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(path);
            return new GameExeFileInfo { Path = path, ProductVersion = versionInfo.ProductVersion, FileVersion = versionInfo.FileVersion };
        }

        /// <summary>
        /// The platform's policies for the user and build (ban, play time, age, opening, terms),
        /// then whether the user may play it (purchase, subscription): the first that fails is told
        /// to the user and stops the play. Terms not agreed to show on the terms screen: agreed, the
        /// policies are asked again; else the play stops.
        /// </summary>
        public async Task<bool> VerifyGamePolicyAsync(GameInfo gameInfo, GameUser gameUser, IEnumerable<Type> excludeTypes = null)
        {
            var purpleUser = gameUser.PurpleUser;
            var deficientPolicy = (await purpleUser.GetDeficientPolicyAsync(gameInfo.BuildId, excludeTypes).ConfigureAwait(false)).DeficientPolicy;
            if (deficientPolicy == DeficientPolicy.NeedPcPackageGameTermsConsent)
            {
                var agreed = false;
                await purpleUser.TermsConsentService.ShowTermsIfNeedAsync(purpleUser, TermsType.PcPackageGame, PcPackageGameTermsConsentValidator.PcPackageGameTermsAppGroupCode,
                    () => agreed = true, passHandler: () => agreed = true).ConfigureAwait(false);
                return agreed && await VerifyGamePolicyAsync(gameInfo, gameUser, excludeTypes).ConfigureAwait(false);
            }

            if (deficientPolicy == DeficientPolicy.None && !await purpleUser.BillingService.IsPlayableAsync(gameInfo).ConfigureAwait(false))
            {
                deficientPolicy = DeficientPolicy.NeedPurchase;
            }

            if (deficientPolicy == DeficientPolicy.None)
            {
                return true;
            }

            _gameLogger.WriteLog($"[GamePlayPreparationService] {gameInfo.GameId}: {gameUser.UserId} may not play ({deficientPolicy})");
            _dialogMessageService.ShowAlertMessage($"{gameInfo.Name}: {deficientPolicy}");
            return false;
        }

        /// <summary>
        /// True when the files stand without their hash check (see <see cref="IGamePlayValidator.GetIsValidFilesAsync"/>).
        /// </summary>
        public Task<bool> ValidateFilesAsync(GameInfo gameInfo, GameUser gameUser, CompanyServiceInfo companyServiceInfo)
        {
            return _gamePlayValidator.GetIsValidFilesAsync(companyServiceInfo, TestRoles);
        }

        /// <summary>
        /// A build in service is open to all; one out of service only to the test roles.
        /// </summary>
        public async Task<bool> ValidateChannelPermissionAsync(GameInfo gameInfo, GameUser gameUser)
        {
            if (gameInfo.IsInService || await _gamePlayValidator.HasTestRoleAsync(gameInfo.AppId, TestRoles).ConfigureAwait(false))
            {
                return true;
            }

            _dialogMessageService.ShowAlertMessage($"{gameInfo.Name}: this build is not open to you.");
            return false;
        }

        /// <summary>
        /// The update server answered with the game's service info.
        /// </summary>
        public bool ValidateUpdateServer(GameInfo gameInfo, CompanyServiceInfo companyServiceInfo)
        {
            if (companyServiceInfo?.Success == true)
            {
                return true;
            }

            _gameLogger.WriteLog($"[GamePlayPreparationService] {gameInfo.GameId}: the update server gave no service info ({companyServiceInfo?.Message})");
            _dialogMessageService.ShowAlertMessage($"{gameInfo.Name}: the update server can't be reached.");
            return false;
        }

        /// <summary>
        /// The game is installed, where its update info says; its install info is read anew.
        /// </summary>
        public bool ValidateInstallInfo(GameInfo gameInfo)
        {
            _gameInfoService.SetGameInstallInfo(gameInfo);
            return gameInfo.EmConfigInfo.IsInstalled;
        }
    }

    /// <summary>
    /// Checks file validity and role-based access for play.
    /// </summary>
    public class GamePlayValidator : IGamePlayValidator
    {
        private readonly ILogHandler _logHandler;
        private readonly IUpdateInfoChecker _updateInfoChecker;

        public GamePlayValidator(ILogHandler logHandler, IUpdateInfoChecker updateInfoChecker)
        {
            _logHandler = logHandler;
            _updateInfoChecker = updateInfoChecker;
        }

        /// <summary>
        /// The files stand without their hash check when the service asks none, or when the
        /// signed-in user holds one of the given roles.
        /// </summary>
        public async Task<bool> GetIsValidFilesAsync(CompanyServiceInfo companyServiceInfo, MyRoles[] validFilesRoles)
        {
            return !_updateInfoChecker.IsUseValidFilesHash(companyServiceInfo) || await HasTestRoleAsync(null, validFilesRoles).ConfigureAwait(false);
        }

        /// <summary>
        /// The maintenance roles (Admin, GM, GA) enter a game under maintenance.
        /// </summary>
        public async Task<bool> HasGameMaintenanceRolesAsync(GameInfo gameInfo)
        {
            var mainUser = UserContext.MainUser;
            return mainUser != null && await mainUser.GetHasMaintenanceRoleAsync().ConfigureAwait(false);
        }

        public async Task<bool> HasTestRoleAsync(string appId, params MyRoles[] roles)
        {
            var mainUser = UserContext.MainUser;
            var hasRole = mainUser != null && await mainUser.HasRoleAsync(appId, roles).ConfigureAwait(false);
            _logHandler.Debug($"[GamePlayValidator] {appId}: test role {hasRole}");
            return hasRole;
        }
    }
}
