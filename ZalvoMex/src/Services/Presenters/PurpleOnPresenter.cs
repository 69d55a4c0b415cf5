using AutoMapper;
using Formula.Agents.PurpleOn;
using Formula.Core.Extensions;
using Formula.Data.Models;
using Formula.Services.Log.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.PurpleOn;
using ZalvoMex.Services.UpdateCenter;
using ReactiveUI;
using Splat;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Linq;
using Formula.Data.Game;
using Formula.Agents.PurpleOn.Models;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.SignIn;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Presents game progress and game state for the companion app; context and service are
    /// resolved lazily through the Lazy fields.
    /// </summary>
    public class PurpleOnPresenter : ProgressPresenterBase, IPresenter, IGameStatePresenter
    {
        #region Private Fields
        private readonly Lazy<PurpleOnContext> _lazyPurpleOnContext;
        private readonly Lazy<IPurpleOnService> _lazyPurpleOnService;

        /// <summary>
        /// Step size used to split progress before it is forwarded.
        /// </summary>
        private readonly int _progressSplit;
        /// <summary>
        /// Last forwarded progress value, compared with new values so the same progress is not sent
        /// twice.
        /// </summary>
        private int _previousProgress;

        private PurpleOnContext _purpleOnContext;
        private IPurpleOnService _purpleOnService;
        #endregion

        public PurpleOnPresenter(Lazy<PurpleOnContext> lazyPurpleOnContext, Lazy<IPurpleOnService> lazyPurpleOnService, int progressSplit)
        {
            _lazyPurpleOnContext = lazyPurpleOnContext;
            _lazyPurpleOnService = lazyPurpleOnService;
            _progressSplit = progressSplit;
        }

        /// <summary>
        /// The context and the service are resolved here, when the presenter is bound to its build.
        /// </summary>
        public override void Initialize(BuildId buildId, PresenterType presenterType)
        {
            base.Initialize(buildId, presenterType);
            _purpleOnContext = _lazyPurpleOnContext.Value;
            _purpleOnService = _lazyPurpleOnService.Value;
        }

        public override void OnPending()
        {
        }

        public override void OnPrepare()
        {
        }

        /// <summary>
        /// A job's start is forwarded as its first progress.
        /// </summary>
        public override void OnStart(GameJobProgress gameJobProgress)
        {
            _previousProgress = -1;
            Forward(gameJobProgress);
        }

        public override void OnUpdate(GameJobProgress gameJobProgress) => Forward(gameJobProgress);

        public override void OnPaused(GameJobProgress gameJobProgress) => Forward(gameJobProgress);

        public override void OnStateChanged(GameJobState gameJobState)
        {
        }

        public override void OnCompleted(GameJobResult gameJobResult)
        {
        }

        /// <summary>
        /// The companion hears the end of an update it asked for from the game control handler's
        /// answer, which the service sends.
        /// </summary>
        public void OnUpdateStateChanged(GameJobState state)
        {
        }

        /// <summary>
        /// The companion hears the end of a start it asked for from the game control handler's
        /// answer, which the service sends.
        /// </summary>
        public void OnRunGameStateChanged(GameJobResult result)
        {
        }

        /// <summary>
        /// The progress of a game that the companion supports goes to it while it is connected, in
        /// steps of the split, once each; a file check is told apart from an update.
        /// </summary>
        private void Forward(GameJobProgress gameJobProgress)
        {
            var progress = gameJobProgress.InnerProgress.Download / _progressSplit * _progressSplit;
            if (progress == _previousProgress || !_purpleOnContext.GroupIds.Contains(gameJobProgress.GameInfo.GroupId) || !_purpleOnService.IsConnected)
                return;

            _previousProgress = progress;
            var gameControlType = gameJobProgress.UpdateMode == UpdateMode.CheckFiles ? GameControlType.UpdateCheck : GameControlType.Update;
            _purpleOnService.ProgressChanged(UserContext.MainUser?.Info.UserId, gameJobProgress.GameInfo.GameId, progress, gameControlType);
        }
    }
}
