using Formula.Core;
using Formula.Core.Handlers;
using Formula.Data;
using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Infra.Services.Manager;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using Formula.Updaters.Data;
using Formula.Infrastructure.Logis.Logis;
using ZalvoMex.Events;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.Updates;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Notifications;
using ZalvoMex.Services.SignIn;
using ZalvoMex.Services.UpdateCenter;
using ZalvoMex.Services.UpdateCenter.Container;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.UI.Pages;
using ZalvoMex.UI.ViewModels;
using ZalvoMex.UI.Views.Commons.Menus.Destructivefix;
using ZalvoMex.UI.Views.Dialogs.Commons;
using ZalvoMex.Utilities;
using System.Windows;
using ZalvoMex.Models.Notifications.Data.Notifications;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Entry point for game actions; it checks state and shows dialogs, then hands jobs to the play
    /// controller.
    /// </summary>
    public sealed class GamePlayManager : IGamePlayManager
    {
        /// <summary>
        /// Dialogs shown when an action is refused or fails.
        /// </summary>
        private readonly IDialogMessageService _dialogMessage;
        private readonly IGameChecker _gameChecker;
        private readonly IGameDataService _gameDataService;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameInfoService _gameInfoService;
        private readonly IGameLogger _gameLogger;
        private readonly IGamePlayController _gamePlayController;
        /// <summary>
        /// Runs the checks that must pass before play begins: policy, files, channel, internet cafe
        /// charge.
        /// </summary>
        private readonly IGamePlayPreparationService _gamePlayPreparationService;
        private readonly IGameRunService _gameRunService;
        private readonly IGameServiceStatusProvider _gameServiceStatusProvider;
        private readonly IGameStatusManager _gameStatusManager;
        private readonly IMyGameService _myGameService;
        private readonly INavigateService _navigateService;
        private readonly ISystemPushMessageService _systemPushMessageService;
        private readonly IUpdateCenterContextSupplier _updateCenterContextSupplier;
    }
}
