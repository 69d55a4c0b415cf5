using System;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Updaters;
using Formula.Updaters.Data;
using Formula.Updaters.Events;
using ZalvoMex.Events;
using ZalvoMex.Exceptions;
using ZalvoMex.Helpers;
using ZalvoMex.Managers;
using System.Collections.Concurrent;
using System.Diagnostics;
using Formula.Data.GameServices.Constants;
using Formula.Data.UpdateSystem.Constants;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Base for game updaters: it queues updater events and throttles progress reports.
    /// </summary>
    public abstract class GameUpdaterBase : GameProcessorBase<GameUpdateContext, GameStateProgress, GameStateResult>
    {
        /// <summary>
        /// Progress events are sent at most once every 200 ms, or about 5 per second.
        /// </summary>
        private const int ProgressEventIntervalMilliseconds = 200;
        
        private readonly IUpdaterManager _updaterManager;
        
        /// <summary>
        /// Updater events can arrive on any thread; they are queued here and drained in order.
        /// </summary>
        private readonly ConcurrentQueue<UpdaterEventArgs> _eventQueue = new ConcurrentQueue<UpdaterEventArgs>();
        /// <summary>
        /// Makes sure only one error completion is raised even when errors race.
        /// </summary>
        private readonly object _errorCompletionLock = new object();
        
        private IUpdater _updater;
        private bool _isGamGuardSupported;
        private bool _isStarted;
        
        private Stopwatch _stopwatch;
        
        private TinyUpdateMode _tinyUpdateMode;
        private ulong _totalUploadSize;
        private ulong _currentDownloadSize;
        private ulong _totalDownloadSize;

        /// <summary>
        /// Kept so a restarted update can reuse the last context.
        /// </summary>
        private GameUpdateContext _lastGameUpdateContext;

        /// <summary>
        /// Last progress step sent; reports are skipped until the step changes.
        /// </summary>
        private int _lastProgressDegree;
        private int _lastProcessDegree;
        private GameStateProgress _lastProgress;
        /// <summary>
        /// MinValue makes sure the first progress event is never held back by the throttle.
        /// </summary>
        private DateTime _lastEventTime = DateTime.MinValue;
        
        /// <summary>
        /// Used as an int so it can be set atomically; when it is nonzero, a drain of the queue is
        /// already scheduled.
        /// </summary>
        private int _eventDrainScheduled;
        /// <summary>
        /// Read and written under _errorCompletionLock.
        /// </summary>
        private bool _errorCompletionRaised;
        
        protected abstract ErrorMapperBase ErrorMapper { get; }
    }
}
