namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Handles a game launch job, passing its progress and result to the callbacks of GameJobHandler.
    /// </summary>
    public class GameExecuteJobHandler : GameJobHandler<GameStateProgress, GameStateResult>
    {
    }
}
