/*
 * Wraps one GameStateProgress with the identity of the job that produced it: the game, mode,
 * request type and a global update version. The values are fixed at construction and are only read
 * afterwards. The job id is stored with the rest but has no property here.
 */
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Models;
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Progress event for one job, tagged with its job id, mode, request type and global update
    /// version.
    /// </summary>
    public class GameJobProgress
    {
        private readonly GameInfo _gameInfo;
        private readonly int _globalUpdateVersion;
        private readonly GameStateProgress _innerProgress;
        private readonly string _jobId;
        private readonly UpdateMode _updateMode;
        private readonly UpdateRequestType _updateRequestType;

        public GameJobProgress(string jobId, GameInfo gameInfo, UpdateMode updateMode, UpdateRequestType updateRequestType, int globalUpdateVersion, GameStateProgress innerProgress)
        {
            _jobId = jobId;
            _gameInfo = gameInfo;
            _updateMode = updateMode;
            _updateRequestType = updateRequestType;
            _globalUpdateVersion = globalUpdateVersion;
            _innerProgress = innerProgress;
        }

        public GameInfo GameInfo => _gameInfo;

        public UpdateMode UpdateMode => _updateMode;

        public UpdateRequestType UpdateRequestType => _updateRequestType;

        /// <summary>
        /// GameJobHandler fills this from the progress's UpdateProgressInfo.GlobalVersion, or 0
        /// when that is absent.
        /// </summary>
        public int GlobalUpdateVersion => _globalUpdateVersion;

        public GameStateProgress InnerProgress => _innerProgress;
    }
}
