using System;
using System.Windows.Input;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Contents;
using Formula.View.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Menu;
using ZalvoMex.Services.WebService;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Main navigation bar state, with the game, main and top menus and the global nav panel.
    /// </summary>
    public class MainNavigationViewModel : CALVENIXViewModelBase, IMainNavigationViewModel
    {
        private readonly Lazy<IAdvertisementService> _advertisementService;
        private readonly Lazy<MenuStatusHandlerManager> _menuStatusHandlerManager;
        private readonly Lazy<IGameRequestService> _gameRequestService;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IMenuStorageService> _menuStorageService;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<IDimmingNativeService> _dimmingNativeService;
        private readonly Lazy<ISpecialTooltipService> _specialTooltipService;
        private readonly Lazy<IWebContentsController> _webContentsController;

        private NavigationBarMenu _currentGameMenu;

        private PurpleBadgedMenuItem _currentGnbSelectionMenuItem;

        private NavigationBarMenu _currentMainMenu;

        private NavigationBarMenu _currentTopMenu;

        private bool _isPurpleWorksMenuGroupExpanded;

        private bool _isNavigationBarEnabled;

        private bool _isGnbOpened;

        /// <summary>
        /// Bumped each time the panel opens, so work from an older opening can tell it is stale.
        /// </summary>
        private int _gnbOpenedVersion;

        private bool _showGnbToggleRedDot;

        private SpecialTooltipItem _specialTooltipContent;

        private int _talkNotificationCount;

        /// <summary>
        /// Red dot shows while the talk count is above the seen count, for example 5 against 3.
        /// </summary>
        private int _seenTalkNotificationCount;

        /// <summary>
        /// Cleared once the user dismisses the special tooltip so it is not shown again.
        /// </summary>
        private bool _hasUndismissedSpecialTooltip;

        private readonly ICommand toggleGnbCommand;

        private readonly ICommand itemSelectedCommand;

        private readonly IScreen screen;
    }
}
