using System.Collections.Generic;
using System.Linq;
using Formula.Data.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Sends each job event to the presenters the manager returns.
    /// </summary>
    public class PresenterServiceProvider : IPresenterServiceProvider
    {
        private readonly IPresenterManager _presenterManager;

        public PresenterServiceProvider(IPresenterManager presenterManager)
        {
            _presenterManager = presenterManager;
        }

        /// <summary>
        /// The progress goes to the member of its step.
        /// </summary>
        public void OnProgressChanged(GameJobProgress gameJobProgress, PresenterType? presenterType = null)
        {
            foreach (var presenter in _presenterManager.GetPresenters(gameJobProgress.GameInfo.BuildId, presenterType).OfType<IProgressPresenter>())
            {
                switch (gameJobProgress.InnerProgress.GameProgressStatus)
                {
                    case GameProgressStatus.Pending:
                        presenter.OnPending();
                        break;
                    case GameProgressStatus.Preparing:
                        presenter.OnPrepare();
                        break;
                    case GameProgressStatus.Start:
                        presenter.OnStart(gameJobProgress);
                        break;
                    case GameProgressStatus.Pause:
                        presenter.OnPaused(gameJobProgress);
                        break;
                    default:
                        presenter.OnUpdate(gameJobProgress);
                        break;
                }
            }
        }

        public void OnProgressStateChanged(GameJobState gameJobState, PresenterType? presenterType = null)
        {
            foreach (var presenter in _presenterManager.GetPresenters(gameJobState.GameInfo.BuildId, presenterType).OfType<IProgressPresenter>())
            {
                presenter.OnStateChanged(gameJobState);
            }
        }

        public void OnProgressCompleted(GameJobResult gameJobResult, PresenterType? presenterType = null)
        {
            foreach (var presenter in _presenterManager.GetPresenters(gameJobResult.GameInfo.BuildId, presenterType).OfType<IProgressPresenter>())
            {
                presenter.OnCompleted(gameJobResult);
            }
        }

        public void OnUpdateStateChanged(GameJobState gameJobState)
        {
            foreach (var presenter in GameStatePresenters(gameJobState.GameInfo.BuildId))
            {
                presenter.OnUpdateStateChanged(gameJobState);
            }
        }

        public void OnRunGameStateChanged(GameJobResult gameJobResult)
        {
            foreach (var presenter in GameStatePresenters(gameJobResult.GameInfo.BuildId))
            {
                presenter.OnRunGameStateChanged(gameJobResult);
            }
        }

        /// <summary>
        /// The PurpleOn and AppsFlyer presenters hear of the game's states.
        /// </summary>
        private IEnumerable<IGameStatePresenter> GameStatePresenters(BuildId buildId)
        {
            return new[] { PresenterType.PurpleOn, PresenterType.AppsFlyer }.SelectMany(type => _presenterManager.GetPresenters(buildId, type)).OfType<IGameStatePresenter>();
        }
    }
}
