/*
 * Common base of the major and minor self-update services. The constructor tells the task handler
 * which update type it serves and subscribes to its status events. Every status, whether from the
 * handler or from a subclass through OnCurrentStatusChanged, updates IsUpdating, is logged and is
 * raised as CurrentStatusChanged. Subclasses supply StartAsync and StopAsync and read their
 * dependencies through the protected properties. Init must supply the launcher's GameInfo before a
 * start.
 */
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Core.Types;
using Formula.Data.GameServices;
using Formula.Domain;
using ZalvoMex.Properties;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Presenters;
using ZalvoMex.ViewModels;
using System;
using ZalvoMex.Events;
using System.Threading.Tasks;

namespace ZalvoMex.Services.SelfUpdate
{
    /// <summary>
    /// Shared base of the major and minor update services; it owns the task handler and passes its
    /// status on.
    /// </summary>
    public abstract class PurpleUpdateServiceBase : IDisposable, IPurpleUpdateService
    {
        #region Private Fields
        private readonly IPresenterServiceProvider _presenterServiceProvider;
        private readonly IPurpleLauncherManager _purpleLauncherManager;
        private readonly ISelfUpdateLogger _selfUpdateLogger;
        private readonly ISystemPushMessageService _systemPushMessageService;
        /// <summary>
        /// Guards Dispose so the handler is unsubscribed once.
        /// </summary>
        private bool _disposed;
        private Formula.Data.Game.GameInfo _gameInfo;
        private readonly ISelfUpdateTaskHandler _selfUpdateTaskHandler;
        private readonly SelfUpdateContext _selfUpdateContext;
        /// <summary>
        /// Selects the presenter that shows this service's progress.
        /// </summary>
        private readonly PresenterType _presenterType;
        /// <summary>
        /// Explicit event backing field.
        /// </summary>
        private EventHandler<SelfUpdateEventArgs> _currentStatusChanged;
        private bool _isUpdating;
        private SelfUpdateType _selfUpdateType;
        #endregion

        protected PurpleUpdateServiceBase(IPresenterServiceProvider presenterServiceProvider, IPurpleLauncherManager purpleLauncherManager, ISelfUpdateLogger selfUpdateLogger,
            ISystemPushMessageService systemPushMessageService, ISelfUpdateTaskHandler selfUpdateTaskHandler, SelfUpdateContext selfUpdateContext,
            PresenterType presenterType, SelfUpdateType selfUpdateType)
        {
            _presenterServiceProvider = presenterServiceProvider;
            _purpleLauncherManager = purpleLauncherManager;
            _selfUpdateLogger = selfUpdateLogger;
            _systemPushMessageService = systemPushMessageService;
            _selfUpdateTaskHandler = selfUpdateTaskHandler;
            _selfUpdateContext = selfUpdateContext;
            _presenterType = presenterType;
            _selfUpdateType = selfUpdateType;
            // Both happen in the constructor, so the handler reports with this service's type from
            // the start, and its status events reach this service until Dispose.
            _selfUpdateTaskHandler.SetSelfUpdateType(selfUpdateType);
            _selfUpdateTaskHandler.StatusChanged += OnStatusChanged;
        }

        public bool IsUpdating => _isUpdating;

        public SelfUpdateType SelfUpdateType => _selfUpdateType;

        /// <summary>
        /// Add and remove go to the backing field that OnCurrentStatusChanged invokes.
        /// </summary>
        public event EventHandler<SelfUpdateEventArgs> CurrentStatusChanged
        {
            add => _currentStatusChanged += value;
            remove => _currentStatusChanged -= value;
        }

        protected Formula.Data.Game.GameInfo GameInfo => _gameInfo;

        protected ISelfUpdateTaskHandler SelfUpdateTaskHandler => _selfUpdateTaskHandler;

        protected SelfUpdateContext SelfUpdateContext => _selfUpdateContext;

        protected IPresenterServiceProvider PresenterServiceProvider => _presenterServiceProvider;

        protected PresenterType PresenterType => _presenterType;

        protected ISelfUpdateLogger SelfUpdateLogger => _selfUpdateLogger;

        /// <summary>
        /// Replaces the game info; SelfUpdateService calls it when it switches to this service.
        /// </summary>
        public void Init(Formula.Data.Game.GameInfo gameInfo)
        {
            _gameInfo = gameInfo;
        }

        public virtual void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _selfUpdateTaskHandler.StatusChanged -= OnStatusChanged;
        }

        /// <summary>
        /// Passes the task's status on; a finished update makes the new version the launcher to
        /// start and tells the user.
        /// </summary>
        private void OnStatusChanged(object sender, SelfUpdateEventArgs e)
        {
            OnCurrentStatusChanged(e);
        }

        protected void OnCurrentStatusChanged(SelfUpdateEventArgs e)
        {
            // True for CheckVersion, CheckFiles, CopyFiles and Updating, and false for every other
            // status, such as Finished, Canceled, Error or Skip.
            _isUpdating = e.Status == SelfUpdateStatus.CheckVersion || e.Status == SelfUpdateStatus.CheckFiles
                          || e.Status == SelfUpdateStatus.CopyFiles || e.Status == SelfUpdateStatus.Updating;
            if (e.Status == SelfUpdateStatus.Finished)
            {
                // On Finished, the launcher is set from the current GameInfo and the user is told,
                // before listeners hear of it.
                _purpleLauncherManager.SetPurpleLauncher(_gameInfo);
                _systemPushMessageService.NotifySelfUpdateCompleted();
            }

            // Example: a minor update that finishes logs "Minor Finished".
            _selfUpdateLogger.WriteLog($"{_selfUpdateType} {e.Status}");
            // Raised last, after IsUpdating is set, so listeners that read IsUpdating see the new
            // value.
            _currentStatusChanged?.Invoke(this, e);
        }

        #region Abstract Methods
        public abstract Task StartAsync();
        public abstract Task StopAsync();
        #endregion
    }
}
