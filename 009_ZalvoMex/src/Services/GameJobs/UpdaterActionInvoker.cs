using System;
using System.Threading.Tasks;
using Formula.Updaters;
using Formula.Updaters.Events;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Runs one updater action and waits for one of the listed completion events, with a 3-second
    /// limit.
    /// </summary>
    public sealed class UpdaterActionInvoker : IDisposable
    {
        private static readonly TimeSpan _invokeTimeout = TimeSpan.FromSeconds(3);
        
        private readonly Func<IUpdater, Task<bool>> _action;
        /// <summary>
        /// Completed by the first matching event or by the timeout, whichever comes first.
        /// </summary>
        private readonly TaskCompletionSource<bool> _tcs;
        private readonly IUpdater _updater;
        private readonly UpdaterEventType[] _completedTypes;
    }
}
