using Formula.Core.AppService;
using Formula.Infrastructure.LogD.Enums;
using Formula.Services.Log.Enums;
using Formula.Services.CALVENIXMenu;
using ZalvoMex.Services.SelfUpdate;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Drives the launcher's own update as a game job.
    /// </summary>
    public class PurpleUpdater : GameProcessorBase<PurpleUpdateContext, GameStateProgress, GameStateResult>
    {
        private readonly SelfUpdateContext _selfUpdateContext;

        /// <summary>
        /// Guards against starting a second self-update while one is running.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Last progress value reported, kept so unchanged values can be skipped.
        /// </summary>
        private double _lastProgress;
        private ISelfUpdateTaskHandler _selfUpdateTaskHandler;
    }
}
