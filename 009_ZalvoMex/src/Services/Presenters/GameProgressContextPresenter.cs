using Formula.Data.Game;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Managers;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Sends progress to the progress context manager.
    /// </summary>
    public class GameProgressContextPresenter : ProgressContextPresenterBase
    {
        private readonly IProgressContextManager _progressContextManager;
    }
}
