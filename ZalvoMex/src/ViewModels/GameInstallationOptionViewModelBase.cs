/*
 * Base for dialogs where the user picks an install folder. It holds the chosen path, the free
 * space on that path's drive, the game id and info, and commands to copy the path and to confirm.
 * Subclasses implement Initialize, which fills these and stores the confirm handler, and
 * OnConfirmAsync, which ConfirmCommand runs. Setting InstallPath asks the install service for free
 * space, and a null or empty path gives its NoSize value instead.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Formula.Data.Game;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services.Install;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// 게임 설치 위치 사용자를 입력 받기 위한 뷰모델입니다.
    /// </summary>
    public abstract class GameInstallationOptionViewModelBase : CALVENIXViewModelBase
    {
        private string _installPath;
        private string _downloadFolder;
        private long _availableDiskSize;
        private Action<GameInstallationOptions> _confirmInstallationHandler;
        private string _gameId;

        private readonly ICommand copyPathCommand;
        private readonly ICommand confirmCommand;
        private readonly ICommand cancelCommand;

        private GameInfo _gameInfo;
        private readonly INavigateService _navigateService;
        private readonly IGameInstallService _gameInstallService;

        protected GameInstallationOptionViewModelBase(INavigateService navigateService, IGameInstallService gameInstallService)
        {
            _navigateService = navigateService;
            _gameInstallService = gameInstallService;
            // A null path is copied as an empty string because Clipboard.SetText does not accept
            // null.
            copyPathCommand = CommandFactory.Create(() => System.Windows.Clipboard.SetText(InstallPath ?? string.Empty));
            // The confirm command only forwards to the subclass's OnConfirmAsync.
            confirmCommand = CommandFactory.Create(ct => OnConfirmAsync());
        }

        /// <summary>
        /// Setting the path reads the free space of its drive anew.
        /// </summary>
        public string InstallPath
        {
            get => _installPath;
            set
            {
                this.RaiseAndSetIfChanged(ref _installPath, value);
                // This runs on every set, even when the path is unchanged, so the free space is
                // re-read each time.
                AvailableDiskSize = string.IsNullOrEmpty(value) ? _gameInstallService.NoSize : _gameInstallService.GetAvailableDiskSize(value);
            }
        }

        public long AvailableDiskSize { get => _availableDiskSize; private set => this.RaiseAndSetIfChanged(ref _availableDiskSize, value); }

        public string GameId { get => _gameId; protected set => this.RaiseAndSetIfChanged(ref _gameId, value); }

        public GameInfo GameInfo { get => _gameInfo; protected set => this.RaiseAndSetIfChanged(ref _gameInfo, value); }

        public ICommand CopyPathCommand => copyPathCommand;

        public ICommand ConfirmCommand => confirmCommand;

        protected IGameInstallService GameInstallService => _gameInstallService;

        /// <summary>
        /// Set by Initialize; called with the options the user confirmed.
        /// </summary>
        protected Action<GameInstallationOptions> ConfirmInstallationHandler { get => _confirmInstallationHandler; set => _confirmInstallationHandler = value; }

        /// <summary>
        /// Implementations are expected to set GameInfo, GameId, InstallPath and
        /// ConfirmInstallationHandler from the arguments.
        /// </summary>
        public abstract void Initialize(GameInfo gameInfo, Action<GameInstallationOptions> confirmInstallationHandler);

        protected abstract Task OnConfirmAsync();
    }
}
