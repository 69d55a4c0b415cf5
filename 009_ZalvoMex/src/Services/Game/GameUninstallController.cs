using Formula.Core.Handlers;
using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Services.Infra.Services.Manager;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.ReusableServices;
using Formula.View.Core;
using ZalvoMex.Exceptions;
using ZalvoMex.Models;
using ZalvoMex.Models.Updates;
using ZalvoMex.Services.ServiceProvider;
using System.Windows;
using ZalvoMex.Services.Dialog;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Drives the uninstall flow: confirmation, progress, navigation and the queued request.
    /// </summary>
    public class GameUninstallController : IGameUninstallController
    {
        private readonly IGameChecker _gameChecker;
        private readonly IProgressContextManager _progressContextManager;
        private readonly IDialogMessageService _dialogMessage;
        private readonly INavigateService _navigateService;
        private readonly IMyGameService _myGameService;
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IGameRequestService _gameRequestService;
        /// <summary>
        /// Placeholder token replaced by the game's build in uninstall messages.
        /// </summary>
        private const string GameBuild = "{GameBuild}";
    }
}
