using Formula.Agents.PurpleOn;
using Formula.Agents.PurpleOn.Data;
using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Data.Models.Game;
using Formula.Infrastructure.Logis.Logis;
using Formula.InjectionServices.Loggers;
using Formula.Services.Agent.Products.ClientData;
using Formula.Services.Agent.RequestData.Games;
using Formula.Services.Agent.RequestData.ThirdPartySignIn;
using Formula.Services.AntiHacking;
using Formula.Services.AntiHackings.Provider;
using Formula.Services.Infra.Services.Manager;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.PlatformModels;
using Formula.Services.Platform.Services;
using Formula.Services.ThirdPartySignIn.Logins.Data;
using Formula.Updaters.Data;
using ZalvoMex.Enums;
using ZalvoMex.Enums.Agents;
using ZalvoMex.Enums.Logger;
using ZalvoMex.Events;
using ZalvoMex.Extensions;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.PolicyValidator;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Presenters.Formatters.Uninstall;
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
using PurpleSdk.Interfaces;
using PurpleSdk.ResourceModel;
using PurpleSdk.Services;
using PurpleSdk.Status;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;

/// <summary>
/// 스토어 SDK API를 처리하는 클래스입니다.
/// </summary>
namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// Handles store SDK calls and forwards results through the receiver.
    /// </summary>
    public class StoreSdkHandler : IPurpleSdkHandler
    {
        /// <summary>
        /// Resolved lazily so the receiver need not exist when the handler is built.
        /// </summary>
        private readonly Lazy<IPurpleSdkReceiver> _lazyPurpleSdkReceiver;
        /// <summary>
        /// Lazy so logging is only resolved when a call first needs it.
        /// </summary>
        private readonly Lazy<ILogHandler> _logHandler;
    }
}
