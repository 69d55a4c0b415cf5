/*
 * Carries out start, update and update-check requests that arrive from the companion, at most one
 * at a time for each pair of app id and user id. HandleGameControlMessage claims the pair in a
 * concurrent map and runs the checks and the action on a thread-pool task. It then frees the pair
 * and answers with a response code through the response sender. PurpleOnService clears the map
 * when the proxy link drops. It also forwards its own game and update responses through the two
 * Send methods here, which log and delegate.
 */
using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Models;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Platform.Services;
using Formula.Updaters;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using ReactiveUI;
using Splat;
using System;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using ZalvoMex.Models;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Runs remote start, update and check requests. Each dependency is Lazy so that constructing
    /// the handler resolves none of them.
    /// </summary>
    public class PurpleOnGameControlHandler : IPurpleOnGameControlHandler
    {
        /// <summary>
        /// Each Lazy is resolved at its first Value; for the services ControlAsync uses, that
        /// happens on the request's worker task, not in the constructor.
        /// </summary>
        private readonly Lazy<AppManager> _appManager;
        private readonly Lazy<IGameChecker> _gameChecker;
        private readonly Lazy<IGameDataService> _gameDataService;
        private readonly Lazy<IGameInfoManager> _gameInfoManager;
        private readonly Lazy<IGamePlayManager> _gamePlayManager;
        private readonly Lazy<IGamePlayValidator> _gamePlayValidator;
        private readonly Lazy<IGameServiceStatusProvider> _gameServiceStatusProvider;
        private readonly Lazy<IGameUserContext> _gameUserContext;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IMaintenanceHandler> _maintenanceHandler;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<IPurpleLauncherManager> _purpleLauncherManager;
        private readonly Lazy<PurpleOnContext> _purpleOnContext;
        private readonly Lazy<IPurpleOnProxyManager> _purpleOnProxyManager;
        private readonly Lazy<IPurpleOnResponseSender> _purpleOnResponseSender;
        private readonly Lazy<IPurpleZoneAgentService> _purpleZoneAgentService;
        private readonly Lazy<SelfUpdateContext> _selfUpdateContext;
        private readonly Lazy<IUpdateCenterContextSupplier> _updateContextSupplier;
        /// <summary>
        /// In-flight requests keyed by string; a concurrent dictionary because requests and their
        /// completions may arrive on different threads. A second request with the same key cannot
        /// be added while the first is still held.
        /// </summary>
        private readonly ConcurrentDictionary<string, GameControlRequest> _workingRequests = new ConcurrentDictionary<string, GameControlRequest>();

        public PurpleOnGameControlHandler(Lazy<AppManager> appManager, Lazy<IGameChecker> gameChecker, Lazy<IGameDataService> gameDataService,
                                          Lazy<IGameInfoManager> gameInfoManager, Lazy<IGamePlayManager> gamePlayManager, Lazy<IGamePlayValidator> gamePlayValidator,
                                          Lazy<IGameServiceStatusProvider> gameServiceStatusProvider, Lazy<IGameUserContext> gameUserContext, Lazy<ILogHandler> logHandler,
                                          Lazy<IMaintenanceHandler> maintenanceHandler, Lazy<INavigationViewContext> navigationViewContext,
                                          Lazy<IPurpleLauncherManager> purpleLauncherManager, Lazy<PurpleOnContext> purpleOnContext,
                                          Lazy<IPurpleOnProxyManager> purpleOnProxyManager, Lazy<IPurpleOnResponseSender> purpleOnResponseSender,
                                          Lazy<IPurpleZoneAgentService> purpleZoneAgentService, Lazy<SelfUpdateContext> selfUpdateContext,
                                          Lazy<IUpdateCenterContextSupplier> updateContextSupplier)
        {
            _appManager = appManager;
            _gameChecker = gameChecker;
            _gameDataService = gameDataService;
            _gameInfoManager = gameInfoManager;
            _gamePlayManager = gamePlayManager;
            _gamePlayValidator = gamePlayValidator;
            _gameServiceStatusProvider = gameServiceStatusProvider;
            _gameUserContext = gameUserContext;
            _logHandler = logHandler;
            _maintenanceHandler = maintenanceHandler;
            _navigationViewContext = navigationViewContext;
            _purpleLauncherManager = purpleLauncherManager;
            _purpleOnContext = purpleOnContext;
            _purpleOnProxyManager = purpleOnProxyManager;
            _purpleOnResponseSender = purpleOnResponseSender;
            _purpleZoneAgentService = purpleZoneAgentService;
            _selfUpdateContext = selfUpdateContext;
            _updateContextSupplier = updateContextSupplier;
        }

        /// <summary>
        /// Runs the request and answers it with its code; a request for a game and user that is
        /// still being worked on is answered at once.
        /// </summary>
        public void HandleGameControlMessage(GameControlRequest request)
        {
            // Logged before the duplicate check, so rejected duplicates appear in the log too.
            _logHandler.Value.Debug($"[PurpleOnGameControlHandler] {request.Type} {request.AppId} for {request.UserId}");
            // TryAdd is the claim. It fails while another request with the same app id and user id
            // is held, whatever its type, so a start and an update for the same pair also exclude
            // each other.
            if (!_workingRequests.TryAdd(GetRequestKey(request), request))
            {
                // The duplicate is answered at once and nothing is queued for it; the request
                // already running still sends its own answer later.
                _purpleOnResponseSender.Value.SendGameControlResponse(request, PurpleOnResponseCode.AlreadyWorking);
                return;
            }

            // Not awaited: the caller returns right away, and the answer is sent later from the
            // pool thread.
            Task.Run(async () =>
            {
                // Fail stays the answer when ControlAsync throws.
                var code = PurpleOnResponseCode.Fail;
                try
                {
                    code = await ControlAsync(request);
                }
                catch (Exception e)
                {
                    // Only the message is logged and the exception is not rethrown, so the task
                    // never faults and the answer below is still sent.
                    _logHandler.Value.WriteError($"[PurpleOnGameControlHandler] {request.Type} {request.AppId}: {e.Message}");
                }
                finally
                {
                    // The pair is freed before the answer goes out, so the companion can send its
                    // next request for this pair as soon as it hears the answer. After
                    // ClearWorkingRequests this TryRemove finds nothing and returns false.
                    _workingRequests.TryRemove(GetRequestKey(request), out _);
                }

                _purpleOnResponseSender.Value.SendGameControlResponse(request, code);
            });
        }

        public void SendGameResponse(GameControlRequest request, GameStateResult stateResult, PurpleOnResponseCode code, string logKey)
        {
            _logHandler.Value.Debug($"[PurpleOnGameControlHandler] {logKey}: {code}");
            _purpleOnResponseSender.Value.SendGameResponse(request, stateResult, code);
        }

        public void SendGameUpdateResponse(GameControlRequest request, GameStateResult stateResult, string logKey)
        {
            _logHandler.Value.Debug($"[PurpleOnGameControlHandler] {logKey}");
            _purpleOnResponseSender.Value.SendGameUpdateResponse(request, stateResult);
        }

        /// <summary>
        /// Drops every claim at once. Requests still running carry on and still send their answers,
        /// and a new request for the same pair can start beside them.
        /// </summary>
        public void ClearWorkingRequests() => _workingRequests.Clear();

        /// <summary>
        /// Checks the game as the launcher's own start does (known, installed, not in maintenance,
        /// not running, up to date), then starts, updates or checks it.
        /// </summary>
        private async Task<PurpleOnResponseCode> ControlAsync(GameControlRequest request)
        {
            // These checks run in this order, and the first one that fails decides the code:
            // unknown app gives NotFound, not installed gives NotInstalled, maintenance gives
            // Maintenance. They apply to every request type.
            var gameInfo = _gameInfoManager.Value.GetGameInfoByAppId(request.AppId);
            if (gameInfo == null)
                return PurpleOnResponseCode.NotFound;
            if (!_gameChecker.Value.CheckInstallation(gameInfo))
                return PurpleOnResponseCode.NotInstalled;
            if (await _gameServiceStatusProvider.Value.IsMaintenanceAsync(gameInfo))
                return PurpleOnResponseCode.Maintenance;

            // Any type other than UpdateCheck and Update is treated as a start.
            switch (request.Type)
            {
                case GameControlType.UpdateCheck:
                    // Only reports: NeedUpdate when the game is behind, Success when it is
                    // current.
                    return await _gameChecker.Value.NeedsUpdateAsync(gameInfo) ? PurpleOnResponseCode.NeedUpdate : PurpleOnResponseCode.Success;
                case GameControlType.Update:
                    // Success or Fail follows the bool that StartUpdateAsync returns for the
                    // requesting user.
                    return await _gamePlayManager.Value.StartUpdateAsync(request.UserId, gameInfo, UpdateRequestType.Normal) ? PurpleOnResponseCode.Success : PurpleOnResponseCode.Fail;
                default:
                    // A start is refused with AlreadyRunning while the game is playing and with
                    // NeedUpdate while it is behind; only after both checks is it run.
                    if (await _gameChecker.Value.CheckPlayingAsync(gameInfo))
                        return PurpleOnResponseCode.AlreadyRunning;
                    if (await _gameChecker.Value.NeedsUpdateAsync(gameInfo))
                        return PurpleOnResponseCode.NeedUpdate;
                    // Success or Fail follows the bool that RunGameAsync returns.
                    return await _gamePlayManager.Value.RunGameAsync(request.UserId, gameInfo, true) ? PurpleOnResponseCode.Success : PurpleOnResponseCode.Fail;
            }
        }

        /// <summary>
        /// Example: AppId "A1" and UserId "u7" give "A1/u7". A null UserId gives "A1/", so all
        /// requests without a user share one key per app.
        /// </summary>
        private static string GetRequestKey(GameControlRequest request) => request.AppId + "/" + request.UserId;
    }
}
