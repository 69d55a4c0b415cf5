using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Models;
using Formula.Core.Extensions;
using Formula.Services.Log.Data;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis;
using Formula.Services.Log.Models.Logis.Logs;
using Formula.Services.Log.Models.Logis.Pages;
using Formula.Services.Log.ViewModels;
using Formula.Services.Platform.Services;
using Formula.Updaters;
using ZalvoMex.AppSetting;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Game.Options;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using ReactiveUI;
using Splat;
using System;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using System.Security.Cryptography;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Runs remote start, update and check requests. Each dependency is Lazy so that constructing
    /// the handler resolves none of them.
    /// </summary>
    public class PurpleOnGameControlHandler : IPurpleOnGameControlHandler
    {
        private readonly Lazy<AppManager> _appManager;
        private readonly Lazy<IGameChecker> _gameChecker;
        private readonly Lazy<IGameDataService> _gameDataService;
        private readonly Lazy<IGameInfoManager> _gameInfoManager;
        private readonly Lazy<IGamePlayManager> _gamePlayManager;
        private readonly Lazy<IGamePlayValidator> _gamePlayValidator;
        private readonly Lazy<IGameServiceStatusProvider> _gameServiceStatusProvider;
        private readonly Lazy<IGameUserContext> _gameUserContext;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IMaintenanceHandler> _maintenanceHandler;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<IPurpleLauncherManager> _purpleLauncherManager;
        private readonly Lazy<PurpleOnContext> _purpleOnContext;
        private readonly Lazy<IPurpleOnProxyManager> _purpleOnProxyManager;
        private readonly Lazy<IPurpleOnResponseSender> _purpleOnResponseSender;
        private readonly Lazy<IPurpleZoneAgentService> _purpleZoneAgentService;
        private readonly Lazy<SelfUpdateContext> _selfUpdateContext;
        private readonly Lazy<IUpdateCenterContextSupplier> _updateContextSupplier;
        /// <summary>
        /// In-flight requests keyed by string; a concurrent dictionary because requests and their
        /// completions may arrive on different threads. A second request with the same key cannot
        /// be added while the first is still held.
        /// </summary>
        private readonly ConcurrentDictionary<string, GameControlRequest> _workingRequests;
    }
}
