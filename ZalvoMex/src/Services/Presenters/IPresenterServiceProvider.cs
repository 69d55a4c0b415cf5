/*
 * Contract that passes job progress, state and results on to presenters; the first three calls
 * take an optional presenter type.
 */
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.Presenters
{
    public interface IPresenterServiceProvider
    {
        void OnProgressChanged(GameJobProgress gameJobProgress, PresenterType? presenterType = null);
        void OnProgressStateChanged(GameJobState gameJobState, PresenterType? presenterType = null);
        void OnProgressCompleted(GameJobResult gameJobResult, PresenterType? presenterType = null);
        void OnUpdateStateChanged(GameJobState gameJobState);
        void OnRunGameStateChanged(GameJobResult gameJobResult);
    }
}
