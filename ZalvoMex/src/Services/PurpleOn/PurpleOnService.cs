/*
 * Owns the link to the overlay agent's proxy and routes traffic over it. The first StartProxy call
 * does a one-time setup: event subscriptions, the status handler chain, and a heartbeat checker
 * given CheckConnection. Every call then connects. Connect and disconnect events refresh the
 * status in PurpleOnContext and, in turn, push the account map or clear pending game requests.
 * Incoming messages go to the game control handler or into the notification list. The Send methods
 * pass progress, language, auto-run and supported games outward. Reconnects from CheckConnection
 * are capped by a counter that a successful connection resets.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Models;
using Formula.Core;
using Formula.Core.Extensions;
using Formula.Core.Types;
using Formula.Data;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Data.Models;
using Formula.Domain;
using log4net;
using Newtonsoft.Json;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Views;
using ReactiveUI;
using Splat;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using AutoMapper;
using Formula.Core.Handlers;
using Formula.Services.Platform.Services;
using ZalvoMex.Common;
using ZalvoMex.Extensions;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels;
using UserInfo = ZalvoMex.Models.UserInfo;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using YetiAgentRemote.NetStandard;
using Formula.Data.Modules;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Runs the companion connection: proxy start and reconnect, heartbeat checking and forwarding.
    /// Most dependencies are resolved lazily.
    /// </summary>
    public class PurpleOnService : IPurpleOnService
    {
        #region Private Variables
        /// <summary>
        /// Delay before the connection is checked.
        /// </summary>
        private const int ConnectionCheckDelay = 4;
        /// <summary>
        /// Delay before connecting to the proxy.
        /// </summary>
        private const int ConnectProxyDelay = 2;

        /// <summary>
        /// Delay after disconnecting from the proxy.
        /// </summary>
        private const int DisconnectProxyDelay = 1;

        /// <summary>
        /// Reconnect attempts stop after ten failures; _proxyReconnectCount holds the count so far.
        /// </summary>
        private const int ProxyReconnectCountLimit = 10;
        private readonly Lazy<IGameContext> _gameContext;

        private readonly Lazy<IGameInfoManager> _gameInfoManager;
        private readonly Lazy<IGameUserContext> _gameUserContext;

        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IMapper> _mapper;

        private readonly Lazy<IModuleService> _moduleService;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<IPurpleOnAccountSyncService> _purpleOnAccountSyncService;
        private readonly Lazy<PurpleOnContext> _purpleOnContext;

        private readonly Lazy<IPurpleOnGameControlHandler> _purpleOnGameControlHandler;

        private readonly Lazy<IPurpleOnProxyManager> _purpleOnProxyManager;
        private readonly Lazy<IPurpleOnSharedMemoryBridge> _purpleOnSharedMemoryBridge;
        private readonly Lazy<IPurpleOnStatusProcessor> _purpleOnStatusProcessor;

        private readonly Lazy<ISystemTrayService> _systemTrayService;
        /// <summary>
        /// Subscriptions owned by the service, disposed together.
        /// </summary>
        private CompositeDisposable _disposables;
        private HeartbeatChecker _heartbeatChecker;
        private System.IDisposable _initDisposable;

        /// <summary>
        /// This is an int rather than a bool so it can be used as an atomic flag through
        /// Interlocked, which keeps two proxy starts from running at once.
        /// </summary>
        private int _isProxyStarting;
        private int _proxyReconnectCount;
        #endregion

        public PurpleOnService(Lazy<IGameContext> gameContext, Lazy<IGameInfoManager> gameInfoManager, Lazy<IGameUserContext> gameUserContext,
                               Lazy<ILogHandler> logHandler, Lazy<IMapper> mapper, Lazy<IModuleService> moduleService,
                               Lazy<INavigationViewContext> navigationViewContext, Lazy<IPurpleOnAccountSyncService> purpleOnAccountSyncService,
                               Lazy<PurpleOnContext> purpleOnContext, Lazy<IPurpleOnGameControlHandler> purpleOnGameControlHandler,
                               Lazy<IPurpleOnProxyManager> purpleOnProxyManager, Lazy<IPurpleOnSharedMemoryBridge> purpleOnSharedMemoryBridge,
                               Lazy<IPurpleOnStatusProcessor> purpleOnStatusProcessor, Lazy<ISystemTrayService> systemTrayService)
        {
            _gameContext = gameContext;
            _gameInfoManager = gameInfoManager;
            _gameUserContext = gameUserContext;
            _logHandler = logHandler;
            _mapper = mapper;
            _moduleService = moduleService;
            _navigationViewContext = navigationViewContext;
            _purpleOnAccountSyncService = purpleOnAccountSyncService;
            _purpleOnContext = purpleOnContext;
            _purpleOnGameControlHandler = purpleOnGameControlHandler;
            _purpleOnProxyManager = purpleOnProxyManager;
            _purpleOnSharedMemoryBridge = purpleOnSharedMemoryBridge;
            _purpleOnStatusProcessor = purpleOnStatusProcessor;
            _systemTrayService = systemTrayService;
        }

        public bool IsConnected => _purpleOnProxyManager.Value.IsConnected;

        /// <summary>
        /// Connects to the overlay agent, once at a time; while the link is down the heartbeat
        /// reconnects on the same port, up to ProxyReconnectCountLimit times in a row.
        /// </summary>
        public void StartProxy()
        {
            // Only one caller at a time gets past here. A concurrent caller returns at once
            // without waiting, so it does not learn whether the other start connected.
            if (Interlocked.CompareExchange(ref _isProxyStarting, 1, 0) != 0)
                return;

            try
            {
                var proxy = _purpleOnProxyManager.Value;
                // _initDisposable stays null until the first start, so the subscriptions, the
                // chain build and the heartbeat are made once however often StartProxy runs; later
                // calls only connect again.
                if (_initDisposable == null)
                {
                    // Subscribed before the first Connect, so the connected event of that first
                    // attempt is not missed.
                    _disposables = new CompositeDisposable(
                        Observable.FromEventPattern(x => proxy.Connected += x, x => proxy.Connected -= x).Subscribe(_ => OnConnected()),
                        Observable.FromEventPattern(x => proxy.Disconnected += x, x => proxy.Disconnected -= x).Subscribe(_ => OnDisconnected()),
                        Observable.FromEventPattern<RemoteMessage>(x => proxy.MessageReceived += x, x => proxy.MessageReceived -= x).Subscribe(x => OnMessage(x.EventArgs)));
                    // Build appends links to the chain, so it must not run again; placing it
                    // inside this one-time block ensures that.
                    _purpleOnStatusProcessor.Value.Build();
                    _initDisposable = _disposables;
                    // The heartbeat checker is handed CheckConnection and a span of
                    // ConnectionCheckDelay seconds, which is four.
                    _heartbeatChecker = new HeartbeatChecker(TimeSpan.FromSeconds(ConnectionCheckDelay), CheckConnection);
                }

                // Runs on every call: the first start and each reconnect alike.
                proxy.Connect();
                _logHandler.Value.Debug($"[PurpleOnService] proxy on port {proxy.Port}");
            }
            finally
            {
                // Reset in finally so that a Connect that throws does not leave the guard set,
                // which would block every later start and heartbeat reconnect.
                Interlocked.Exchange(ref _isProxyStarting, 0);
            }
        }

        /// <summary>
        /// The overlay agent is a module: it is updated, then run (its executor starts the proxy).
        /// </summary>
        public void StartAgent() =>
            _moduleService.Value.CheckUpdateAndExecuteAsync(ModulePods.PurpleOn)
                          .ContinueWith(x => _logHandler.Value.WriteError($"[PurpleOnService] start: {x.Exception?.GetBaseException().Message}"), TaskContinuationOptions.OnlyOnFaulted);

        public void RestartAgent()
        {
            // Runs on a pool thread so the caller is not held for the waits; the whole sequence
            // takes at least three seconds.
            Task.Run(async () =>
            {
                // Disconnect, wait DisconnectProxyDelay (one second), ask the proxy manager for an
                // available port, wait ConnectProxyDelay (two seconds), then start again.
                _purpleOnProxyManager.Value.Disconnect();
                await Task.Delay(TimeSpan.FromSeconds(DisconnectProxyDelay));
                _purpleOnProxyManager.Value.GetAvailablePort();
                await Task.Delay(TimeSpan.FromSeconds(ConnectProxyDelay));
                // If another start is running at that moment, this call returns without
                // connecting.
                StartProxy();
            });
        }

        /// <summary>
        /// The message carries userId, gameId, progress and the control type as its enum name.
        /// </summary>
        public void ProgressChanged(string userId, string gameId, int progress, GameControlType gameControlType) =>
            _purpleOnProxyManager.Value.Send(PurpleOnMessageId.GameProgress, new { userId, gameId, progress, type = gameControlType.ToString() });

        public void WriteSignInResult(PurpleRunStatus status) => _purpleOnSharedMemoryBridge.Value.WriteSignInResult(status);

        public void WriteAlready() => _purpleOnSharedMemoryBridge.Value.WriteAlready();

        public Task RefreshAgentStatusAsync()
        {
            // Synchronous: the status goes into the handler chain at once, and the chain's base
            // link sets PurpleOnContext.Status; the returned task is already complete.
            _purpleOnStatusProcessor.Value.Invoke(IsConnected ? PurpleOnStatus.Connected : PurpleOnStatus.Disconnected);
            return Task.CompletedTask;
        }

        public void SendGameResponse(GameControlRequest request, GameStateResult stateResult, PurpleOnResponseCode code, string logKey) =>
            _purpleOnGameControlHandler.Value.SendGameResponse(request, stateResult, code, logKey);

        public void SendGameUpdateResponse(GameControlRequest request, GameStateResult stateResult, string logKey) =>
            _purpleOnGameControlHandler.Value.SendGameUpdateResponse(request, stateResult, logKey);

        public void SendPurpleLanguage(string languageCode) => _purpleOnProxyManager.Value.Send(PurpleOnMessageId.Language, languageCode);

        public void SendPurpleOnAutoRun(bool isPurpleOnAutoRun) => _purpleOnProxyManager.Value.Send(PurpleOnMessageId.AutoRun, isPurpleOnAutoRun);

        /// <summary>
        /// The game groups that support Purple On go to the context, and the app ids of their games
        /// that support it to the agent while it is connected.
        /// </summary>
        public void UpdateSupportPurpleOnGames()
        {
            // A null answer is treated as no groups.
            var groupIds = (_gameInfoManager.Value.GetSupportsPurpleOnGameGroupIds() ?? Enumerable.Empty<GroupId>()).ToArray();
            _purpleOnContext.Value.GroupIds = groupIds;
            // Support is on when at least one group supports the feature.
            _purpleOnContext.Value.IsSupportPurpleOn = groupIds.Length > 0;
            // The agent's list goes out only while connected; a call made while disconnected
            // updates the context alone.
            if (IsConnected)
                _purpleOnProxyManager.Value.Send(PurpleOnMessageId.SupportGames, _gameInfoManager.Value.GetGameInfos().Where(x => x.SupportsPurpleOn).Select(x => x.AppId).ToArray());
        }

        private void OnConnected()
        {
            // Resets the count, so the reconnect cap counts only failures since the last
            // successful connection.
            Interlocked.Exchange(ref _proxyReconnectCount, 0);
            RefreshAgentStatusAsync();
            // The agent gets the current account map on every connect, reconnects included.
            _purpleOnAccountSyncService.Value.SendAccountsToProxy(_purpleOnAccountSyncService.Value.CreateMultiAccounts());
        }

        private void OnDisconnected()
        {
            RefreshAgentStatusAsync();
            // Drops the claims of requests in flight, so a request for the same game and user can
            // be accepted after reconnecting.
            _purpleOnGameControlHandler.Value.ClearWorkingRequests();
        }

        private void OnMessage(RemoteMessage message)
        {
            // The payload is later converted into the request or notification type with
            // JToken.ToObject.
            var data = message.Data as JToken;
            // The numeric id is cast to the message enum; ids without a case here are only logged.
            switch ((PurpleOnMessageId)message.Id)
            {
                case PurpleOnMessageId.GameControlRequest:
                    _purpleOnGameControlHandler.Value.HandleGameControlMessage(data.ToObject<GameControlRequest>());
                    break;
                case PurpleOnMessageId.Notification:
                    // Notifications are appended to the collection the context exposes; nothing in
                    // this class removes them.
                    _purpleOnContext.Value.Messages.Add(data.ToObject<PurpleOnNotification>());
                    break;
                default:
                    _logHandler.Value.Debug($"[PurpleOnService] message {message.Id} left alone");
                    break;
            }
        }

        private void CheckConnection()
        {
            var proxy = _purpleOnProxyManager.Value;
            // Because of short-circuit order, the increment happens only when the link is down and
            // no start is running. Example: with ProxyReconnectCountLimit at 10, calls counting 1
            // to 10 reconnect, while the 11th and later ones return until OnConnected resets the
            // count.
            if (proxy.IsConnected || _isProxyStarting != 0 || Interlocked.Increment(ref _proxyReconnectCount) > ProxyReconnectCountLimit)
                return;

            // Shows the attempt number, 1 to 10.
            _logHandler.Value.Debug($"[PurpleOnService] reconnect {_proxyReconnectCount}");
            // May still return without connecting if another start begins between the check above
            // and this call.
            StartProxy();
        }
    }
}
