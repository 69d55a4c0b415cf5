#pragma warning disable CS0612 // Type or member is obsolete

using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using CefSharp.Wpf;
using Formula.Core.Extensions;
using Formula.Domain;
using Formula.Services.Log.Data.GameDataCheck;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Sts;
using ZalvoMex.Cef;
using ZalvoMex.Core.Enums;
using ZalvoMex.Extensions;
using ZalvoMex.Messages;
using ZalvoMex.Messages.Enums;
using ZalvoMex.Models;
using ZalvoMex.Models.Web;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.AgentHelper;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Utils;
using ReactiveUI;
using Splat;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.WebService
{
    public sealed class WebContentsController : IDisposable, IWebContentsController
    {
        /// <summary>
        /// Region value used in the user agent.
        /// </summary>
        private const string UserAgentRegionNcv = "region_ncv";
        /// <summary>
        /// Seconds before a browser load counts as timed out.
        /// </summary>
        private const int WebBrowserTimeoutSeconds = 20;
        private readonly IActiveBuildService _activeBuildService;
        private readonly ChromiumWebBrowserManager _chromiumWebBrowserManager;
        private readonly IDimmingNativeService _dimmingNativeService;
        private readonly IGameChecker _gameChecker;
        private readonly IGameInfoManager _gameInfoManager;
        /// <summary>
        /// Replays the latest home state to new subscribers.
        /// </summary>
        private readonly BehaviorSubject<WebContentState> _homeStateSubject;
        /// <summary>
        /// Serializes changes to the home state.
        /// </summary>
        private readonly object _lock;
        private readonly ILogHandler _logHandler;
        private readonly INavigationViewContext _navigationViewContext;
        private readonly IPurpleBoxService _purpleBoxService;
        private readonly IWebContentsLoader _webContentsLoader;
        private WebContentState _currentHomeContentState;
        /// <summary>
        /// Holds the home browser subscriptions so they can be disposed together.
        /// </summary>
        private CompositeDisposable _homeBrowserDisposable;
        private EventHandler _webInterfaceLoaded;
    }
}
