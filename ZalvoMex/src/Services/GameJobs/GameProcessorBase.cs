/*
 * Template for game job processors. The sealed ProcessAsync records the context's game, logs the
 * start, delegates to the subclass's ProcessGameAsync, then logs the result's success and
 * cancellation flags and returns the result unchanged. Subclasses implement only ProcessGameAsync
 * and read the current game through GameInfo.
 */
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.States.Jobs;
using ZalvoMex.Models.Install;
using ZalvoMex.Services.UpdateSystem;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Base processor for game jobs; the context must derive from GameJobContext.
    /// </summary>
    public abstract class GameProcessorBase<TUserContext, TProgress, TResult> :
        ContextProcessorBase<TUserContext, TProgress, TResult>
        where TUserContext : GameJobContext
        where TProgress : GameStateProgress, new()
        where TResult : GameStateResult, new()
    {
        private readonly ILogHandler _logHandler;

        private GameInfo _gameInfo;

        protected GameProcessorBase(ILogHandler logHandler)
        {
            _logHandler = logHandler;
        }

        protected ILogHandler LogHandler => _logHandler;

        /// <summary>
        /// The game of the running job.
        /// </summary>
        protected GameInfo GameInfo => _gameInfo;

        /// <summary>
        /// Sealed, so every processor gets the same game assignment and logging, and no subclass
        /// can skip them.
        /// </summary>
        protected sealed override async Task<TResult> ProcessAsync(TUserContext context, CancellationToken cancellationToken)
        {
            // Set before ProcessGameAsync, so subclasses can read GameInfo during processing;
            // after the job ends, it keeps that job's game.
            _gameInfo = context.GameInfo;
            _logHandler.Debug($"{GetType().Name}: {context.UpdateMode} of {_gameInfo.GameId} starts.");
            // An exception from ProcessGameAsync passes straight through, without the end log
            // line.
            var result = await ProcessGameAsync(context, cancellationToken).ConfigureAwait(false);
            _logHandler.Debug($"{GetType().Name}: {context.UpdateMode} of {_gameInfo.GameId} ends, success {result.IsSuccess}, cancelled {result.IsCanceled}.");
            return result;
        }

        protected abstract Task<TResult> ProcessGameAsync(TUserContext context, CancellationToken cancellationToken);
    }
}
