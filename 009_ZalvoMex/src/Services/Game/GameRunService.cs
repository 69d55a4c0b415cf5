using Formula.Core.Handlers;
using Formula.Data.Common.Game;
using Formula.Data.Game;
using Formula.Services.Infra.Services.Manager;
using Formula.Services.Log.Handlers;
using Formula.Updaters.Data;
using Formula.View.Core;
using ZalvoMex.Exceptions;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.Updates;
using ZalvoMex.Services.Constants;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.UI.Models;
using System;
using System.Windows;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Logging;
using ZalvoMex.Services.Modules;
using ZalvoMex.Services.Script;
using ZalvoMex.Services.UpdateSystem;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// Runs a game once preparation, maintenance, module and package checks pass.
    /// </summary>
    public sealed class GameRunService : IGameRunService
    {
        private readonly AppSettingProcessor _appSettingProcessor;
        private readonly ICloudFileSyncController _cloudFileSyncController;
        private readonly IDialogMessageService _dialogMessage;
        private readonly IGameInfoManager _gameInfoManager;
        private readonly IGameDataService _gameDataService;
        private readonly IGameLogger _gameLogger;
        private readonly IGamePlayController _gamePlayController;
        private readonly IGamePlayPreparationService _gamePlayPreparationService;
        private readonly IGameServiceStatusProvider _gameServiceStatusProvider;
        private readonly IGameStatusManager _gameStatusManager;
        private readonly IGameUserContext _gameUserContext;
        private readonly IMaintenanceHandler _maintenanceHandler;
        private readonly IModuleService _moduleService;
        private readonly INavigateService _navigateService;
        private readonly IPurpleScriptService _purpleScriptService;
        private readonly IRequirementPackageService _requirementPackageService;
        private readonly IUpdateInfoChecker _updateInfoChecker;
        /// <summary>
        /// Upper bound on waiting for the process module update before running.
        /// </summary>
        public static readonly TimeSpan ProcessModuleUpdateTimeout;
    }
}
