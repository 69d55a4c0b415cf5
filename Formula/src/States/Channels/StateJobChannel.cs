using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.States.Configuration;
using Formula.States.Data;
using Formula.States.Jobs;

namespace Formula.States.Channels
{
    /// <summary>
    /// Runs its queued jobs one at a time; the handler, when there is one, chooses the next. A job
    /// that a finished one adds is queued under the same key, on its own channel.
    /// </summary>
    public class StateJobChannel : IStateJobChannel
    {
        private readonly object _lock = new object();
        private readonly List<KeyValuePair<object, IStateJobBuilder<StateProgress, StateResult>>> _queue = new List<KeyValuePair<object, IStateJobBuilder<StateProgress, StateResult>>>();
        private readonly StateJobChannelHandlerBase _handler;

        private object _runningKey;
        private IStateJob _runningJob;
        private CancellationTokenSource _runningCts;

        public StateJobChannel(StateJobChannelHandlerBase handler = null)
        {
            _handler = handler;
        }

        public bool IsJobEventHandlerEnabled { get; set; } = true;

        public Task EnqueueAsync(object key, IStateJobBuilder<StateProgress, StateResult> builder, bool isForce = false)
        {
            lock (_lock)
            {
                if (!isForce && ContainsLocked(key))
                {
                    return Task.CompletedTask;
                }

                _queue.Add(new KeyValuePair<object, IStateJobBuilder<StateProgress, StateResult>>(key, builder));
            }

            _handler?.OnEnqueued(key);
            RunNext();
            return Task.CompletedTask;
        }

        public bool Contains(object key)
        {
            lock (_lock)
            {
                return ContainsLocked(key);
            }
        }

        public Task CancelAsync(object key)
        {
            IStateJob job;
            lock (_lock)
            {
                _queue.RemoveAll(entry => Equals(entry.Key, key));
                job = Equals(_runningKey, key) ? _runningJob : null;
                if (job != null)
                {
                    _runningCts.Cancel();
                }
            }

            return job == null ? Task.CompletedTask : job.CancelAsync();
        }

        public async Task<object[]> CancelAllAsync()
        {
            object[] keys;
            lock (_lock)
            {
                keys = _queue.Select(entry => entry.Key).Concat(_runningKey == null ? new object[0] : new[] { _runningKey }).Distinct().ToArray();
            }

            foreach (var key in keys)
            {
                await CancelAsync(key).ConfigureAwait(false);
            }

            return keys;
        }

        public object[] CancelAllPending()
        {
            lock (_lock)
            {
                var keys = _queue.Select(entry => entry.Key).Distinct().ToArray();
                _queue.Clear();
                return keys;
            }
        }

        public Task<bool> PauseAsync(object key) => RunningJob(key)?.PauseAsync() ?? Task.FromResult(false);

        public Task<bool> ResumeAsync(object key) => RunningJob(key)?.ResumeAsync() ?? Task.FromResult(false);

        private IStateJob RunningJob(object key)
        {
            lock (_lock)
            {
                return Equals(_runningKey, key) ? _runningJob : null;
            }
        }

        private bool ContainsLocked(object key) => Equals(_runningKey, key) || _queue.Any(entry => Equals(entry.Key, key));

        /// <summary>
        /// Starts the next queued job unless one is running.
        /// </summary>
        private void RunNext()
        {
            object key;
            IStateJob job;
            CancellationTokenSource cts;
            lock (_lock)
            {
                if (_runningJob != null || _queue.Count == 0)
                {
                    return;
                }

                var nextKey = _handler?.SelectNext(_queue.Select(entry => entry.Key).ToList()) ?? _queue[0].Key;
                var index = _queue.FindIndex(entry => Equals(entry.Key, nextKey));
                key = _queue[index].Key;
                job = _queue[index].Value.Build();
                cts = new CancellationTokenSource();
                _queue.RemoveAt(index);
                _runningKey = key;
                _runningJob = job;
                _runningCts = cts;
            }

            Task.Run(() => RunAsync(key, job, cts.Token));
        }

        private async Task RunAsync(object key, IStateJob job, CancellationToken cancellationToken)
        {
            try
            {
                await job.RunAsync(cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                lock (_lock)
                {
                    _runningKey = null;
                    _runningJob = null;
                }

                _handler?.OnFinished(key);
            }

            try
            {
                var next = await job.EndAsync().ConfigureAwait(false);
                if (next != null)
                {
                    await next.Channel.EnqueueAsync(key, next).ConfigureAwait(false);
                }
            }
            finally
            {
                RunNext();
            }
        }
    }
}
