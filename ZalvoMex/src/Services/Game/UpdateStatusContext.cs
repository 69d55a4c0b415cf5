/*
 * Holds the bindable status of one game for the UI. Each property setter goes through ReactiveUI's
 * RaiseAndSetIfChanged, which writes the field and raises PropertyChanged only when the value
 * differs. The four Disabled*Type setters also raise their own plain event after the property
 * notification. GameInfo is fixed at construction, while GameId starts from it and can be replaced
 * later. Nothing here computes a status; other code writes these values and listeners react to
 * them.
 */
using System;
using Formula.Core.Types;
using Formula.Data.Game;
using Formula.Data.GameServices;
using ZalvoMex.Helpers;
using ZalvoMex.Models;
using ZalvoMex.Services.SelfUpdate;
using ReactiveUI;

namespace ZalvoMex.Services.Game
{
    /// <summary>
    /// ReactiveUI-backed implementation of IUpdateStatusContext for one GameInfo.
    /// </summary>
    public class UpdateStatusContext : ReactiveObject, IUpdateStatusContext
    {
        private string _tooltipMessage;
        private DisabledInstallType _disabledInstallType;
        private DisabledRunType _disabledRunType;
        private DisabledUpdateType _disabledUpdateType;
        private string _gameId;
        private GamePlayingStatus _gamePlayingStatus;
        private GameServiceStatus _gameServiceStatus;
        private PlayStatus _playStatus;
        private SelfUpdateStatus _selfUpdateStatus;
        private DisabledUninstallType _disabledUninstallType;
        private UpdateMode _updateMode;
        private WindowsVersion? _requireOsVersion;

        // Fields ---------------------------------------------------------------------------------------------------
        private readonly GameInfo _gameInfo;
        private GameServiceStatus _gameCommonStatus;
        private IProgressContext _progressContext;

        public event EventHandler DisabledInstallTypeChanged;
        public event EventHandler DisabledUpdateTypeChanged;
        public event EventHandler DisabledRunTypeChanged;
        public event EventHandler DisabledUninstallTypeChanged;
        // ----------------------------------------------------------------------------------------------------------

        public UpdateStatusContext(GameInfo gameInfo)
        {
            // gameInfo may be null: GameInfo then stays null for the object's life, since it has
            // no setter, and GameId starts null.
            _gameInfo = gameInfo;
            // Copied once, so a later change to GameInfo.GameId does not show here, and setting
            // GameId does not touch GameInfo.
            _gameId = gameInfo?.GameId;
        }

        public GameInfo GameInfo => _gameInfo;

        public string TooltipMessage
        {
            get => _tooltipMessage;
            set => this.RaiseAndSetIfChanged(ref _tooltipMessage, value);
        }

        /// <summary>
        /// Raises DisabledInstallTypeChanged when it changes.
        /// </summary>
        public DisabledInstallType DisabledInstallType
        {
            get => _disabledInstallType;
            set
            {
                // This outer check keeps DisabledInstallTypeChanged from firing when the same
                // value is set again; RaiseAndSetIfChanged alone would only hold back the
                // PropertyChanged notification.
                if (_disabledInstallType != value)
                {
                    this.RaiseAndSetIfChanged(ref _disabledInstallType, value);
                    // Raised after the field is written, so a handler that reads
                    // DisabledInstallType sees the new value.
                    DisabledInstallTypeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Raises DisabledRunTypeChanged when it changes.
        /// </summary>
        public DisabledRunType DisabledRunType
        {
            get => _disabledRunType;
            set
            {
                // Same order as DisabledInstallType: a repeated value raises nothing, and a new
                // one raises PropertyChanged first, then DisabledRunTypeChanged.
                if (_disabledRunType != value)
                {
                    this.RaiseAndSetIfChanged(ref _disabledRunType, value);
                    DisabledRunTypeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Raises DisabledUpdateTypeChanged when it changes.
        /// </summary>
        public DisabledUpdateType DisabledUpdateType
        {
            get => _disabledUpdateType;
            set
            {
                // Same check and order as the other Disabled*Type setters, ending with
                // DisabledUpdateTypeChanged.
                if (_disabledUpdateType != value)
                {
                    this.RaiseAndSetIfChanged(ref _disabledUpdateType, value);
                    DisabledUpdateTypeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string GameId
        {
            get => _gameId;
            set => this.RaiseAndSetIfChanged(ref _gameId, value);
        }

        public GamePlayingStatus GamePlayingStatus
        {
            get => _gamePlayingStatus;
            set => this.RaiseAndSetIfChanged(ref _gamePlayingStatus, value);
        }

        public GameServiceStatus GameServiceStatus
        {
            get => _gameServiceStatus;
            set => this.RaiseAndSetIfChanged(ref _gameServiceStatus, value);
        }

        public PlayStatus PlayStatus
        {
            get => _playStatus;
            set => this.RaiseAndSetIfChanged(ref _playStatus, value);
        }

        public SelfUpdateStatus SelfUpdateStatus
        {
            get => _selfUpdateStatus;
            set => this.RaiseAndSetIfChanged(ref _selfUpdateStatus, value);
        }

        /// <summary>
        /// Raises DisabledUninstallTypeChanged when it changes.
        /// </summary>
        public DisabledUninstallType DisabledUninstallType
        {
            get => _disabledUninstallType;
            set
            {
                // Same check and order as the other Disabled*Type setters, ending with
                // DisabledUninstallTypeChanged.
                if (_disabledUninstallType != value)
                {
                    this.RaiseAndSetIfChanged(ref _disabledUninstallType, value);
                    DisabledUninstallTypeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public UpdateMode UpdateMode
        {
            get => _updateMode;
            set => this.RaiseAndSetIfChanged(ref _updateMode, value);
        }

        public WindowsVersion? RequireOSVersion
        {
            get => _requireOsVersion;
            // The nullable values are compared as a whole, so going from null to a version, or
            // back to null, notifies.
            set => this.RaiseAndSetIfChanged(ref _requireOsVersion, value);
        }

        public GameServiceStatus GameCommonStatus
        {
            get => _gameCommonStatus;
            set => this.RaiseAndSetIfChanged(ref _gameCommonStatus, value);
        }

        public IProgressContext ProgressContext
        {
            get => _progressContext;
            // Only replacing the progress context notifies here; changes made inside the progress
            // object do not raise PropertyChanged on this class.
            set => this.RaiseAndSetIfChanged(ref _progressContext, value);
        }
    }
}
