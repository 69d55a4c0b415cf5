/*
 * Returns state job builders, all typed to GameStateProgress and GameStateResult, for installing,
 * uninstalling, updating, checking files and executing a game, each chosen by its context and
 * handler types.
 */
using Formula.States.Configuration;
using ZalvoMex.Services.GameJobs;

namespace ZalvoMex.Services
{
    public interface IGameJobBuilderFactory
    {
        IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameInstallContext context, GameInstallJobHandler handler);

        IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameUninstallContext context, GameUninstallJobHandler handler);

        IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameUpdateContext context, GameUpdateJobHandler handler);

        /// <summary>
        /// Shares GameUpdateContext with the update overload, so the handler's type alone selects
        /// this file-check builder.
        /// </summary>
        IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameUpdateContext context, GameCheckFilesJobHandler handler);

        IStateJobBuilder<GameStateProgress, GameStateResult> Get(GameExecuteContext context, GameExecuteJobHandler handler);

        IStateJobBuilder<GameStateProgress, GameStateResult> GetPurpleBuilder(PurpleUpdateContext context, GameCheckFilesJobHandler handler);
    }
}
