using ZalvoMex.Models;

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
    }
}
