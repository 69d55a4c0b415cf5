using Formula.Data.GameServices;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Final state of a job, with the inner state result attached.
    /// </summary>
    public class GameJobResult : GameJobState
    {
        private readonly GameStateResult _gameStateResult;
    }
}
