using Autofac;
using Formula.Agents.Data;
using Formula.Agents.Handlers;
using Formula.Agents.Managers;
using Formula.Agents.PurpleBox;
using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Data;
using Formula.Agents.PurpleOn.Enums;
using Formula.Agents.PurpleOn.ResourceModel;
using Formula.Core;
using Formula.Core.Handlers;
using Formula.Data.Common.Game;
using Formula.Data.Exceptions;
using Formula.Data.Game;
using Formula.Data.Models.Game;
using Formula.Infrastructure.Logis.Logis;
using Formula.InjectionServices.Loggers;
using Formula.Install;
using Formula.Install.InstallerExecutorFactories;
using Formula.Libraries.CefSharpWindows.Extensions;
using Formula.PurpleSdk;
using Formula.Security;
using Formula.Security.PoliciesBuilder;
using Formula.Security.PolicyFilePackages;
using Formula.Security.Policies;
using Formula.Security.Policies.Events;
using Formula.Security.Providers;
using Formula.Security.Validators;
using Formula.Security.Validators.Data;
using Formula.Services.Agent;
using Formula.Services.Agent.Products.ClientData;
using Formula.Services.Agent.RequestData.Games;
using Formula.Services.Agent.RequestData.ThirdPartySignIn;
using Formula.Services.AntiHacking;
using Formula.Services.AntiHackings.Provider;
using Formula.Services.Infra.Services.Manager;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.UploadLog.Zip;
using Formula.Services.Platform;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.PlatformModels;
using Formula.Services.Platform.Services;
using Formula.Services.ThirdPartySignIn.Logins.Data;
using Formula.Storage;
using Formula.Updaters;
using Formula.Updaters.Data;
using ZalvoMex.Enums;
using ZalvoMex.Enums.Agents;
using ZalvoMex.Enums.Logger;
using ZalvoMex.Events;
using ZalvoMex.Extensions;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.Agent;
using ZalvoMex.Models.Install;
using ZalvoMex.Models.ResourceModels;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.Presenters.Formatters.Uninstall;
using ZalvoMex.Services.Scanner.Games;
using ZalvoMex.Services.Script;
using ZalvoMex.Services.ServiceProvider;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.ThirdPartySignIn;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.TalkServices.TalkClient;
using ZalvoMex.Tests;
using ZalvoMex.UI.ViewModels;
using ZalvoMex.UI.ViewModels.UpdateCenter.Dialog;
using ZalvoMex.UI.Views.Commons.Menus.Destructivefix;
using ZalvoMex.UI.Views.Dialogs;
using ZalvoMex.UI.Views.Dialogs.Commons;
using ZalvoMex.UI.Windows;
using ZalvoMex.UI.Windows.UcPartialWindows;
using PurpleRemoteService;
using PurpleSdk;
using PurpleSdk.AgentServices;
using PurpleSdk.Data.Box;
using PurpleSdk.Data.BoxRequestData;
using PurpleSdk.Data.Games;
using PurpleSdk.Data.Games.Request;
using PurpleSdk.Data.Games.Result;
using PurpleSdk.Data.Settings;
using PurpleSdk.Data.Settings.Box;
using PurpleSdk.Data.Store;
using PurpleSdk.Data.Store.Requests;
using PurpleSdk.Data.Store.Results;
using PurpleSdk.HandlerImpls;
using PurpleSdk.Interfaces;
using PurpleSdk.Logger;
using PurpleSdk.ResourceModel;
using PurpleSdk.Services;
using PurpleSdk.Status;
using PurpleSdk.Utilities;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Web;
using static PurpleSdk.Enums;
using static PurpleSdk.Status.PurpleSdkConsts;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// Agent-facing service that also receives agent events through its base class; it owns
    /// disposable state, so Dispose must run once, as tracked by _disposed.
    /// </summary>
    public sealed class PurpleZoneAgentService : PurpleZoneAgentEventHandlerBase, IPurpleZoneAgentService, IDisposable
    {
        /// <summary>
        /// Game id used for the box itself rather than for a store game; it must match the id the
        /// box side sends, or box requests are treated as ordinary games.
        /// </summary>
        private const string PurpleBoxGameId = "PurpleBox";

        private readonly AppManager _appManager = AppManager.Default;
        private readonly ICorePropertyHandler _corePropertyHandler;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameUserCharacterHandler _gameUserCharacterHandler;
        /// <summary>
        /// Lazy so these services are resolved on first use rather than at construction, which
        /// keeps construction from depending on them.
        /// </summary>
        private readonly Lazy<IAbTestService> _lazyAbTestService;
        private readonly Lazy<IGameUserContext> _lazyGameUserContext;
        private readonly Lazy<IPurpleTalkSender> _lazyPurpleTalkSender;
        private readonly PurpleBoxHandlerManager _purpleBoxHandlerManager;
        private readonly PurpleSdkHandlerManager _purpleSdkHandlerManager;
        private readonly IPurpleZoneAgentLogger _purpleZoneAgentLogger;
        private readonly PurpleZoneAgentManager _purpleZoneAgentManager;
        /// <summary>
        /// The main user and its guid are held apart; anything that changes the user should update
        /// both together.
        /// </summary>
        private MainUser _mainUser;
        private string _mainUserGuid;
        private string _shortcutBossKey;
        private readonly IFileStorageService _fileStorageService;
        private bool _disposed;
        /// <summary>
        /// Backing delegates for the events; handlers added here must be removed on dispose or
        /// subscribers stay reachable.
        /// </summary>
        private EventHandler<EventArgs> _agentStateChanged;
        private EventHandler<bool> _agentConnectionChanged;
    }
}
