namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Handles a file check job, passing its progress and result to the callbacks of GameJobHandler.
    /// </summary>
    public class GameCheckFilesJobHandler : GameJobHandler<GameStateProgress, GameStateResult>
    {
    }
}
