using Formula.Core;
using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Updaters.Data;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Models.Updates;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Constants;
using ZalvoMex.Services.UpdateSystem;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Answers whether games are installed, playing, uninstalling or in need of an update.
    /// </summary>
    public class GameChecker : IGameChecker
    {
        private readonly IGamePlayMonitor _gamePlayMonitor;
        private readonly ILogHandler _logHandler;
        private readonly IPurpleZoneAgentService _purpleZoneAgentService;
        private readonly IGameUninstallRegistryService _gameUninstallRegistryService;
        private readonly IGameInfoService _gameInfoService;
        private readonly IAppServiceContainer _appServiceContainer;
        /// <summary>
        /// Used to compare local and latest global versions.
        /// </summary>
        private readonly IUpdateInfoChecker _updateInfoChecker;
    }
}
