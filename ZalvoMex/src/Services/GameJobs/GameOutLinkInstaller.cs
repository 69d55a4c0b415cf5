/*
 * Install processor over GameInstallContext that reports GameStateProgress and yields a
 * GameInstallResult. Its state is a game checker, log properties, update parameters, a handler
 * manager and a global version number.
 */
using Formula.Core;
using Formula.Core.Executors;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Domains;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.Install;
using ZalvoMex.Models.SoldierContents;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Install;
using ZalvoMex.Services.UpdateCenter;

namespace ZalvoMex.Services.GameJobs
{
    public class GameOutLinkInstaller : GameProcessorBase<GameInstallContext, GameStateProgress, GameInstallResult>
    {
        private readonly IGameChecker _gameChecker;
        /// <summary>
        /// Not readonly, so unlike the checker these fields can change after construction.
        /// </summary>
        private StringProps _commonProps;
        private GameUpdateParams _gameUpdateParams;
        private readonly Handlers.IAppsFlyerHandlerManager _appsFlyerHandlerManager;
        private int _updateGlobalVersion;
    }
}
