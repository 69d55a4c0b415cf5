using Autofac;
using Formula.Data.Modules;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Updaters;
using Formula.Updaters.Data;
using ZalvoMex.Events;
using ZalvoMex.Helpers;
using ZalvoMex.Models;
using ZalvoMex.Options;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Log;
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Formula.Updaters.Events;

namespace ZalvoMex.Services.Modules
{
    /// <summary>
    /// Updates one module and raises status events.
    /// </summary>
    public class ModuleUpdater : IModuleUpdater
    {
        private readonly IModuleConfig _moduleConfig;
        private readonly string _installPath;

        /// <summary>
        /// Guards _isBusy so only one update runs at a time.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Separate from _lock, so sending notifications does not block start and stop.
        /// </summary>
        private readonly object _notifyLock = new object();

        private readonly Lazy<ILogHandler> _lazyLogHandler;
        private readonly Lazy<IPurpleZoneAgentService> _lazyPurpleZoneAgentService;

        /// <summary>
        /// Int so it can be set once atomically; nonzero means the agent disconnect handler is
        /// subscribed.
        /// </summary>
        private int _agentDisconnectedSubscribed;
        /// <summary>
        /// Makes sure an update error is handled only once.
        /// </summary>
        private bool _errorHandled;
        private bool _isBusy = false;
        /// <summary>
        /// Last notification task, so notifications stay in order.
        /// </summary>
        private Task _notifyTask;
        private UpdateMode _updateMode;

        private EventHandler<ModuleUpdateEventArgs> _moduleUpdateStatusChanged;
    }
}
