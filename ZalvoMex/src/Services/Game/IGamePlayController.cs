/*
 * Contract for driving game jobs, each with its own job handler: install, uninstall, update, file
 * check and run, with cancel, pause and resume per game. The cancel-all calls return the build ids
 * they touched, and StartAsync and StopAsync start and stop the controller.
 */
using Formula.Data.Game;
using Formula.Services.Platform.Data;
using Formula.States.Configuration;
using Formula.Updaters.Data;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.GameJobs;
using System;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Game
{
    public interface IGamePlayController
    {
        Task InstallAsync(GameInfo gameInfo, GameInstallJobHandler handler);
        Task UninstallAsync(GameInfo gameInfo, GameUninstallJobHandler handler);
        Task UpdateAsync(GameInfo gameInfo, GameUpdateJobHandler handler);
        /// <summary>
        /// Gives the update as a job builder, typed with game state progress and result, rather
        /// than running it.
        /// </summary>
        IStateJobBuilder<GameStateProgress, GameStateResult> CreateUpdateJobBuilder(GameInfo gameInfo, GameUpdateJobHandler handler);
        Task CheckFilesAsync(GameInfo gameInfo, GameCheckFilesJobHandler handler);
        Task CancelUpdateAsync(GameInfo gameInfo);
        Task CancelCheckFilesAsync(GameInfo gameInfo);
        Task PauseUpdateAsync(GameInfo gameInfo);
        Task ResumeUpdateAsync(GameInfo gameInfo);
        Task CancelInstallAsync(GameInfo gameInfo);
        Task RunAsync(GameInfo gameInfo, GameUser gameUser, GameExeFileInfo gameExeFileInfo, GameExecuteJobHandler handler, AppConfigPurpleDataResult purpleResult, Func<Task> processModuleUpdateTask);
        Task<BuildId[]> CancelAllAsync();
        Task<BuildId[]> CancelAllPendingAsync();
        Task StartAsync();
        Task StopAsync();
    }
}
