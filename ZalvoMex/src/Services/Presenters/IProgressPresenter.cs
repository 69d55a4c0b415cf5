/*
 * Presenter contract that follows a job's course: pending, prepare, start, update and pause with
 * progress, then state changes and completion with the result.
 */
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.Presenters
{
    public interface IProgressPresenter: IPresenter
    {
        void OnPending();
        void OnPrepare();
        void OnStart(GameJobProgress gameJobProgress);
        void OnUpdate(GameJobProgress gameJobProgress);
        void OnPaused(GameJobProgress gameJobProgress);
        void OnStateChanged(GameJobState gameJobState);
        void OnCompleted(GameJobResult gameJobResult);
    }
}
