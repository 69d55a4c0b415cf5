/*
 * Runs a game update through the shared updater machinery and writes log entries for its start,
 * its end, its errors and the moment a level-split download becomes playable. ProcessGameAsync
 * first fetches a fresh signed address and then hands over to the base, which calls StartUpdater.
 * StartUpdater registers the build with the update center, resets per-job state and logs the start
 * before StartJob starts the updater. OnUpdaterEvent then sees each updater event before the base
 * handles it. Subclasses can change the log keys and how the updater is started.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis;
using Formula.Updaters;
using Formula.Updaters.Events;
using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Helpers;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.UpdateCenter;
using ILogDHandler = ZalvoMex.Handlers.ILogDHandler;
using Formula.Infrastructure.LogD;

namespace ZalvoMex.Services.GameJobs
{
    public class GameUpdater : GameUpdaterBase
    {
        /// <summary>
        /// Turns updater error codes into the messages that the base puts in a failed result.
        /// </summary>
        private readonly ErrorMapperBase _errorMapper = new GameUpdateErrorMapper();
        private const int DefaultLevel = 0;
        /// <summary>
        /// Compared with the completed level to decide when the single playable log entry is
        /// written.
        /// </summary>
        private const int PlayableLevel = 1;

        private readonly ICorePropertyHandler _corePropertyHandler;
        private readonly Lazy<IGameChecker> _gameChecker;
        private readonly Lazy<ILogDHandler> _logDHandler;
        private readonly Lazy<IUpdateCenterContextSupplier> _updateCenterContextSupplier;

        private StringProps _commonProps;
        private int _completedLevel;
        /// <summary>
        /// Built once per job in StartUpdater and reused for every later payload, so all of a job's
        /// entries carry the same game, mode, request type and session id.
        /// </summary>
        private GameUpdateParams _gameUpdateParams;
        /// <summary>
        /// True when the LevelInfo event shows fewer level-1 files than total files, e.g. 40 of
        /// 300. With 300 of 300 there is no split and no playable entry is logged.
        /// </summary>
        private bool _isLevelUpdateMode;
        /// <summary>
        /// Keeps the playable log entry to one per job even when several later levels complete.
        /// </summary>
        private bool _raiseLevelUpdateEvent;

        public GameUpdater(IUpdaterManager updaterManager, ILogHandler logHandler, ICorePropertyHandler corePropertyHandler, Lazy<IGameChecker> gameChecker,
            Lazy<ILogDHandler> logDHandler, Lazy<IUpdateCenterContextSupplier> updateCenterContextSupplier)
            : base(updaterManager, logHandler)
        {
            _corePropertyHandler = corePropertyHandler;
            _gameChecker = gameChecker;
            _logDHandler = logDHandler;
            _updateCenterContextSupplier = updateCenterContextSupplier;
        }

        protected override ErrorMapperBase ErrorMapper => _errorMapper;

        protected override GameServiceStatus WorkingStatus => GameServiceStatus.Updating;

        /// <summary>
        /// The job runs on the update's signed address, which the user's platform session gives anew each
        /// time; a refusal ends the job with the platform's message.
        /// </summary>
        protected override async Task<GameStateResult> ProcessGameAsync(GameUpdateContext context, CancellationToken cancellationToken)
        {
            // Asked before the base starts anything, so a refused address returns without creating
            // an updater or reporting progress.
            var signedUrl = await _gameChecker.Value.GetUpdateSignedUrlAsync(context.GameInfo).ConfigureAwait(false);
            if (!signedUrl.IsSuccess)
                return new GameStateResult { IsSuccess = false, GameServiceError = signedUrl.ErrorMessage };
            // The base creates the updater from UpdateInfo, so the address must be stored there
            // before the call below.
            context.GameInfo.UpdateInfo.SignedUrl = signedUrl.SignedUrl;
            return await base.ProcessGameAsync(context, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The log key the job's start, end and error go under.
        /// </summary>
        protected virtual (LogisLogKeys Started, LogisLogKeys Completed, LogisLogKeys Error) LogKeys =>
            (LogisLogKeys.UpdateGameStarted, LogisLogKeys.UpdateGameCompleted, LogisLogKeys.UpdateGameErrorOccurred);

        /// <summary>
        /// The job's build joins the update center as the job starts, wherever it was started (a file check's too).
        /// </summary>
        protected override bool StartUpdater(IUpdater updater, GameUpdateContext context)
        {
            // The job state is built with a null first argument and this class's WorkingStatus,
            // Updating.
            _updateCenterContextSupplier.Value.AddUpdateContext(new GameJobState(null, context.GameInfo, context.UpdateMode, context.UpdateRequestType, WorkingStatus));
            // Per-job fields are reset here so values from an earlier job on this instance don't
            // carry over; the completed level starts from the context's value.
            _completedLevel = context.CompletedLevel;
            _isLevelUpdateMode = false;
            _raiseLevelUpdateEvent = false;
            // The update mode goes in as its integer value and the request type as its name.
            _gameUpdateParams = new GameUpdateParams(context.GameInfo, (int)context.UpdateMode, context.UpdateRequestType.ToString(), _corePropertyHandler.UserFlowSessionId);
            _logDHandler.Value.WriteLog(_gameUpdateParams.ToPayload(LogKeys.Started));
            // The base treats false as a failed start and returns without waiting for events.
            return StartJob(updater, context);
        }

        /// <summary>
        /// A repair of the executable files downloads every file again.
        /// </summary>
        protected virtual bool StartJob(IUpdater updater, GameUpdateContext context) => updater.Start(context.IsRepairExecutableFiles);

        /// <summary>
        /// With levels, the game can be played once level 1 is in, before the rest comes down.
        /// </summary>
        protected override void OnUpdaterEvent(UpdaterEventArgs e)
        {
            var info = e.ProgressInfo;
            switch (e.Type)
            {
                case UpdaterEventType.LevelInfo:
                    // Evaluated again on each LevelInfo event.
                    _isLevelUpdateMode = info.Level1FileCount < info.TotalFileCount;
                    break;
                case UpdaterEventType.CompletedLevel:
                    // Copied back into the context so the level outlives this job.
                    _completedLevel = (int)info.CompletedLevel;
                    Context.CompletedLevel = _completedLevel;
                    // With a split and level 1 just done (CompletedLevel 1), the entry is written.
                    // A later level 2 finds the flag set and writes nothing.
                    if (_isLevelUpdateMode && _completedLevel >= PlayableLevel && !_raiseLevelUpdateEvent)
                    {
                        _raiseLevelUpdateEvent = true;
                        _logDHandler.Value.WriteLog(_gameUpdateParams.ToPayload(LogisLogKeys.LevelUpdateGameCompleted, info));
                    }

                    break;
                case UpdaterEventType.Error:
                    // The numeric code goes in as text. The base ends the job with the mapped
                    // message after this method returns.
                    _logDHandler.Value.WriteLog(_gameUpdateParams.ToPayload(LogKeys.Error, info, e.Code.ToString()));
                    break;
                case UpdaterEventType.Finished:
                    // Written for every Finished event, whether the job completed, failed or was
                    // stopped.
                    _logDHandler.Value.WriteLog(_gameUpdateParams.ToPayload(LogKeys.Completed, info));
                    break;
            }
        }
    }
}
