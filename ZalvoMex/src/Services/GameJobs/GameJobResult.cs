/*
 * Extends a job state with the job's final GameStateResult, so a completion or error handler gets
 * the job's identity, last status and flags together with the outcome. Both optional flags default
 * to false and pass straight to GameJobState.
 */
using Formula.Data.GameServices;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Final state of a job, with the inner state result attached.
    /// </summary>
    public class GameJobResult : GameJobState
    {
        private readonly GameStateResult _gameStateResult;

        public GameJobResult(string jobId, Formula.Data.Game.GameInfo gameInfo, ZalvoMex.Models.UpdateMode updateMode, ZalvoMex.Models.UpdateRequestType updateRequestType,
            GameServiceStatus gameServiceStatus, GameStateResult gameStateResult, bool ignoreWorkingStatus = false, bool setIsRunningProcess = false)
            : base(jobId, gameInfo, updateMode, updateRequestType, gameServiceStatus, ignoreWorkingStatus, setIsRunningProcess)
        {
            _gameStateResult = gameStateResult;
        }

        public GameStateResult GameStateResult => _gameStateResult;
    }
}
