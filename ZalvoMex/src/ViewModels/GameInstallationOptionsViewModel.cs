using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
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
    public partial class GameInstallationOptionsViewModel : GameInstallationOptionViewModelBase
    {
        /// <summary>
        /// Name of the folder that holds downloaded installer files.
        /// </summary>
        private const string InstallerDownloadFolder = "Installer";
        /// <summary>
        /// Leaves headroom for installation, so 10 GB of installed size needs 13 GB free.
        /// </summary>
        private const double ExtraInstalledSizeMultiple = 1.3;

        private long _installedFullSize;

        /// <summary>
        /// Set when free space is below the required size, which warns the user.
        /// </summary>
        private bool _isLowDiskSpace;

        private bool _isMakeShortcut;

        private UpdateServerConnectStatus _updateServerConnectStatus;

        private string _programName;

        private string _useOfGamesText;

        private string _gameLogo;

        /// <summary>
        /// A new folder's free space is weighed against the game's size at once.
        /// </summary>
        public GameInstallationOptionsViewModel(INavigateService navigateService, IGameInstallService gameInstallService) : base(navigateService, gameInstallService)
        {
            this.WhenAnyValue(x => x.AvailableDiskSize).Subscribe(_ => UpdateIsLowDiskSpace());
        }

        /// <summary>
        /// NoSize until the update server tells the game's full size.
        /// </summary>
        public long InstalledFullSize { get => _installedFullSize; private set => this.RaiseAndSetIfChanged(ref _installedFullSize, value); }

        public bool IsLowDiskSpace { get => _isLowDiskSpace; private set => this.RaiseAndSetIfChanged(ref _isLowDiskSpace, value); }

        public UpdateServerConnectStatus UpdateServerConnectStatus { get => _updateServerConnectStatus; private set => this.RaiseAndSetIfChanged(ref _updateServerConnectStatus, value); }

        public string ProgramName { get => _programName; private set => this.RaiseAndSetIfChanged(ref _programName, value); }

        /// <summary>
        /// The game's own folder is offered; the game's full size is then asked of the update server.
        /// </summary>
        public override void Initialize(GameInfo gameInfo, Action<GameInstallationOptions> confirmInstallationHandler)
        {
            GameInfo = gameInfo;
            GameId = gameInfo.GameId;
            ProgramName = gameInfo.Name;
            ConfirmInstallationHandler = confirmInstallationHandler;
            InstallPath = gameInfo.UpdateInfo?.TargetDirectory;
            InstalledFullSize = GameInstallService.NoSize;
            UpdateServerConnectStatus = UpdateServerConnectStatus.Checking;
            _ = CheckInstalledFullSizeAsync();
        }

        /// <summary>
        /// The options go to the handler only when the size is known and the chosen drive has room for it.
        /// </summary>
        protected override async Task OnConfirmAsync()
        {
            if (UpdateServerConnectStatus != UpdateServerConnectStatus.Success)
            {
                await CheckInstalledFullSizeAsync();
            }

            if (UpdateServerConnectStatus == UpdateServerConnectStatus.Success && !IsLowDiskSpace)
            {
                ConfirmInstallationHandler?.Invoke(new GameInstallationOptions(GameInfo, InstallPath, null, false, 0, true));
            }
        }

        private async Task CheckInstalledFullSizeAsync()
        {
            var size = await GameInstallService.GetInstalledFullSizeWithTimeOutAsync(GameInfo);
            InstalledFullSize = size;
            UpdateServerConnectStatus = size == GameInstallService.NoSize ? UpdateServerConnectStatus.Failed : UpdateServerConnectStatus.Success;
            UpdateIsLowDiskSpace();
        }

        private void UpdateIsLowDiskSpace() =>
            IsLowDiskSpace = InstalledFullSize != GameInstallService.NoSize && AvailableDiskSize != GameInstallService.NoSize && AvailableDiskSize < InstalledFullSize * ExtraInstalledSizeMultiple;
    }
}
