using ZalvoMex.Managers;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services.Presenters
{
    /// <summary>
    /// Sends each job event to the presenters the manager returns.
    /// </summary>
    public class PresenterServiceProvider : IPresenterServiceProvider
    {
        private readonly IPresenterManager _presenterManager;
    }
}
