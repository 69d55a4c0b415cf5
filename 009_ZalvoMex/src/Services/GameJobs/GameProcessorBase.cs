using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using Formula.States.Jobs;
using ZalvoMex.Models.Install;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.Services.UpdateSystem.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Base processor for game jobs; the context must derive from GameJobContext.
    /// </summary>
    public abstract class GameProcessorBase<TUserContext, TProgress, TResult> :
        ContextProcessorBase<TUserContext, TProgress, TResult>
        where TUserContext : GameJobContext
        where TProgress : GameStateProgress, new()
        where TResult : GameStateResult, new()
    {
        private readonly ILogHandler _logHandler;

        private GameInfo _gameInfo;
    }
}
