using Formula.Agents.PurpleOn;
using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Updaters.Data;
using ZalvoMex.Enums;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.PolicyValidator.Dialogs;
using ZalvoMex.Services.Constants;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.UpdateSystem;
using ZalvoMex.UI.Views.Dialogs;
using ZalvoMex.UI.Views.Dialogs.GameStates;
using System;
using System.Windows;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Carries out the play checks; each returns false to stop the launch.
    /// </summary>
    public class GamePlayPreparationService : IGamePlayPreparationService
    {
        private readonly IGameDataService _gameDataService;
        private readonly IGameChecker _gameChecker;
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IGameInfoService _gameInfoService;
        private readonly IGameLogger _gameLogger;
        private readonly IGamePlayValidator _gamePlayValidator;
        /// <summary>
        /// Lazy to break the cycle with the play manager, which depends on this service.
        /// </summary>
        private readonly Lazy<IGamePlayManager> _lazyGamePlayManager;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IInternetCafeHandler _internetCafeHandler;
        /// <summary>
        /// Lazy to break a construction cycle with the request service.
        /// </summary>
        private readonly Lazy<IGameRequestService> _gameRequestService;
    }

    /// <summary>
    /// Checks file validity and role-based access for play.
    /// </summary>
    public class GamePlayValidator : IGamePlayValidator
    {
        private readonly ILogHandler _logHandler;
        private readonly IUpdateInfoChecker _updateInfoChecker;
    }
}
