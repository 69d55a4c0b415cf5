/*
 * Keeps the update center's entries in an array. Each change replaces the array instead of
 * changing it, so readers of UpdateContextList get a stable snapshot without taking the lock.
 * Every change runs through Change under one lock and reports whether the list differs. The event
 * is raised outside the lock: at once, or, while notifications are suspended, once when the last
 * suspension ends. Entries come from the factory and are found by build id; the update-required
 * reset matches them by game id, ignoring case.
 */
#pragma warning disable CS0612

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using Formula.Data.GameServices;
using ZalvoMex.Models;
using System.Reactive.Threading.Tasks;
using System.Runtime.InteropServices.ComTypes;
using ReactiveUI;
using Formula.Core.Extensions;
using Formula.Data.Game;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.UpdateCenter
{
    public sealed class UpdateCenterContextSupplier : ReactiveObject, IUpdateCenterContextSupplier
    {
        /// <summary>
        /// Ordinal and case-insensitive, so "ABC" and "abc" count as one game.
        /// </summary>
        private static readonly StringComparer GameIdComparer;
        private readonly UpdateCenterContextFactory _updateCenterContextFactory;
        /// <summary>
        /// Lazy, so these services are only resolved when the list is first reset.
        /// </summary>
        private readonly Lazy<IGameUpdatableService> _lazyGameUpdatableService;
        private readonly Lazy<IGameJobPipeline> _lazyGameJobPipeline;
        private readonly object _lock;
        /// <summary>
        /// Volatile so that readers outside the lock see the latest array; writes happen only under
        /// _lock.
        /// </summary>
        private volatile IUpdateCenterContext[] _contexts;
        /// <summary>
        /// Depth of open suspensions; the event waits while it is above zero.
        /// </summary>
        private int _suspendCount;
        /// <summary>
        /// Set when a change happened during a suspension.
        /// </summary>
        private bool _pendingNotification;
        private EventHandler<EventArgs> _updateContextCollectionChanged;

        static UpdateCenterContextSupplier()
        {
            GameIdComparer = StringComparer.OrdinalIgnoreCase;
        }

        public UpdateCenterContextSupplier(UpdateCenterContextFactory updateCenterContextFactory, Lazy<IGameUpdatableService> lazyGameUpdatableService,
            Lazy<IGameJobPipeline> lazyGameJobPipeline)
        {
            _updateCenterContextFactory = updateCenterContextFactory;
            _lazyGameUpdatableService = lazyGameUpdatableService;
            _lazyGameJobPipeline = lazyGameJobPipeline;
            _lock = new object();
            _contexts = new IUpdateCenterContext[0];
        }

        public IReadOnlyList<IUpdateCenterContext> UpdateContextList => _contexts;

        public event EventHandler<EventArgs> UpdateContextCollectionChanged
        {
            add => _updateContextCollectionChanged += value;
            remove => _updateContextCollectionChanged -= value;
        }

        public IDisposable SuspendNotifications()
        {
            lock (_lock)
            {
                // Suspensions nest, so two open ones need two disposals before anything is raised.
                _suspendCount++;
            }

            return Disposable.Create(() =>
            {
                bool raise;
                lock (_lock)
                {
                    // Example: suspend twice, then change once. The first disposal leaves the
                    // count at 1 and raises nothing. The second brings the count to 0 and, with
                    // the change pending, raises once.
                    raise = --_suspendCount == 0 && _pendingNotification;
                    // The pending flag is cleared only by the disposal that raises.
                    _pendingNotification &= !raise;
                }

                if (raise)
                {
                    // Raised after the lock is released, so handlers do not run while the lock is
                    // held.
                    _updateContextCollectionChanged?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// A job's build joins the update center at the end; one already in takes the job's mode,
        /// request and status.
        /// </summary>
        public void AddUpdateContext(GameJobState gameJobState)
        {
            Change(() =>
            {
                // Looked up under the lock, so two calls for one build cannot both add it.
                var context = Find(gameJobState.GameInfo.BuildId);
                if (context == null)
                {
                    _contexts = _contexts.Append(_updateCenterContextFactory.Create(gameJobState.GameInfo, gameJobState.UpdateMode, gameJobState.UpdateRequestType,
                                                                                   gameJobState.GameServiceStatus)).ToArray();
                    return true;
                }

                context.UpdateMode = gameJobState.UpdateMode;
                context.UpdateRequestType = gameJobState.UpdateRequestType;
                context.ServiceStatus = gameJobState.GameServiceStatus;
                // Updating an existing entry leaves the list's members as they were, so no
                // collection event is raised.
                return false;
            });
        }

        /// <summary>
        /// The installed games that need an update and are not in yet join, by game id; entries
        /// without a job in the pipeline whose game no longer needs one leave.
        /// </summary>
        public void ResetUpdateRequiredContextList()
        {
            // Both lookups run before the lock is taken; the change then works on these values.
            var gameInfos = _lazyGameUpdatableService.Value.GetUpdateRequiredGameInfos();
            var updateChannel = _lazyGameJobPipeline.Value.GetUpdateChannel();
            Change(() =>
            {
                // An entry stays if its build has a job in the update channel or its game id still
                // needs an update.
                var kept = _contexts.Where(x => updateChannel.Contains(x.GameInfo.BuildId) || gameInfos.Any(g => GameIdComparer.Equals(g.GameId, x.GameId))).ToList();
                // Games still needing an update that have no entry with the same game id get a new
                // Update, Normal, Installed entry at the end.
                kept.AddRange(gameInfos.Where(g => !kept.Any(x => GameIdComparer.Equals(g.GameId, x.GameId)))
                                       .Select(g => _updateCenterContextFactory.Create(g, UpdateMode.Update, UpdateRequestType.Normal, GameServiceStatus.Installed)));
                // Lengths are compared first, so the position check by reference runs only when
                // both lists have the same count. The same entries in the same order mean no
                // event.
                var isChanged = kept.Count != _contexts.Length || kept.Where((x, i) => x != _contexts[i]).Any();
                _contexts = kept.ToArray();
                return isChanged;
            });
        }

        public void DeleteUpdateContext(params BuildId[] buildIds)
        {
            Change(() =>
            {
                var count = _contexts.Length;
                // Removes every entry whose build is among the ids; ids without an entry are
                // ignored.
                _contexts = _contexts.Where(x => !buildIds.Contains(x.GameInfo.BuildId)).ToArray();
                // An unchanged count means nothing matched, so no event is raised.
                return _contexts.Length != count;
            });
        }

        public IUpdateCenterContext GetUpdateContext(BuildId buildId) => Find(buildId);

        public void Clear()
        {
            Change(() =>
            {
                // Clearing an empty list raises nothing.
                var isChanged = _contexts.Length > 0;
                _contexts = new IUpdateCenterContext[0];
                return isChanged;
            });
        }

        /// <summary>
        /// The given builds come first, in the given order; the rest keep theirs.
        /// </summary>
        public void Sort(IList<BuildId> buildIds)
        {
            Change(() =>
            {
                // Example: ids [B, A] over entries A, C, B give B, A, C. Listed builds get their
                // index as the key, the others get the count, and OrderBy keeps the others in
                // their old order.
                var sorted = _contexts.OrderBy(x => buildIds.Contains(x.GameInfo.BuildId) ? buildIds.IndexOf(x.GameInfo.BuildId) : buildIds.Count).ToArray();
                // The sorted array has the old length, so comparing position by position finds any
                // reordering.
                var isChanged = sorted.Where((x, i) => x != _contexts[i]).Any();
                _contexts = sorted;
                return isChanged;
            });
        }

        /// <summary>
        /// Compares build ids with Equals; null when no entry has the build.
        /// </summary>
        private IUpdateCenterContext Find(BuildId buildId) => _contexts.FirstOrDefault(x => Equals(x.GameInfo.BuildId, buildId));

        /// <summary>
        /// Runs a change under the lock; a change is announced at once, or once the last suspension
        /// ends.
        /// </summary>
        private void Change(Func<bool> change)
        {
            lock (_lock)
            {
                // A change that reports no difference raises nothing and leaves the pending flag
                // as it was.
                if (!change())
                {
                    return;
                }

                if (_suspendCount > 0)
                {
                    _pendingNotification = true;
                    return;
                }
            }

            // Raised after the lock is released.
            _updateContextCollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
