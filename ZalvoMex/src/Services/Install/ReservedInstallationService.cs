/*
 * Keeps the user's install reservations in step with the platform. Every method but ReserveAsync
 * reads the reserved app group codes through GetReservedAppGroupCodesAsync, which returns an empty
 * list when no user is signed in or the call fails, and matches them to games by AppGroupCode. A
 * reservation the platform refuses is shown to the user as an alert. A completed install is
 * reported back to the platform and logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Payloads;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using System.Runtime.CompilerServices;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Data.Game;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services.Dialog;

namespace ZalvoMex.Services.Install
{
    public class ReservedInstallationService : IReservedInstallationService
    {
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IGameChecker _gameChecker;
        private readonly IGameDataService _gameDataService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly ILogDHandler _logDHandler;
        private readonly ILogHandler _logHandler;

        public ReservedInstallationService(IDialogMessageService dialogMessageService, IGameChecker gameChecker, IGameDataService gameDataService,
            IGameInfoManager gameInfoManager, ILogDHandler logDHandler, ILogHandler logHandler)
        {
            _dialogMessageService = dialogMessageService;
            _gameChecker = gameChecker;
            _gameDataService = gameDataService;
            _gameInfoManager = gameInfoManager;
            _logDHandler = logDHandler;
            _logHandler = logHandler;
        }

        /// <summary>
        /// The reservations are the signed-in main user's, on the platform; none without one.
        /// </summary>
        private static INcClient NcClient => UserContext.MainUser?.NcClient;

        public async Task<bool> IsReservedOrInstalledAsync(GameInfo gameInfo)
        {
            // Installation is checked first, so an installed game is answered without asking the
            // platform.
            return _gameChecker.CheckInstallation(gameInfo) || (await GetReservedAppGroupCodesAsync().ConfigureAwait(false)).Contains(gameInfo.AppGroupCode);
        }

        /// <summary>
        /// False, with the user told, when the platform refused the reservation.
        /// </summary>
        public async Task<bool> ReserveAsync(GameInfo gameInfo)
        {
            // With no signed-in user this is false without any call, and the user still sees the
            // alert.
            var isReserved = NcClient != null && await NcClient.ReserveInstallationAsync(gameInfo.AppGroupCode).ConfigureAwait(false);
            _logHandler.Debug($"[ReservedInstallationService] {gameInfo.AppGroupCode} reserved: {isReserved}.");
            if (!isReserved)
            {
                // The alert shows the game's name, or its id when it has none.
                await _dialogMessageService.ShowAlertMessageAsync(gameInfo.Name ?? gameInfo.GameId).ConfigureAwait(false);
            }

            return isReserved;
        }

        /// <summary>
        /// The builds reserved and not yet installed (of the group, when one is given) that the
        /// catalogue knows.
        /// </summary>
        public async Task<IEnumerable<GameInfo>> GetReservedInstallationGameIdsAsync(GameGroupInfo gameGroupInfo = null)
        {
            var gameInfos = new List<GameInfo>();
            foreach (var appGroupCode in await GetReservedAppGroupCodesAsync().ConfigureAwait(false))
            {
                // Codes the catalogue does not know give null and are skipped.
                var gameInfo = _gameInfoManager.GetGameInfoByAppGroupCode(appGroupCode);
                // The cheaper checks come first. The per-code platform query runs only for a
                // known, uninstalled game in the wanted group. It sits outside the catch around
                // the code list, so an exception from it ends the whole call.
                if (gameInfo == null || (gameGroupInfo != null && !Equals(gameInfo.GroupId, gameGroupInfo.GroupId)) || _gameChecker.CheckInstallation(gameInfo)
                    || (await NcClient.GetReservedInstallationGameInfoAsync(appGroupCode).ConfigureAwait(false)).IsCompleted)
                {
                    continue;
                }

                gameInfos.Add(gameInfo);
            }

            return gameInfos;
        }

        /// <summary>
        /// A reserved build's install is done; nothing for a build that was not reserved.
        /// </summary>
        public async Task SetReservedInstallationCompletedAsync(GameInfo gameInfo)
        {
            // Checked first so the platform is told only about builds it lists as reserved.
            if (!(await GetReservedAppGroupCodesAsync().ConfigureAwait(false)).Contains(gameInfo.AppGroupCode))
            {
                return;
            }

            await NcClient.SetReservedInstallationCompletedAsync(gameInfo.AppGroupCode).ConfigureAwait(false);
            // Logged only after the platform call has returned.
            _logDHandler.WriteLog(new GameUpdatePayload { Key = LogisLogKeys.ReservedInstallationCompleted, GameId = gameInfo.GameId, AppGroupCode = gameInfo.AppGroupCode });
        }

        /// <summary>
        /// None when no user is signed in, or when the platform can't be asked: a reservation's
        /// record is not worth a failed install.
        /// </summary>
        private async Task<IEnumerable<string>> GetReservedAppGroupCodesAsync()
        {
            try
            {
                // Each empty answer is a new array; callers only enumerate the result.
                return NcClient == null ? new string[0] : await NcClient.GetReservedInstallationGamesAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logHandler.WriteError($"[ReservedInstallationService] the reservations can't be had: {e.Message}");
                return new string[0];
            }
        }
    }
}
