namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Handles an update job, passing its progress and result to the callbacks of GameJobHandler.
    /// </summary>
    public class GameUpdateJobHandler : GameJobHandler<GameStateProgress, GameStateResult>
    {
    }
}
