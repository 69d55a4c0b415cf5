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
    }
}
