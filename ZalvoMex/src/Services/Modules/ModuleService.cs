/*
 * Front for module work: running and exiting modules goes to the module controller. Updates are
 * started here, where the module's context decides whether an update may start and receives each
 * status change. StartUpdateAllAsync runs updates for a list of modules, in parallel or one after
 * another, each bounded by a wait timeout. CheckUpdateAndExecuteAsync updates one module and runs
 * it only after a successful update. Initialize ties the shared self-update status to every
 * module's disabled state, and Dispose releases that subscription.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Events;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using Formula.Updaters.Data;
using ReactiveUI;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Coordinates updating and running every module and follows the self-update status.
    /// </summary>
    public class ModuleService : IDisposable, IModuleService, IModuleUpdateHandler
    {
        /// <summary>
        /// Modules handled when no target list is given. This array is public and can be changed.
        /// </summary>
        public static ModulePods[] AllModulePods = new[]
        {
            ModulePods.PurpleZone,
            ModulePods.PurpleBox,
            ModulePods.PurpleOn,
            ModulePods.CALVENIX,
            ModulePods.PurpleMobile,
            ModulePods.PurpleAdb,
            ModulePods.PurpleNote
        };

        /// <summary>
        /// Longest wait for a module update to finish: 60 seconds.
        /// </summary>
        private static readonly TimeSpan ModuleUpdateWaitTimeout = TimeSpan.FromSeconds(60);

        private readonly ILogHandler _logHandler;
        private readonly IModuleChecker _moduleChecker;
        private readonly IModuleController _moduleController;
        private readonly IModuleServiceContextManager _moduleServiceContextManager;
        private readonly IModuleStateHandler _moduleStateHandler;
        private readonly SelfUpdateContext _selfUpdateContext;
        private readonly UpdateErrorHandlerFactory _updateErrorHandlerFactory;

        /// <summary>
        /// Set on the first Dispose so later calls do nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Subscription to self-update status, released in Dispose.
        /// </summary>
        private System.IDisposable _selfUpdateStatusDisposable;

        public ModuleService(ILogHandler logHandler, IModuleChecker moduleChecker, IModuleController moduleController, IModuleServiceContextManager moduleServiceContextManager,
                             IModuleStateHandler moduleStateHandler, SelfUpdateContext selfUpdateContext, UpdateErrorHandlerFactory updateErrorHandlerFactory)
        {
            _logHandler = logHandler;
            _moduleChecker = moduleChecker;
            _moduleController = moduleController;
            _moduleServiceContextManager = moduleServiceContextManager;
            _moduleStateHandler = moduleStateHandler;
            _selfUpdateContext = selfUpdateContext;
            _updateErrorHandlerFactory = updateErrorHandlerFactory;
        }

        public Task<bool> ExecuteAsync(ModulePods modulePod, ModuleExecuteContext moduleExecuteContext) => _moduleController.ExecuteAsync(modulePod, moduleExecuteContext);

        public Task ExitAsync(ModulePods modulePod) => _moduleController.ExitAsync(modulePod);

        public IModuleServiceContext GetModuleServiceContext(ModulePods modulePod) => _moduleServiceContextManager.Get(modulePod);

        /// <summary>
        /// Each module's update is waited for at most <see cref="ModuleUpdateWaitTimeout"/>.
        /// </summary>
        public async Task StartUpdateAllAsync(ModulePods[] targetModulePods = null, Action<ModuleUpdateResult> completeHandler = null, CancellationToken? cancellationToken = default, bool sequential = false)
        {
            // A role that turns module updates off ends the call before any module starts;
            // completeHandler is then never called.
            if (_moduleChecker.CheckSkipUpdate())
                return;

            // Modules without a context are left out. The query is lazy, so contexts are looked up
            // when the updates are started below.
            var updates = (targetModulePods ?? AllModulePods).Where(x => GetModuleServiceContext(x) != null).Select(modulePod => (Func<Task>)(async () =>
            {
                var completion = new TaskCompletionSource<bool>();
                // The handler passes the result to completeHandler, then ends this wait; a refused
                // start reports at once through ModuleUpdateCompletion with FailedUpdate.
                await StartUpdateAsync(modulePod, UpdateMode.Update, result => { completeHandler?.Invoke(result); completion.TrySetResult(result.IsSucceeded); }).ConfigureAwait(false);
                // The wait ends at the first of: the update finishing, 60 seconds passing or the
                // token being cancelled. WhenAny does not throw for the cancelled delay, and the
                // update is not stopped, so completeHandler can still be called later.
                await Task.WhenAny(completion.Task, Task.Delay(ModuleUpdateWaitTimeout, cancellationToken ?? CancellationToken.None)).ConfigureAwait(false);
            }));
            if (!sequential)
            {
                // All updates start together, and the call returns when every wait has ended.
                await Task.WhenAll(updates.Select(x => x())).ConfigureAwait(false);
                return;
            }
            foreach (var update in updates)
            {
                // Cancellation is checked only between modules; a module already started is waited
                // for only until the delay is cancelled.
                if (cancellationToken?.IsCancellationRequested == true)
                    return;
                await update().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// A module not configured, disabled or already updating is not updated unless forced; a
        /// failed update leaves its error handler in the module's context.
        /// </summary>
        public async Task<ModuleUpdateStartResult> StartUpdateAsync(ModulePods modulePod, UpdateMode updateMode, Action<ModuleUpdateResult> completeHandler = null, bool force = false)
        {
            var context = GetModuleServiceContext(modulePod);
            var completion = new ModuleUpdateCompletion(completeHandler);
            // Reads as context == null || (!force && (...)). With no context nothing starts, even
            // when forced. When not forced, a disabled context (as during the launcher's
            // self-update) or a module already updating also stops the start, and
            // CheckUpdatingAsync is skipped when IsEnabled is false.
            var startResult = context == null || !force && (!context.IsEnabled || await _moduleChecker.CheckUpdatingAsync(modulePod).ConfigureAwait(false))
                ? new ModuleUpdateStartResult(modulePod, false)
                : await _moduleController.StartUpdateAsync(modulePod, updateMode, e =>
                {
                    // Every status goes into the context, whose ServiceStatus drives the module's
                    // menu item.
                    _moduleStateHandler.ModuleServiceStatusChanged(modulePod, e.Status);
                    // A failed update leaves an error handler built with UpdateError.None in the
                    // context.
                    if (e.Status == ModuleServiceStatus.FailedUpdate)
                        context.LastErrorHandler = _updateErrorHandlerFactory.Create(modulePod, updateMode, UpdateError.None);
                    // The first non-Updating status ends the update; ModuleUpdateCompletion holds
                    // it if it arrives before Started is called below.
                    if (e.Status != ModuleServiceStatus.Updating)
                        completion.Finished(e.Status);
                }).ConfigureAwait(false);
            _logHandler.Debug($"[ModuleService] update {modulePod} ({updateMode}) started: {startResult.IsStart}");
            // Called once the start result is known, so the completion handler runs once, with
            // FailedUpdate when the start was refused.
            completion.Started(startResult);
            return startResult;
        }

        public Task StopUpdateAsync(ModulePods modulePod) => _moduleController.StopUpdateAsync(modulePod);

        public async Task<bool> CheckUpdateAndExecuteAsync(ModulePods modulePod, UpdateMode updateMode = UpdateMode.Update, ModuleExecuteContext moduleExecuteContext = null)
        {
            var updated = new TaskCompletionSource<bool>();
            await StartUpdateAsync(modulePod, updateMode, result => updated.TrySetResult(result.IsSucceeded)).ConfigureAwait(false);
            // False when 60 seconds pass first or the update did not succeed; Result does not
            // block, since the task has completed in this branch.
            if (await Task.WhenAny(updated.Task, Task.Delay(ModuleUpdateWaitTimeout)).ConfigureAwait(false) != updated.Task || !updated.Task.Result)
                return false;

            // With no context given, the module runs in the foreground and not as an automatic
            // run.
            return await ExecuteAsync(modulePod, moduleExecuteContext ?? new ModuleExecuteContext()).ConfigureAwait(false);
        }

        /// <summary>
        /// With the contexts gone, later updates find no context and start nothing.
        /// </summary>
        public void Clear() => _moduleServiceContextManager.RemoveAll();

        /// <summary>
        /// Makes each module's context and keeps the modules' update disabled while the launcher
        /// checks or updates itself.
        /// </summary>
        public void Initialize()
        {
            // A repeated call replaces the earlier subscription rather than adding a second one.
            _selfUpdateStatusDisposable?.Dispose();
            // WhenAnyValue also sends the current status at once, so every module's disabled state
            // is set on subscribing; each later status goes to all modules in AllModulePods.
            _selfUpdateStatusDisposable = _selfUpdateContext.WhenAnyValue(x => x.MinorSelfUpdateStatus).Subscribe(status =>
            {
                foreach (var modulePod in AllModulePods)
                    _moduleStateHandler.ModuleDisabledStatusChanged(modulePod, status);
            });
        }

        public void Dispose()
        {
            // A second Dispose does nothing.
            if (_disposed)
                return;
            _disposed = true;
            _selfUpdateStatusDisposable?.Dispose();
        }
    }
}
