/*
 * Builds the status info the launcher shows for a build from three sources: the progress context's
 * status while a job is at work, the core provider's computed status otherwise, and the game
 * user's own status while that user plays. Maintenance is answered by the core provider.
 */
using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Handlers;
using ZalvoMex.Models.GameUsers;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Notifications;
using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services;

namespace ZalvoMex.Services.Game
{
    public class GameServiceStatusProvider : GameServiceStatusProviderBase, IGameServiceStatusProvider
    {
        private readonly IGameDataService _gameDataService;
        private readonly IGamePlayValidator _gamePlayValidator;
        private readonly IGameServiceStatusCoreProvider _gameServiceStatusCoreProvider;
        private readonly IGameUserContext _gameUserContext;
        private readonly IProgressContextManager _progressContextManager;
        private readonly IReservedInstallationService _reservedInstallationService;
        private readonly SelfUpdateContext _selfUpdateContext;

        public GameServiceStatusProvider(IGameDataService gameDataService, IGamePlayValidator gamePlayValidator, IGameServiceStatusCoreProvider gameServiceStatusCoreProvider,
            IGameUserContext gameUserContext, IProgressContextManager progressContextManager, IReservedInstallationService reservedInstallationService,
            SelfUpdateContext selfUpdateContext, Lazy<ILogHandler> logHandler)
            : base(logHandler)
        {
            _gameDataService = gameDataService;
            _gamePlayValidator = gamePlayValidator;
            _gameServiceStatusCoreProvider = gameServiceStatusCoreProvider;
            _gameUserContext = gameUserContext;
            _progressContextManager = progressContextManager;
            _reservedInstallationService = reservedInstallationService;
            _selfUpdateContext = selfUpdateContext;
        }

        /// <summary>
        /// A job at work (install, update, file check, uninstall) keeps its status unless asked to
        /// leave it out (or it is the checking status to leave out); else the core status stands.
        /// The status before playing is kept while the user (the main one when none is given) plays.
        /// </summary>
        public async Task<GameServiceStatusInfo> GetStatusInfoAsync(GameInfo gameInfo, GameUser gameUser = null, bool ignoreWorkingStatus = false,
            bool ignorePlayingStatus = false, GameServiceStatus? ignoreCheckingStatus = null)
        {
            var context = _progressContextManager.Get(gameInfo.BuildId);
            var status = context.GameServiceStatus;
            // Example: a context at Updating keeps Updating without asking the core provider,
            // while with ignoreWorkingStatus, or with ignoreCheckingStatus set to Updating, the
            // core provider is asked. A context at Installed, which is not a working status, is
            // asked anew each time.
            if (ignoreWorkingStatus || !IsWorking(status) || status == ignoreCheckingStatus)
            {
                status = await _gameServiceStatusCoreProvider.GetAsync(gameInfo).ConfigureAwait(false);
            }

            gameUser = gameUser ?? _gameUserContext.GetMainGameUser(gameInfo.BuildId);
            // Not playing, no user, or ignorePlayingStatus leaves the playing part null.
            var isPlaying = !ignorePlayingStatus && gameUser?.PlayingStatus == GamePlayingStatus.Playing;
            // The play status is copied from the context unchanged.
            return new GameServiceStatusInfo(status, isPlaying ? gameUser.ServiceStatus : (GameServiceStatus?)null, context.PlayStatus);
        }

        /// <summary>
        /// A user whose game runs keeps the status it had while the level updates.
        /// </summary>
        public GameServiceStatus GetStatusOnLevelUpdate(GameInfo gameInfo, GameUser gameUser, GameServiceStatus gameServiceStatus)
        {
            // A null user, or one without a running process, takes the given status.
            return gameUser?.IsRunningProcess == true ? gameUser.ServiceStatus : gameServiceStatus;
        }

        public GameServiceStatusInfo GetContextStatusInfo(GameInfo gameInfo)
        {
            var context = _progressContextManager.Get(gameInfo.BuildId);
            // No core query and no playing part: the context's raw status.
            return new GameServiceStatusInfo(context.GameServiceStatus, null, context.PlayStatus);
        }

        public Task<bool> IsMaintenanceAsync(GameInfo gameInfo) => _gameServiceStatusCoreProvider.IsMaintenanceAsync(gameInfo);

        /// <summary>
        /// The statuses a job holds while at work.
        /// </summary>
        private static bool IsWorking(GameServiceStatus status) =>
            status == GameServiceStatus.Installing || status == GameServiceStatus.Updating || status == GameServiceStatus.CheckingFiles || status == GameServiceStatus.Uninstalling;
    }
}
