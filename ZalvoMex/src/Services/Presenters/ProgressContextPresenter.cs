/*
 * Progress presenter that keeps an IProgressContextManager dependency.
 */
namespace ZalvoMex.Services.Presenters
{
    public class ProgressContextPresenter : ProgressPresenterBase
    {
        private readonly IProgressContextManager _progressContextManager;
    }
}
