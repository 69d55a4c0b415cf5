using Formula.Domain;
using System.Runtime.Serialization;
using ReactiveUI;

namespace ZalvoMex.Models {
    /// <summary>
    /// Launcher wide settings such as language, install path, auto run and close behaviour.
    /// </summary>
    public class GeneralSetting : SettingObject {
        /// <summary>
        /// Folder name kept under this constant, separate from the current install path.
        /// </summary>
        private const string LegacyCompanyFolderName = "PRIRAVIO";
        private AppLanguage _appLanguage;
        private bool _cancelUpdatingGame;
        private CloseButtonAppBehavior _closeButtonAppBehavior;
        private string _gameInstallPath;
        private bool _needClearCache;
        private bool _needClearStorage;
        private bool _runPurpleOn;
        /// <summary>
        /// Key combination kept as a string.
        /// </summary>
        private string _shortcutBossKey;
        private StartGameAppBehavior _startGameAppBehavior;
        private bool _useAutoRun;
        private bool _useAutoRunGame;
        private DownloadSpeedUnit _gameDownloadSpeedUnit;

        [DataMember]
        public AppLanguage AppLanguage { get => _appLanguage; set => this.RaiseAndSetIfChanged(ref _appLanguage, value); }

        [DataMember]
        public string GameInstallPath { get => _gameInstallPath; set => this.RaiseAndSetIfChanged(ref _gameInstallPath, value); }

        /// <summary>
        /// What the window's close button does: to the tray, or the program's exit.
        /// </summary>
        [DataMember]
        public CloseButtonAppBehavior CloseButtonAppBehavior { get => _closeButtonAppBehavior; set => this.RaiseAndSetIfChanged(ref _closeButtonAppBehavior, value); }

        /// <summary>
        /// What the launcher does when a game starts; a launcher sent to the tray comes back when the games close.
        /// </summary>
        [DataMember]
        public StartGameAppBehavior StartGameAppBehavior { get => _startGameAppBehavior; set => this.RaiseAndSetIfChanged(ref _startGameAppBehavior, value); }
    }
}
