using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.View.Core;
using ZalvoMex.Exceptions;
using ZalvoMex.Models;
using System.Windows;
using ZalvoMex.Services.Dialog;
using System.Linq;
using System.Threading.Tasks;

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

        /// <summary>
        /// One dialog service serves both of the fields that hold it.
        /// </summary>
        public GameUninstallController(IGameChecker gameChecker, IProgressContextManager progressContextManager, IDialogMessageService dialogMessageService,
            INavigateService navigateService, IMyGameService myGameService, IGamePlayManager gamePlayManager, IGameRequestService gameRequestService)
        {
            _gameChecker = gameChecker;
            _progressContextManager = progressContextManager;
            _dialogMessage = dialogMessageService;
            _navigateService = navigateService;
            _myGameService = myGameService;
            _dialogMessageService = dialogMessageService;
            _gamePlayManager = gamePlayManager;
            _gameRequestService = gameRequestService;
        }

        /// <summary>
        /// Each installed build of the group whose service has ended is offered for removal.
        /// </summary>
        public async Task UninstallEosGameAsync(GameGroupInfo gameGroupInfo)
        {
            foreach (var gameInfo in gameGroupInfo.GameInfos.Where(_gameChecker.CheckInstallation))
            {
                await UninstallEosGameAsync(gameInfo).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The user confirms; the build is then removed through the play manager.
        /// </summary>
        public async Task UninstallEosGameAsync(GameInfo gameInfo)
        {
            var message = $"The service of {GameBuild} has ended. Remove it from this PC?".Replace(GameBuild, gameInfo.Name ?? gameInfo.GameId);
            if (await _dialogMessageService.ShowDialogMessageAsync(message, "Remove", "Cancel").ConfigureAwait(false) == true)
            {
                await _gamePlayManager.UninstallGameAsync(gameInfo).ConfigureAwait(false);
            }
        }
    }
}
