using Formula.Core;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Install.Executor;
using Formula.Services.Log.Handlers;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateSystem;
using System;
using System.Threading.Tasks;
using Formula.States.Configuration;
using ZalvoMex.Models;
using ZalvoMex.Models.Install;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Job handler for installs. _nextJobFactory builds the job that follows from the result.
    /// </summary>
    public class GameInstallJobHandler : GameJobHandler<GameStateProgress, GameInstallResult>
    {
        private readonly Func<GameJobResult, Task<IStateJobBuilder<GameStateProgress, GameStateResult>>> _nextJobFactory;
        private readonly GameInstallerType _gameInstallerType;
        private readonly GameInstallationOptions _gameInstallationOptions;
    }
}
