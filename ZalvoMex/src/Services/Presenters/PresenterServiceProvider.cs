/*
 * Routes game job events to the presenters of the job's build, which the presenter manager creates
 * on first request. Progress, state and completion events go to progress presenters of one
 * presenter type, or of every type. Update and run state changes go to the game state presenters
 * of every type.
 */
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
        /// <summary>
        /// PresenterFactory builds presenters per build and type on first request, and adds the
        /// build's update center presenter to the Game type.
        /// </summary>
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
            foreach (var presenter in ProgressPresenters(gameJobProgress.GameInfo.BuildId, presenterType))
            {
                // Every status not named here, including Update and Success, goes to OnUpdate;
                // GameUninstaller's Success report with progress 100 arrives there.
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
            foreach (var presenter in ProgressPresenters(gameJobState.GameInfo.BuildId, presenterType))
            {
                presenter.OnStateChanged(gameJobState);
            }
        }

        public void OnProgressCompleted(GameJobResult gameJobResult, PresenterType? presenterType = null)
        {
            foreach (var presenter in ProgressPresenters(gameJobResult.GameInfo.BuildId, presenterType))
            {
                presenter.OnCompleted(gameJobResult);
            }
        }

        public void OnUpdateStateChanged(GameJobState gameJobState)
        {
            // Presenters that are not game state presenters, and types the factory made no
            // presenter for, are dropped by the type filter.
            foreach (var presenter in _presenterManager.GetPresenters<IGameStatePresenter>(gameJobState.GameInfo.BuildId))
            {
                presenter.OnUpdateStateChanged(gameJobState);
            }
        }

        public void OnRunGameStateChanged(GameJobResult gameJobResult)
        {
            foreach (var presenter in _presenterManager.GetPresenters<IGameStatePresenter>(gameJobResult.GameInfo.BuildId))
            {
                presenter.OnRunGameStateChanged(gameJobResult);
            }
        }

        /// <summary>
        /// The build's progress presenters of the type; of every type when none is given.
        /// </summary>
        private IEnumerable<IProgressPresenter> ProgressPresenters(BuildId buildId, PresenterType? presenterType)
        {
            // With no type, every PresenterType value is asked, so the build's presenters of all
            // types get the event.
            return presenterType.HasValue
                ? _presenterManager.GetPresenters<IProgressPresenter>(buildId, presenterType.Value)
                : _presenterManager.GetPresenters<IProgressPresenter>(buildId);
        }
    }
}
