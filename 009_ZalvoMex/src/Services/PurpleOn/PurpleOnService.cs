using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Models;
using Formula.API.Service.DataModels.Response;
using Formula.API.Service.DataModels.Response.UserInfo;
using Formula.API.Service.Games.UserInfo;
using FormulaAPIService.Games.Server.SubModel;
using Formula.Core;
using Formula.Core.Configs;
using Formula.Core.Experiments;
using Formula.Core.Extensions;
using Formula.Core.Types;
using Formula.Data;
using Formula.Data.Events.Domain;
using Formula.Data.Game;
using Formula.Data.Game.GameControl;
using Formula.Data.Games;
using Formula.Data.GameServices;
using Formula.Data.GameStatus;
using Formula.Data.Models;
using Formula.Data.Purple;
using Formula.Domain;
using log4net;
using Newtonsoft.Json;
using ZalvoMex.AppSetting;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Properties;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Archive;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Utils;
using ZalvoMex.Views;
using ReactiveUI;
using Splat;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using AutoMapper;
using Formula.API.Service.DataModels.Response.UserFavorite;
using Formula.Core.Handlers;
using Formula.Infrastructure.Environments;
using Formula.Services.Log.Ex;
using Formula.Services.Platform.Services;
using ZalvoMex.Common;
using ZalvoMex.Extensions;
using ZalvoMex.Infrastructure.Domain.Messus;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Experimental;
using ZalvoMex.Services.IsolatedMessage;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.Purple;
using ZalvoMex.Services.SignIn;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.GamePlays;
using ZalvoMex.Views.GameProfiles;
using FormulaHelpers = Formula.Helper.Helpers;
using MyRoles = Formula.Domain.MyRoles;
using UserInfo = ZalvoMex.Models.UserInfo;
using IfdInfo = FormulaAPIService.Dio.ServerClient.DataModel.IfdInfo;
using WebView2Service = ZalvoMex.Services.RequiredPackages.WebView2Service;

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
    }
}
