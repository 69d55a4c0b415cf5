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
    }
}
