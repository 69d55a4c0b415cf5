/*
 * Runs a minor self-update as a check-files job on the game job pipeline and reports progress,
 * state and completion to the presenter of type PurpleMinor. It also serves the
 * IPurpleUpdateCenterManager interface by mapping StartUpdateAsync and CancelUpdateAsync onto the
 * same job start and cancel.
 */
using System.Threading.Tasks;
using Formula.Core;
using Formula.Data;
using Formula.Data.GameServices;
using ZalvoMex.Properties;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.SignIn;
using ZalvoMex.PolicyValidator;
using Formula.Data.Game;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using Formula.Core.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Minor update path run through the game job pipeline; it also serves the update center.
    /// </summary>
    public class PurpleMinorUpdateService : PurpleUpdateServiceBase, IPurpleUpdateCenterManager
    {
        #region Private Fields
        private readonly IGameJobBuilderFactory _gameJobBuilderFactory;
        private readonly IGameJobPipeline _gameJobPipeline;
        /// <summary>
        /// Service status of the launcher.
        /// </summary>
        private GameServiceStatus _purpleServiceStatus;
        #endregion

        public PurpleMinorUpdateService(IPresenterServiceProvider presenterServiceProvider, IPurpleLauncherManager purpleLauncherManager, ISelfUpdateLogger selfUpdateLogger,
            ISystemPushMessageService systemPushMessageService, ISelfUpdateTaskHandler selfUpdateTaskHandler, SelfUpdateContext selfUpdateContext,
            IGameJobBuilderFactory gameJobBuilderFactory, IGameJobPipeline gameJobPipeline)
            : base(presenterServiceProvider, purpleLauncherManager, selfUpdateLogger, systemPushMessageService, selfUpdateTaskHandler, selfUpdateContext,
                   PresenterType.PurpleMinor, SelfUpdateType.Minor)
        {
            _gameJobBuilderFactory = gameJobBuilderFactory;
            _gameJobPipeline = gameJobPipeline;
        }

        /// <summary>
        /// Queues the launcher's update on the update channel; its progress goes to the launcher's
        /// presenter.
        /// </summary>
        public override Task StartAsync()
        {
            // The handler's callbacks forward to the presenter provider. The same OnCompletedAsync
            // is given for both completion callbacks, so either outcome ends in a single
            // OnProgressCompleted.
            var handler = new GameCheckFilesJobHandler(GameInfo,
                progress =>
                {
                    PresenterServiceProvider.OnProgressChanged(progress, PresenterType);
                    return Task.CompletedTask;
                },
                state =>
                {
                    // The last reported service status is kept before the state is forwarded.
                    _purpleServiceStatus = state.GameServiceStatus;
                    PresenterServiceProvider.OnProgressStateChanged(state, PresenterType);
                    return Task.CompletedTask;
                },
                OnCompletedAsync,
                OnCompletedAsync);
            // The job is keyed by the launcher's BuildId, and the builder wraps GameInfo and the
            // task handler in a PurpleUpdateContext. Init must have set GameInfo first.
            return _gameJobPipeline.StartAsync(GameInfo.BuildId, _gameJobBuilderFactory.GetPurpleBuilder(new PurpleUpdateContext(GameInfo, SelfUpdateTaskHandler), handler));
        }

        public override Task StopAsync()
        {
            // Before Init there is nothing to cancel, so a completed task is returned.
            return GameInfo == null ? Task.CompletedTask : _gameJobPipeline.GetUpdateChannel().CancelAsync(GameInfo.BuildId);
        }

        public Task StartUpdateAsync(UpdateRequestType updateRequestType)
        {
            SelfUpdateLogger.WriteLog($"the update center starts the launcher's update ({updateRequestType})");
            // The request type is only written to the log; the start itself is the same as
            // StartAsync.
            return StartAsync();
        }

        public Task CancelUpdateAsync() => StopAsync();

        private Task OnCompletedAsync(GameJobResult result)
        {
            PresenterServiceProvider.OnProgressCompleted(result, PresenterType);
            return Task.CompletedTask;
        }
    }
}
