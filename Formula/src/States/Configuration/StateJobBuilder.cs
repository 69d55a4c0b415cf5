using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.States.Channels;
using Formula.States.Data;
using Formula.States.Jobs;

namespace Formula.States.Configuration
{
    /// <summary>
    /// Binds a context, the processor that works on it and the handler's callbacks into a job on a
    /// channel. Each build makes a new processor.
    /// </summary>
    public class StateJobBuilder<TContext, TProgress, TResult> : IStateJobBuilder<TProgress, TResult>
        where TProgress : StateProgress
        where TResult : StateResult, new()
    {
        private readonly TContext _context;
        private readonly Func<ContextProcessorBase<TContext, TProgress, TResult>> _processorFactory;
        private readonly IStateJobHandler<TProgress, TResult> _handler;

        public StateJobBuilder(IStateJobChannel channel, TContext context, Func<ContextProcessorBase<TContext, TProgress, TResult>> processorFactory, IStateJobHandler<TProgress, TResult> handler)
        {
            Channel = channel;
            _context = context;
            _processorFactory = processorFactory;
            _handler = handler;
        }

        public IStateJobChannel Channel { get; }

        public IStateJob Build()
        {
            return new StateJob(this, _processorFactory());
        }

        private class StateJob : IStateJob
        {
            private readonly StateJobBuilder<TContext, TProgress, TResult> _builder;
            private readonly ContextProcessorBase<TContext, TProgress, TResult> _processor;

            public StateJob(StateJobBuilder<TContext, TProgress, TResult> builder, ContextProcessorBase<TContext, TProgress, TResult> processor)
            {
                _builder = builder;
                _processor = processor;
            }

            private IStateJobHandler<TProgress, TResult> Handler => _builder._handler;

            /// <summary>
            /// The handler hears of the job only while its channel passes job events on.
            /// </summary>
            private bool IsHandlerEnabled => _builder.Channel.IsJobEventHandlerEnabled;

            private TResult _result;

            public async Task RunAsync(CancellationToken cancellationToken)
            {
                TResult result;
                _processor.ProgressChanged += OnProgressChanged;
                try
                {
                    if (IsHandlerEnabled)
                    {
                        await Handler.OnStartedAsync().ConfigureAwait(false);
                    }

                    result = await _processor.StartAsync(_builder._context, cancellationToken).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    result = new TResult { IsCanceled = true };
                }
                catch (Exception e)
                {
                    result = new TResult { Exception = e };
                }
                finally
                {
                    _processor.ProgressChanged -= OnProgressChanged;
                }

                _result = result;
            }

            public async Task<IStateJobBuilder<StateProgress, StateResult>> EndAsync()
            {
                if (IsHandlerEnabled)
                {
                    await (_result.IsSuccess ? Handler.OnCompletedAsync(_result) : Handler.OnErrorAsync(_result)).ConfigureAwait(false);
                }

                return await Handler.GetNextJobAsync(_result).ConfigureAwait(false);
            }

            public Task CancelAsync() => _processor.CancelAsync();

            public Task<bool> PauseAsync() => _processor.PauseAsync();

            public Task<bool> ResumeAsync() => _processor.ResumeAsync();

            private void OnProgressChanged(object sender, TProgress progress)
            {
                if (IsHandlerEnabled)
                {
                    Handler.OnProgressAsync(progress).GetAwaiter().GetResult();
                }
            }
        }
    }
}
