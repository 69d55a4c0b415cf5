using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using ZalvoMex.Data.Game;
using ZalvoMex.Options;
using ZalvoMex.Services.Log;
using ZalvoMex.Services.UpdateSystem;
using Formula.Services.Log.Models.Logis.Params;
using Formula.Data.Game.Constants.Gds;
using Formula.Services.CALVENIXMenu;

namespace ZalvoMex.Services.Install
{
    /// <summary>
    /// Gives installed size and free disk space for game installs.
    /// </summary>
    public class GameInstallService : IGameInstallService
    {
        /// <summary>
        /// Timeout used while reading installed sizes.
        /// </summary>
        private const int DefaultTimeout = 10;
        /// <summary>
        /// The update system is reconnected at most 3 times before giving up.
        /// </summary>
        private const int UpdateSystemReconnectCountLimit = 3;

        private readonly ILogHandler _logHandler;
        private readonly IUpdateInfoChecker _updateInfoChecker;
    }
}
