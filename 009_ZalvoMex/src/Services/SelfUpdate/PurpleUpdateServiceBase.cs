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
using ZalvoMex.Utils;
using ZalvoMex.ViewModels;
using System;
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

        #region Abstract Methods
        public abstract Task StartAsync();
        public abstract Task StopAsync();
        #endregion
    }
}
