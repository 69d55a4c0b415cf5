using ZalvoMex.Constants;
using ZalvoMex.Data.Game;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Log;
using System.Runtime.CompilerServices;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Data.Game;
using Formula.Data.Game.Constants.Gds;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Services.Dialog;
using Formula.Services.CALVENIXMenu;

namespace ZalvoMex.Services.Install
{
    /// <summary>
    /// Reserves installs, uses dialogs to confirm with the user and records the result in logs.
    /// </summary>
    public class ReservedInstallationService : IReservedInstallationService
    {
        private readonly IDialogMessageService _dialogMessageService;
        /// <summary>
        /// Used to see whether a game is already installed before it is reserved.
        /// </summary>
        private readonly IGameChecker _gameChecker;
        private readonly IGameDataService _gameDataService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly ILogDHandler _logDHandler;
        private readonly ILogHandler _logHandler;
    }
}
