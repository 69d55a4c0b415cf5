using System;
using System.Threading.Tasks;
using Formula.Data.Game;
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Handles a game launch job, passing its progress and result to the callbacks of GameJobHandler.
    /// </summary>
    public class GameExecuteJobHandler : GameJobHandler<GameStateProgress, GameStateResult>
    {
        public GameExecuteJobHandler(GameInfo gameInfo, Func<GameJobProgress, Task> progressAction, Func<GameJobState, Task> changeAction,
            Func<GameJobResult, Task> completedAction, Func<GameJobResult, Task> errorAction,
            bool useProgress = true)
            : base(gameInfo, UpdateMode.None, UpdateRequestType.Normal, progressAction, changeAction, completedAction, errorAction, useProgress)
        {
        }
    }
}
