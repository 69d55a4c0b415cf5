using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Services.GameJobs.GameExecutor
{
    /// <summary>
    /// Base of the jobs that start a game: the job ends once the game's process runs; the process's
    /// end comes later, to <see cref="OnProcessExited"/>.
    /// </summary>
    public abstract class GameExecutorBase<TContext> : GameProcessorBase<TContext, GameStateProgress, GameStateResult>
        where TContext : GameJobContext
    {
        protected GameExecutorBase(ILogHandler logHandler)
            : base(logHandler)
        {
        }

        /// <summary>
        /// Starts the game's process; null, with the reason in error, when it may not or did not start.
        /// </summary>
        protected abstract Task<(Process Process, string Error)> StartProcessAsync(TContext context, CancellationToken cancellationToken);

        protected abstract void OnProcessExited(TContext context, Process process);

        protected override async Task<GameStateResult> ProcessGameAsync(TContext context, CancellationToken cancellationToken)
        {
            ReportProgress(new GameStateProgress(GameProgressStatus.Preparing, GameServiceStatus.Installed, UpdateProgressType.None));
            var (process, error) = await StartProcessAsync(context, cancellationToken).ConfigureAwait(false);
            if (process == null)
            {
                return new GameStateResult { GameServiceError = error };
            }

            process.EnableRaisingEvents = true;
            process.Exited += (sender, e) => OnProcessExited(context, process);
            if (process.HasExited)
            {
                OnProcessExited(context, process);
            }

            ReportProgress(new GameStateProgress(GameProgressStatus.Success, GameServiceStatus.Installed, UpdateProgressType.None) { SetIsRunningProcess = true });
            return new GameStateResult { IsSuccess = true };
        }
    }
}
