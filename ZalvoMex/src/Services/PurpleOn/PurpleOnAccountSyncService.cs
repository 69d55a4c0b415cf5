/*
 * Builds a map from game id to the distinct user ids of every known game user and pushes it out in
 * two ways: to the overlay proxy over its message channel while that link is up, and to the server
 * through the app's API service. UpdateGameUserInfo does both. PurpleOnService also calls
 * CreateMultiAccounts and SendAccountsToProxy itself whenever the proxy connects. The map is
 * rebuilt from the user context on each call, so every push carries the current users rather than
 * a kept copy.
 */
using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Models;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using log4net;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.UpdateCenter;
using ReactiveUI;
using Splat;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using AutoMapper;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZalvoMex.Models.GameUsers;

namespace ZalvoMex.Services.PurpleOn
{
    /// <summary>
    /// Builds the account list for the companion app and pushes it to the server and proxy. All
    /// dependencies are Lazy, so each one is resolved on first use rather than when the service is
    /// built.
    /// </summary>
    public class PurpleOnAccountSyncService : IPurpleOnAccountSyncService
    {
        #region Fields
        /// <summary>
        /// Gives access to the API service used for the server push; that service may be null, in
        /// which case the server push is skipped.
        /// </summary>
        private readonly Lazy<IAppServiceContainer> _appServiceContainer;
        private readonly Lazy<IGameContext> _gameContext;
        private readonly Lazy<IGameInfoManager> _gameInfoManager;
        private readonly Lazy<IGameUserContext> _gameUserContext;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IMapper> _mapper;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<PurpleOnContext> _purpleOnContext;
        private readonly Lazy<IPurpleOnProxyManager> _purpleOnProxyManager;
        #endregion

        public PurpleOnAccountSyncService(Lazy<IAppServiceContainer> appServiceContainer, Lazy<IGameContext> gameContext, Lazy<IGameInfoManager> gameInfoManager,
                                          Lazy<IGameUserContext> gameUserContext, Lazy<ILogHandler> logHandler, Lazy<IMapper> mapper,
                                          Lazy<INavigationViewContext> navigationViewContext, Lazy<PurpleOnContext> purpleOnContext,
                                          Lazy<IPurpleOnProxyManager> purpleOnProxyManager)
        {
            _appServiceContainer = appServiceContainer;
            _gameContext = gameContext;
            _gameInfoManager = gameInfoManager;
            _gameUserContext = gameUserContext;
            _logHandler = logHandler;
            _mapper = mapper;
            _navigationViewContext = navigationViewContext;
            _purpleOnContext = purpleOnContext;
            _purpleOnProxyManager = purpleOnProxyManager;
        }

        /// <summary>
        /// Sends the accounts where they go: to the proxy while it is connected, and to the server.
        /// </summary>
        public void UpdateGameUserInfo()
        {
            // Only the proxy send is guarded by the connection flag; the server push below runs
            // either way, and each of the two builds its own map.
            if (_purpleOnProxyManager.Value.IsConnected)
                SendAccountsToProxy(CreateMultiAccounts());
            SendAccountsToServer();
        }

        /// <summary>
        /// The users of each game, by game id.
        /// </summary>
        public MultiAccountsResult CreateMultiAccounts()
        {
            var result = new MultiAccountsResult();
            // A null user context or user list gives an empty map. Example: users (g1,u1),
            // (g1,u1), (g1,u2), (g2,u1) give g1 → [u1, u2] and g2 → [u1]; Distinct drops the
            // repeated u1.
            foreach (var game in (_gameUserContext.Value?.AllGameUsers ?? Enumerable.Empty<GameUser>()).GroupBy(x => x.GameId))
                result.Accounts[game.Key] = game.Select(x => x.UserId).Distinct().ToList();
            return result;
        }

        public void SendAccountsToServer()
        {
            var purpleOnApiService = _appServiceContainer.Value.PurpleOnApiService;
            // No API service means no server push and nothing logged.
            if (purpleOnApiService == null)
                return;

            // The caller does not wait for the push. The continuation runs for faulted tasks alone
            // and writes only the base exception's message, so a failed push never reaches the
            // caller.
            purpleOnApiService.SyncAccountsAsync(CreateMultiAccounts())
                              .ContinueWith(x => _logHandler.Value.WriteError($"[PurpleOnAccountSyncService] {x.Exception?.GetBaseException().Message}"), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Sends the given map as it is; no connection check happens here.
        /// </summary>
        public void SendAccountsToProxy(MultiAccountsResult accounts) => _purpleOnProxyManager.Value.Send(PurpleOnMessageId.MultiAccounts, accounts);
    }
}
