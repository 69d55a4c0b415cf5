using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using JetBrains.Annotations;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.SelfUpdate;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Models;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.Login;
using static Formula.Core.Extensions.TaskExtensions;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 런처 업데이트 서비스를 시작하는 Class
    /// </summary>
    public class UpdateServiceStarter : IDisposable
    {
        private readonly GameAutoService _gameAutoService;

        private readonly IGameRequestService _gameRequestService;

        private readonly IGamePlayManager _gamePlayManager;

        private readonly IGameStatusRefreshService _gameStatusRefreshService;

        private readonly object _lock;

        private readonly ILogHandler _logHandler;

        private readonly IModuleService _moduleService;

        private readonly IModuleStateHandler _moduleStateHandler;

        private readonly ModuleUpdateHandlerManager _moduleUpdateHandlerManager;

        private readonly SelfUpdateContext _selfUpdateContext;

        private readonly ISelfUpdateService _selfUpdateService;

        private readonly IUpdateCenterTaskHandler _updateCenterTaskHandler;

        private bool _disposed;

        /// <summary>
        /// Guarded by _lock so that start and stop are not run twice.
        /// </summary>
        private bool _isStarted;

        private IDisposable _purpleMajorUpdateDisposable;

        /// <summary>
        /// Cancels an in-progress start so a stop request can end it.
        /// </summary>
        private CancellationTokenSource _startCancellationSource;

        /// <summary>
        /// Completion sources let callers await the start and the stop of the services as a single
        /// result each.
        /// </summary>
        private TaskCompletionSource<bool> _startTaskCompletionSource;

        private TaskCompletionSource<bool> _stopTaskCompletionSource;

        /// <summary>
        /// Wait limit used when stopping the services; the unit is set where it is used.
        /// </summary>
        [SuppressMessage("ReSharper", "LocalizableElement")]
        private const int WaitStopServiceTimeout = 3;
    }
}
