using Formula.Core.Handlers;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.View.Core;
using ZalvoMex.Exceptions;
using ZalvoMex.Models;
using System.Windows;
using ZalvoMex.Services.Dialog;
using ZalvoMex.ViewModels;
using System;
using System.Collections.Generic;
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
        /// Makes the screen that removes the given retired games.
        /// </summary>
        private readonly Func<IEnumerable<GameInfo>, EosGameUninstallViewModel> _eosGameUninstall;
        /// <summary>
        /// Placeholder token replaced by the game's build in uninstall messages.
        /// </summary>
        private const string GameBuild = "{GameBuild}";

        /// <summary>
        /// One dialog service serves both of the fields that hold it.
        /// </summary>
        public GameUninstallController(IGameChecker gameChecker, IProgressContextManager progressContextManager, IDialogMessageService dialogMessageService,
            INavigateService navigateService, IMyGameService myGameService, IGamePlayManager gamePlayManager, IGameRequestService gameRequestService,
            Func<IEnumerable<GameInfo>, EosGameUninstallViewModel> eosGameUninstall)
        {
            _eosGameUninstall = eosGameUninstall;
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
        /// The installed builds of the group whose service has ended are offered for removal on the
        /// EOS uninstall screen over the main shell; done once it closes.
        /// </summary>
        public async Task UninstallEosGameAsync(GameGroupInfo gameGroupInfo)
        {
            var installed = gameGroupInfo.GameInfos.Where(_gameChecker.CheckInstallation).ToArray();
            if (installed.Any())
            {
                var viewModel = _eosGameUninstall(installed);
                _navigateService.ShowAdorner(viewModel);
                await viewModel.Completion.ConfigureAwait(false);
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
