using Formula.Core.Extensions;
using Formula.Infrastructure.LogD;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Turns a job's progress, state changes, completion and errors into the async callbacks.
    /// </summary>
    public class GameJobHandler<TProgress, TResult>
        where TProgress : GameStateProgress, new()
        where TResult : GameStateResult
    {
        private readonly Func<GameJobState, Task> _changeAction;
        private readonly Func<GameJobResult, Task> _completedAction;
        private readonly Func<GameJobResult, Task> _errorAction;
        /// <summary>
        /// Guards _currentProgress, _isStarted and _lastGameServiceStatus against callbacks that
        /// arrive at the same time.
        /// </summary>
        private readonly object _lock;
        private readonly Func<GameJobProgress, Task> _progressAction;
        private readonly bool _useProgress;

        private TProgress _currentProgress;
        private bool _isStarted;
        /// <summary>
        /// Kept so that a status is reported only when it changes.
        /// </summary>
        private Formula.Data.GameServices.GameServiceStatus _lastGameServiceStatus;
        private readonly GameInfo _gameInfo;
        private readonly string _jobId;
        private readonly UpdateMode _updateMode;
        private readonly UpdateRequestType _updateRequestType;
        private readonly bool _ignoreWorkingStatus;
    }
}
