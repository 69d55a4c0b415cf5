/*
 * Backs a game's settings panel. It keeps the injected game checker, contents controller, play
 * manager, progress context manager and self-update context, and declares the state the panel
 * works with: the update status context, language and play-mode choices, alarm and game settings,
 * and install, cloud save and file-check flags. The log handler is not injected; it is resolved
 * lazily from Splat's locator the first time it is read.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using DynamicData.Binding;
using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using Splat;

namespace ZalvoMex.ViewModels
{
    public class GameSettingViewModel : CALVENIXViewModelBase
    {
        private readonly IGameChecker _gameChecker;
        private readonly IGameContentsController _gameContentsController;
        private readonly IGamePlayManager _gamePlayManager;
        private readonly IProgressContextManager _progressContextManager;
        private readonly SelfUpdateContext _selfUpdateContext;

        private readonly Lazy<ILogHandler> _lazyLogHandler;

        /// <summary>
        /// The five services are stored as given; nothing is loaded or subscribed at construction.
        /// </summary>
        public GameSettingViewModel(IGameChecker gameChecker, IGameContentsController gameContentsController, IGamePlayManager gamePlayManager,
                                    IProgressContextManager progressContextManager, SelfUpdateContext selfUpdateContext)
        {
            _gameChecker = gameChecker;
            _gameContentsController = gameContentsController;
            _gamePlayManager = gamePlayManager;
            _progressContextManager = progressContextManager;
            _selfUpdateContext = selfUpdateContext;
            // The lookup in Locator.Current is deferred until Value is first read, so building
            // this view model does not need the log handler to be registered yet.
            _lazyLogHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
        }

        /// <summary>
        /// The same kind of per-build context that the progress context manager hands out in
        /// GameProgressViewModel.
        /// </summary>
        private IUpdateStatusContext _updateStatusContext;

        private bool _canChangeGamePlayModes;

        private bool _canChangeTextLanguage;

        private bool _canChangeVoiceLanguage;

        private bool _canSelectGamePlayModes;

        private bool _canSelectTextLanguage;

        private bool _canSelectVoiceLanguage;

        private bool _canEdit;

        private bool _canUninstall;

        private string _gameLanguageTooltipMessage;

        /// <summary>
        /// Play modes, each wrapped with a selected flag for the panel's list.
        /// </summary>
        private IObservableCollection<SelectableItem<GamePlayMode>> _gamePlayMode;

        /// <summary>
        /// Text languages, each with a selected flag; the voice languages below follow the same
        /// shape.
        /// </summary>
        private IObservableCollection<SelectableItem<AppLanguage>> _gameTextLanguages;

        private IObservableCollection<SelectableItem<AppLanguage>> _gameVoiceLanguages;

        private GameSetting _setting;

        private AlarmSetting _alarmSetting;

        private bool _isAutoUpdateEnable;

        private bool _canCloudSave;

        private bool _isInstalled;

        private bool _isShowInternetCafeToolTip;

        private GameLanguageSupportType _gameLanguageSupportType;

        private bool _canCheckFiles;

        private GameInfo _gameInfo;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand testOpenNotificationCenterCommand;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand testOpenSelfUpdateCommand;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand setGamePlayModeCommand;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand setGameTextLanguageCommand;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand setGameVoiceLanguageCommand;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly GameSettingHandler gameSettingHandler;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand cancelCoLocationCommand;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand coLocationDetailViewCommand;

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private readonly ICommand coLocationCommand;
    }
}
