/*
 * Runs game requests in order within each game group: every request is chained after the previous
 * one of its group, while requests of different groups run side by side. Before Start, requests
 * wait in a queue and are chained in arrival order when Start runs. Stop raises a session number,
 * so requests already chained still load their data but skip applying. Applying means loading the
 * group's games when needed, then setting the selected game or group build on the game context, or
 * running an auto-update.
 */
using Formula.Services.Log.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    public sealed class GameRequestService : IGameRequestService
    {
        private readonly object _lock;
        private readonly Queue<IGameRequest> _requestQueue;
        /// <summary>
        /// The last task of each group's chain, keyed by group id; an entry stays for every group
        /// seen.
        /// </summary>
        private readonly Dictionary<string, Task> _groupChains;
        private readonly GameAutoService _gameAutoService;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IGameContext _gameContext;
        private readonly IIdentificationService _identificationService;
        private readonly ILogHandler _logHandler;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameDataService _gameDataService;
        private readonly ISubUserController _subUserController;
        private readonly IUserSettingContext _userSettingContext;
        /// <summary>
        /// Volatile because HandleAsync reads it outside the lock.
        /// </summary>
        private volatile int _session;
        private bool _isStarted;

        public GameRequestService(GameAutoService gameAutoService, IGamePlayManager gamePlayManager, IGameContext gameContext, IIdentificationService identificationService,
                                  ILogHandler logHandler, IGameInfoManager gameInfoManager, IGameDataService gameDataService, ISubUserController subUserController,
                                  IUserSettingContext userSettingContext)
        {
            _userSettingContext = userSettingContext;
            _lock = new object();
            _requestQueue = new Queue<IGameRequest>();
            _groupChains = new Dictionary<string, Task>();
            _gameAutoService = gameAutoService;
            _gamePlayManager = gamePlayManager;
            _gameContext = gameContext;
            _identificationService = identificationService;
            _logHandler = logHandler;
            _gameInfoManager = gameInfoManager;
            _gameDataService = gameDataService;
            _subUserController = subUserController;
        }

        /// <summary>
        /// Before Start, requests wait in the queue.
        /// </summary>
        public void Request(IGameRequest request)
        {
            lock (_lock)
            {
                if (_isStarted)
                {
                    Chain(request);
                }
                else
                {
                    _requestQueue.Enqueue(request);
                }
            }
        }

        public void Start()
        {
            lock (_lock)
            {
                // The flag is set and the queue drained under the same lock, so a Request made
                // meanwhile cannot run ahead of the queued ones.
                _isStarted = true;
                while (_requestQueue.Count > 0)
                {
                    Chain(_requestQueue.Dequeue());
                }
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                // Nothing is cancelled. Requests made after Stop wait in the queue, and requests
                // already chained see the new session and skip applying.
                _isStarted = false;
                _session++;
            }
        }

        /// <summary>
        /// Runs the request after the last one of its group. Called under _lock.
        /// </summary>
        private void Chain(IGameRequest request)
        {
            // Requests without a group share the "" chain.
            var key = request.GroupId?.Value ?? string.Empty;
            // The session is taken when the request is chained, not when it runs.
            var session = _session;
            var previous = _groupChains.TryGetValue(key, out var task) ? task : Task.CompletedTask;
            // The continuation runs after the previous task ends, however it ended, and Unwrap
            // makes the new tail the end of HandleAsync rather than its start. Example: given R1
            // and R2 of group A and R3 of group B, R2 starts after R1 has been applied, while R3
            // starts at once.
            _groupChains[key] = previous.ContinueWith(_ => HandleAsync(request, session), TaskScheduler.Default).Unwrap();
        }

        /// <summary>
        /// Loads the group's games when they are not yet, then applies the request to the game context, unless
        /// the service was stopped meanwhile.
        /// </summary>
        private async Task HandleAsync(IGameRequest request, int session)
        {
            try
            {
                if (request is GameGroupChangeRequest)
                {
                    // Marked before the possibly long data load: if a change to group B arrives
                    // while A's data loads, A's request later finds itself not the latest and does
                    // not navigate.
                    _gameContext.SetLatestGroupChange(request.GroupId);
                }

                if (request.GroupId != null)
                {
                    await _gameDataService.LoadGameInfoIfNotInitializedAsync(request.GroupId);
                }

                // A Stop that came after chaining skips the application; the data load has already
                // run.
                if (session != _session)
                {
                    return;
                }

                switch (request)
                {
                    case GameIdCheckRequest gameIdCheckRequest:
                        _gameContext.SetCurrentSelectedGameInfo(gameIdCheckRequest.GameInfo);
                        break;
                    case GameBuildChangeRequest gameBuildChangeRequest:
                        // The user's choice of a build, kept for the user's next sign-in.
                        _userSettingContext.SetSelectedGameBuild(gameBuildChangeRequest.GameInfo);
                        _gameContext.SetGameGroupSelectedGameInfo(gameBuildChangeRequest.GameInfo);
                        break;
                    case GroupIdCheckRequest _:
                        // Refreshes the group's selected build from the manager's current group
                        // info.
                        _gameContext.UpdateGameGroupSelectedGameInfo(_gameInfoManager.GetGameGroupInfo(request.GroupId));
                        break;
                    case GameGroupChangeRequest _:
                        if (_gameContext.IsLatestGroupChange(request.GroupId))
                        {
                            _gameContext.UpdateGameGroupSelectedGameInfo(_gameInfoManager.GetGameGroupInfo(request.GroupId));
                            _gameContext.CompleteGameGroupNavigation(request.GroupId);
                        }

                        break;
                    case GameAutoUpdateRequest gameAutoUpdateRequest:
                        // Awaited inside the chain, so later requests of the group wait for the
                        // update check and its start.
                        await _gameAutoService.AutoUpdateAsync(gameAutoUpdateRequest.GameInfo);
                        break;
                    default:
                        _logHandler.Debug($"[GameRequestService] {request.GetType().Name} has nothing to apply");
                        break;
                }
            }
            catch (Exception e)
            {
                // Every exception is logged and swallowed, so the group's chain goes on with its
                // next request.
                _logHandler.WriteError($"[GameRequestService] {request.GetType().Name} of {request.GroupId}: {e}");
            }
        }
    }
}
