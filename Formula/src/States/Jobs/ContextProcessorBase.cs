using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.States.Data;

namespace Formula.States.Jobs
{
    /// <summary>
    /// Processes one job over its context: it starts, can be cancelled, paused and resumed, reports
    /// <typeparamref name="TProgress"/> while it runs and ends with <typeparamref name="TResult"/>.
    /// </summary>
    public abstract class ContextProcessorBase<TContext, TProgress, TResult>
        where TProgress : StateProgress
        where TResult : StateResult, new()
    {
        private CancellationTokenSource _cts;

        public event EventHandler<TProgress> ProgressChanged;

        public TContext Context { get; private set; }

        public Task<TResult> StartAsync(TContext context, CancellationToken cancellationToken)
        {
            Context = context;
            _cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            return ProcessAsync(context, _cts.Token);
        }

        public virtual Task CancelAsync()
        {
            _cts?.Cancel();
            return Task.CompletedTask;
        }

        /// <summary>
        /// False when the job can't be paused.
        /// </summary>
        public virtual Task<bool> PauseAsync() => Task.FromResult(false);

        public virtual Task<bool> ResumeAsync() => Task.FromResult(false);

        protected abstract Task<TResult> ProcessAsync(TContext context, CancellationToken cancellationToken);

        protected void ReportProgress(TProgress progress)
        {
            ProgressChanged?.Invoke(this, progress);
        }
    }
}
