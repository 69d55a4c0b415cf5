/*
 * Turns game actions into jobs on the job pipeline. Each action builds a job through the builder
 * factory from a context (install, uninstall, update, file check or execute) plus the caller's
 * handler, and StartJobAsync queues that job under the build id. Cancel, pause and resume go by
 * build id to the pipeline's install or update channel. StartAsync must run before any job can be
 * queued. StopAsync refuses new jobs, turns off job event delivery and then cancels every job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Platform.Data;
using Formula.States.Configuration;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Logging;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Sends install, update, check, run and uninstall jobs to the job pipeline.
    /// </summary>
    public class GamePlayController : IGamePlayController
    {
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IGameArgumentsFactory _gameArgumentsFactory;
        private readonly IGameJobBuilderFactory _gameJobBuilderFactory;
        private readonly IGameJobPipeline _gameJobPipeline;
        private readonly IGameLogger _gameLogger;
        private readonly IGameServiceStatusProvider _gameServiceStatusProvider;
        /// <summary>
        /// _isStarted is read and written under _lock so Start and Stop do not race.
        /// </summary>
        private readonly object _lock;
        /// <summary>
        /// False from construction, so a job asked for before StartAsync is logged and dropped
        /// rather than queued.
        /// </summary>
        private bool _isStarted;

        public GamePlayController(IDialogMessageService dialogMessageService, IGameArgumentsFactory gameArgumentsFactory, IGameJobBuilderFactory gameJobBuilderFactory,
            IGameJobPipeline gameJobPipeline, IGameLogger gameLogger, IGameServiceStatusProvider gameServiceStatusProvider)
        {
            _dialogMessageService = dialogMessageService;
            _gameArgumentsFactory = gameArgumentsFactory;
            _gameJobBuilderFactory = gameJobBuilderFactory;
            _gameJobPipeline = gameJobPipeline;
            _gameLogger = gameLogger;
            _gameServiceStatusProvider = gameServiceStatusProvider;
            _lock = new object();
        }

        public Task InstallAsync(GameInfo gameInfo, GameInstallJobHandler handler)
        {
            return StartJobAsync(gameInfo, _gameJobBuilderFactory.Get(new GameInstallContext(gameInfo, handler.GameInstallationOptions), handler));
        }

        public Task UninstallAsync(GameInfo gameInfo, GameUninstallJobHandler handler)
        {
            return StartJobAsync(gameInfo, _gameJobBuilderFactory.Get(new GameUninstallContext(gameInfo, handler.IsForceUninstall, handler.KeepFilePattern), handler));
        }

        public Task UpdateAsync(GameInfo gameInfo, GameUpdateJobHandler handler)
        {
            return StartJobAsync(gameInfo, CreateUpdateJobBuilder(gameInfo, handler));
        }

        /// <summary>
        /// Builds an update job without queueing it; GamePlayManager's install handler returns it
        /// as the install's next job.
        /// </summary>
        public IStateJobBuilder<GameStateProgress, GameStateResult> CreateUpdateJobBuilder(GameInfo gameInfo, GameUpdateJobHandler handler)
        {
            return _gameJobBuilderFactory.Get(new GameUpdateContext(gameInfo, UpdateMode.Update, handler.UpdateRequestType), handler);
        }

        public Task CheckFilesAsync(GameInfo gameInfo, GameCheckFilesJobHandler handler)
        {
            // A file check is an update context in CheckFiles mode, and its cancel goes through
            // the same update channel as an update's.
            return StartJobAsync(gameInfo, _gameJobBuilderFactory.Get(new GameUpdateContext(gameInfo, UpdateMode.CheckFiles, handler.UpdateRequestType), handler));
        }

        public Task CancelUpdateAsync(GameInfo gameInfo) => _gameJobPipeline.GetUpdateChannel().CancelAsync(gameInfo.BuildId);

        public Task CancelCheckFilesAsync(GameInfo gameInfo) => _gameJobPipeline.GetUpdateChannel().CancelAsync(gameInfo.BuildId);

        public Task PauseUpdateAsync(GameInfo gameInfo) => _gameJobPipeline.GetUpdateChannel().PauseAsync(gameInfo.BuildId);

        public Task ResumeUpdateAsync(GameInfo gameInfo) => _gameJobPipeline.GetUpdateChannel().ResumeAsync(gameInfo.BuildId);

        public Task CancelInstallAsync(GameInfo gameInfo) => _gameJobPipeline.GetInstallChannel().CancelAsync(gameInfo.BuildId);

        /// <summary>
        /// The module update runs first; then the game starts with the arguments made for its
        /// user, on the token the user's platform session gives for the game.
        /// </summary>
        public async Task RunAsync(GameInfo gameInfo, GameUser gameUser, GameExeFileInfo gameExeFileInfo, GameExecuteJobHandler handler, AppConfigPurpleDataResult purpleResult, Func<Task> processModuleUpdateTask)
        {
            // A null delegate skips the module update step entirely.
            if (processModuleUpdateTask != null)
            {
                await processModuleUpdateTask().ConfigureAwait(false);
            }

            // The token is fetched for the game's app id on every run; if fetching it throws, no
            // job is queued.
            var authToken = await gameUser.PurpleUser.GetTokenAsync(gameInfo.AppId).ConfigureAwait(false);
            var arguments = await _gameArgumentsFactory.CreateAsync(gameInfo, gameUser, authToken, null, 0).ConfigureAwait(false);
            // StartJobAsync can still drop the job if the controller was stopped meanwhile, after
            // the module update has already run.
            await StartJobAsync(gameInfo, _gameJobBuilderFactory.Get(new GameExecuteContext(gameInfo, arguments, gameExeFileInfo, purpleResult), handler)).ConfigureAwait(false);
        }

        public async Task<BuildId[]> CancelAllAsync()
        {
            var keys = new List<object>();
            // The three channels are cancelled one after another, each awaited before the next is
            // asked.
            foreach (var channel in new[] { _gameJobPipeline.GetInstallChannel(), _gameJobPipeline.GetUpdateChannel(), _gameJobPipeline.GetExecuteChannel() })
            {
                keys.AddRange(await channel.CancelAllAsync().ConfigureAwait(false));
            }

            // Distinct, because a build can have jobs in more than one channel: an install and its
            // follow-up update for build B yield B once.
            return keys.Cast<BuildId>().Distinct().ToArray();
        }

        public Task<BuildId[]> CancelAllPendingAsync()
        {
            // Only the install and update channels are asked here; the execute channel's pending
            // jobs are not cancelled.
            return Task.FromResult(_gameJobPipeline.GetInstallChannel().CancelAllPending().Concat(_gameJobPipeline.GetUpdateChannel().CancelAllPending())
                                                   .Cast<BuildId>().Distinct().ToArray());
        }

        /// <summary>
        /// From now on jobs are queued and their events reach their handlers.
        /// </summary>
        public Task StartAsync()
        {
            lock (_lock)
            {
                _isStarted = true;
            }

            // Set after the flag, so from now on job events reach their handlers.
            _gameJobPipeline.IsJobEventHandlerEnabled = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Stops every job; their events no longer reach their handlers.
        /// </summary>
        public async Task StopAsync()
        {
            lock (_lock)
            {
                _isStarted = false;
            }

            // Turned off before the cancel, so the events of the jobs being cancelled are not
            // delivered to their handlers either.
            _gameJobPipeline.IsJobEventHandlerEnabled = false;
            await CancelAllAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// A job asked for before the start or after the stop is not queued.
        /// </summary>
        private Task StartJobAsync(GameInfo gameInfo, IStateJobBuilder<GameStateProgress, GameStateResult> builder)
        {
            // The lock orders this read against StartAsync and StopAsync changing the flag.
            lock (_lock)
            {
                if (!_isStarted)
                {
                    _gameLogger.WriteLog($"[GamePlayController] {gameInfo.GameId}: not started, the job is not queued.");
                    return Task.CompletedTask;
                }
            }

            // Jobs in the pipeline are keyed by build id, which is the same key the cancel, pause
            // and resume calls use.
            return _gameJobPipeline.StartAsync(gameInfo.BuildId, builder);
        }
    }
}
