using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Services.Logging;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Handles an uninstall job, carrying the force, notification and keep-file options given to
    /// it.
    /// </summary>
    public class GameUninstallJobHandler : GameJobHandler<GameStateProgress, GameUninstallResult>
    {
        private readonly bool _isForceUninstall;
        /// <summary>
        /// When false, the uninstall runs without raising a system notification.
        /// </summary>
        private readonly bool _isShowNoti;
        private readonly string _keepFilePattern;
    }
}
