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
    }
}
