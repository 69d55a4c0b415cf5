/*
 * Progress record passed from processors to job handlers. The progress status, service status and
 * both flags have setters, so a report can be adjusted after it is created; the type, counts and
 * percentage are fixed by the constructor. The parameterless constructor satisfies the new()
 * constraint of the job handlers and leaves every value at its default.
 */
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.States.Data;
using Formula.Updaters.Data;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Job progress with download, moved-data and patching figures and the status to apply.
    /// </summary>
    public class GameStateProgress : StateProgress
    {
        private GameProgressStatus _gameProgressStatus;
        private readonly UpdateProgressInfo _updateProgressInfo;
        private readonly UpdateProgressType _updateProgressType;
        /// <summary>
        /// The percentage the constructor receives; for example, the silent installer passes count
        /// times 100 divided by total.
        /// </summary>
        private readonly int _download;
        private readonly int _movedDataSize;
        private readonly int _patching;
        private Formula.Data.GameServices.GameServiceStatus _gameServiceStatus;
        /// <summary>
        /// When true, GameJobHandler marks the job's state and result with IgnoreWorkingStatus,
        /// even if the handler was created without that flag.
        /// </summary>
        private bool _ignoreWorkingStatus;
        /// <summary>
        /// GameJobHandler copies this from the progress into the job's state and, through the last
        /// progress, into its result.
        /// </summary>
        private bool _setIsRunningProcess;

        public GameStateProgress()
        {
        }

        /// <summary>
        /// download is a percentage of its phase.
        /// </summary>
        public GameStateProgress(GameProgressStatus gameProgressStatus, GameServiceStatus gameServiceStatus, UpdateProgressType updateProgressType,
            UpdateProgressInfo updateProgressInfo = null, int download = 0)
        {
            _gameProgressStatus = gameProgressStatus;
            _gameServiceStatus = gameServiceStatus;
            _updateProgressType = updateProgressType;
            _updateProgressInfo = updateProgressInfo;
            _download = download;
        }

        public GameProgressStatus GameProgressStatus
        {
            get => _gameProgressStatus;
            set => _gameProgressStatus = value;
        }

        public UpdateProgressInfo UpdateProgressInfo => _updateProgressInfo;

        public UpdateProgressType UpdateProgressType => _updateProgressType;

        public int Download => _download;

        public GameServiceStatus GameServiceStatus
        {
            get => _gameServiceStatus;
            set => _gameServiceStatus = value;
        }

        public bool IgnoreWorkingStatus
        {
            get => _ignoreWorkingStatus;
            set => _ignoreWorkingStatus = value;
        }

        public bool SetIsRunningProcess
        {
            get => _setIsRunningProcess;
            set => _setIsRunningProcess = value;
        }
    }
}
