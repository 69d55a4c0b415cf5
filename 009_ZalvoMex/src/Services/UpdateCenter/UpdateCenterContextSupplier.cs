#pragma warning disable CS0612

using System;
using System.Reactive.Threading.Tasks;
using System.Runtime.InteropServices.ComTypes;
using ReactiveUI;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Data.Game.Network;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// Thread-safe store of update contexts.
    /// </summary>
    public sealed class UpdateCenterContextSupplier : ReactiveObject, IUpdateCenterContextSupplier
    {
        /// <summary>
        /// Comparer used when matching game ids.
        /// </summary>
        private static readonly StringComparer GameIdComparer;
        private readonly UpdateCenterContextFactory _updateCenterContextFactory;
        private readonly Lazy<IGameUpdatableService> _lazyGameUpdatableService;
        private readonly Lazy<IGameJobPipeline> _lazyGameJobPipeline;
        private readonly object _lock;
        /// <summary>
        /// Replaced as a whole array under the lock, so readers can use a snapshot without locking.
        /// </summary>
        private volatile IUpdateCenterContext[] _contexts;
        /// <summary>
        /// Count of open suspensions; notifications resume at zero.
        /// </summary>
        private int _suspendCount;
        /// <summary>
        /// Set when a change happens during suspension, so one event is raised on resume.
        /// </summary>
        private bool _pendingNotification;
        private EventHandler<EventArgs> _updateContextCollectionChanged;
    }
}
