using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.SelfUpdate;
using ReactiveUI;
using ZalvoMex.Models;

namespace ZalvoMex.Services.UpdateCenter
{
    /// <summary>
    /// Runs update-center requests one at a time with cancellation and a completion source.
    /// </summary>
    public class UpdateCenterTaskHandler : ReactiveObject, IDisposable, IUpdateCenterTaskHandler
    {
        private readonly IGameJobPipeline _gameJobPipeline;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IPurpleUpdateCenterManager _purpleUpdateCenterManager;
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;
        private bool _disposed;
        private bool _isRequesting;
        /// <summary>
        /// Cancels the request currently in progress.
        /// </summary>
        private CancellationTokenSource _requestCancellationSource;
        /// <summary>
        /// Completes when the current request ends.
        /// </summary>
        private TaskCompletionSource<bool> _requestTaskSource;
        private bool _isEnabled;
    }
}
