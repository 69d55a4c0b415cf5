/*
 * Snapshot of a job at one point: its id, game, mode, request type, status and two flags. Mode,
 * request type and flags are read-only after construction, while GameInfo and GameServiceStatus
 * have setters. The job id is stored but has no property here.
 */
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Models;
using ZalvoMex.Services.UpdateSystem;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// A job's status at one point. ignoreWorkingStatus and setIsRunningProcess carry through to
    /// the status manager.
    /// </summary>
    public class GameJobState
    {
        private GameInfo _gameInfo;
        private Formula.Data.GameServices.GameServiceStatus _gameServiceStatus;
        /// <summary>
        /// May be null: the silent installer creates a state with no job id when it adds the game
        /// to the update center.
        /// </summary>
        private readonly string _jobId;
        private readonly UpdateMode _updateMode;
        private readonly UpdateRequestType _updateRequestType;
        private readonly bool _ignoreWorkingStatus;
        private readonly bool _setIsRunningProcess;

        public GameJobState(string jobId, GameInfo gameInfo, UpdateMode updateMode, UpdateRequestType updateRequestType,
            Formula.Data.GameServices.GameServiceStatus gameServiceStatus, bool ignoreWorkingStatus = false, bool setIsRunningProcess = false)
        {
            _jobId = jobId;
            _gameInfo = gameInfo;
            _updateMode = updateMode;
            _updateRequestType = updateRequestType;
            _gameServiceStatus = gameServiceStatus;
            _ignoreWorkingStatus = ignoreWorkingStatus;
            _setIsRunningProcess = setIsRunningProcess;
        }

        public GameInfo GameInfo
        {
            get => _gameInfo;
            // Replaces the game on this same object, so every holder of the state sees the change;
            // no new state is created.
            set => _gameInfo = value;
        }

        public Formula.Data.GameServices.GameServiceStatus GameServiceStatus
        {
            get => _gameServiceStatus;
            // Changing this alters the status that every holder of the object sees.
            set => _gameServiceStatus = value;
        }

        public UpdateMode UpdateMode => _updateMode;

        public UpdateRequestType UpdateRequestType => _updateRequestType;

        public bool IgnoreWorkingStatus => _ignoreWorkingStatus;

        public bool SetIsRunningProcess => _setIsRunningProcess;
    }
}
