namespace ZalvoMex.Services.Presenters
{
    using ZalvoMex.Services.GameJobs;

    /// <summary>
    /// A presenter of one build's job progress: each step of the job comes to its own member.
    /// </summary>
    public abstract class ProgressPresenterBase : PresenterBase, IProgressPresenter
    {
        public abstract void OnPending();

        public abstract void OnPrepare();

        public abstract void OnStart(GameJobProgress gameJobProgress);

        public abstract void OnUpdate(GameJobProgress gameJobProgress);

        public abstract void OnPaused(GameJobProgress gameJobProgress);

        public abstract void OnStateChanged(GameJobState gameJobState);

        public abstract void OnCompleted(GameJobResult gameJobResult);
    }
}
