using System;
using System.Threading.Tasks;
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Handles an update job, passing its progress and result to the callbacks of GameJobHandler.
    /// </summary>
    public class GameUpdateJobHandler : GameJobHandler<GameStateProgress, GameStateResult>
    {
        public GameUpdateJobHandler(GameInfo gameInfo, UpdateRequestType updateRequestType, Func<GameJobProgress, Task> progressAction, Func<GameJobState, Task> changeAction,
            Func<GameJobResult, Task> completedAction, Func<GameJobResult, Task> errorAction,
            bool useProgress = true, bool ignoreWorkingStatus = false)
            : base(gameInfo, UpdateMode.Update, updateRequestType, progressAction, changeAction, completedAction, errorAction, useProgress, ignoreWorkingStatus)
        {
        }
    }
}
