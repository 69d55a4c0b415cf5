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
        private readonly string _jobId;
        private readonly UpdateMode _updateMode;
        private readonly UpdateRequestType _updateRequestType;
        private readonly bool _ignoreWorkingStatus;
        private readonly bool _setIsRunningProcess;
    }
}
