/*
 * Holds an uninstall job's options. It passes the game, UpdateMode.None, UpdateRequestType.Normal
 * and the progress, state, completion and error callbacks to the generic job handler base.
 */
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

        /// <summary>
        /// The force, notification and keep-file options are fixed here. The four callbacks each
        /// take the job's progress, state, completed result or error result and return a task.
        /// </summary>
        public GameUninstallJobHandler(GameInfo gameInfo, bool isForceUninstall, bool isShowNoti, string keepFilePattern,
            System.Func<GameJobProgress, System.Threading.Tasks.Task> progressAction, System.Func<GameJobState, System.Threading.Tasks.Task> changeAction,
            System.Func<GameJobResult, System.Threading.Tasks.Task> completedAction, System.Func<GameJobResult, System.Threading.Tasks.Task> errorAction)
            : base(gameInfo, ZalvoMex.Models.UpdateMode.None, ZalvoMex.Models.UpdateRequestType.Normal, progressAction, changeAction, completedAction, errorAction)
        {
            _isForceUninstall = isForceUninstall;
            _isShowNoti = isShowNoti;
            _keepFilePattern = keepFilePattern;
        }

        public bool IsForceUninstall => _isForceUninstall;

        public string KeepFilePattern => _keepFilePattern;
    }
}
