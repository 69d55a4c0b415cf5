/*
 * Holds one module's observable state: update mode, service status, disabled reason, last error
 * handler, auto-run option and whether updates are enabled. Every setter raises a property change
 * only when the value changes, and subscribers such as the module's menu item listen for those
 * changes. The service status and disabled type may be set from several threads, so their
 * compare-and-set runs under a lock.
 */
using ReactiveUI;
using System.Collections.Concurrent;
using Formula.Data.Modules;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using System.Reactive.Linq;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Reactive state for one module; status fields are changed under a lock.
    /// </summary>
    public class ModuleServiceContext : ReactiveObject, IModuleServiceContext
    {
        /// <summary>
        /// Protects _serviceStatus and _disabledUpdateType, which are set from several threads.
        /// </summary>
        private readonly object _lock = new object();
        private DisabledUpdateType _disabledUpdateType;
        private ModuleServiceStatus _serviceStatus;

        private ModuleExecuteOption _autoRunOption;
        private UpdateMode _updateMode;
        private ModulePods _modulePod;
        /// <summary>
        /// Fixed when the context is built.
        /// </summary>
        private readonly string _gameId;
        private IUpdateErrorHandler _lastErrorHandler;
        private bool _isEnabled;

        public ModuleServiceContext(ModulePods modulePod, string gameId)
        {
            _modulePod = modulePod;
            _gameId = gameId;
            // A new context allows updates until the self-update status disables them.
            _isEnabled = true;
        }

        public UpdateMode UpdateMode { get => _updateMode; set => this.RaiseAndSetIfChanged(ref _updateMode, value); }

        public ModulePods ModulePod { get => _modulePod; set => this.RaiseAndSetIfChanged(ref _modulePod, value); }

        public string GameId => _gameId;

        public ModuleServiceStatus ServiceStatus
        {
            get => _serviceStatus;
            set
            {
                lock (_lock)
                {
                    // An equal value raises no change, so a repeated status does not reach
                    // subscribers.
                    if (_serviceStatus == value)
                        return;
                    _serviceStatus = value;
                }
                // Raised outside the lock, so subscribers run without holding it; the property
                // name comes from the caller's member name, which WhenAnyValue on ServiceStatus
                // relies on.
                this.RaisePropertyChanged();
            }
        }

        public DisabledUpdateType DisabledUpdateType
        {
            get => _disabledUpdateType;
            set
            {
                lock (_lock)
                {
                    if (_disabledUpdateType == value)
                        return;
                    _disabledUpdateType = value;
                }
                this.RaisePropertyChanged();
            }
        }

        public IUpdateErrorHandler LastErrorHandler { get => _lastErrorHandler; set => this.RaiseAndSetIfChanged(ref _lastErrorHandler, value); }

        public ModuleExecuteOption AutoRunOption { get => _autoRunOption; set => this.RaiseAndSetIfChanged(ref _autoRunOption, value); }

        /// <summary>
        /// Read by ModuleService before an update starts; ModuleStateHandler sets it to whether
        /// DisabledUpdateType is None.
        /// </summary>
        public bool IsEnabled { get => _isEnabled; set => this.RaiseAndSetIfChanged(ref _isEnabled, value); }
    }
}
