using System;
using System.Collections.Generic;
using System.Windows.Input;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform.Data.Contents;
using Formula.View.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.WebService;

namespace ZalvoMex.ViewModels
{
    public partial class MyGameViewModel : CALVENIXViewModelBase
    {
        private readonly Lazy<IWebContentsController> _webContentsController;
        private readonly Lazy<IGameContext> _gameContext;
        private readonly Lazy<IGameDataService> _lazyGameDataService;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<IMyGameService> _myGameService;
        private readonly Lazy<IGameInfoManager> _gameInfoManager;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<LanguageChangedHandler> _languageChangedHandler;
        private readonly Lazy<IGameUninstallController> _gameUninstallController;
        /// <summary>
        /// Categories are built once when the object is made and never change.
        /// </summary>
        private readonly IReadOnlyDictionary<MyGameCategory, MyGameCategoryItem> _myGameCategoryItems = GenerateMyGameCategoryItems();

        /// <summary>
        /// Set while a game card refreshes so updates do not overlap.
        /// </summary>
        private bool _isCardUpdating = false;
        private GameDataStatus _gameDataStatus;
        /// <summary>
        /// The earlier status, null before the first change, lets the view react only to real
        /// transitions.
        /// </summary>
        private GameDataStatus? _previousGameDataStatus;
        private MyGameCategoryItem _previousCategoryItem;
        /// <summary>
        /// Status of the category last shown; null means it has not been shown yet.
        /// </summary>
        private GameDataStatus? _previousCategoryDataStatus;
        private IReadOnlyList<MyGameCategoryItem> _myGameCategories;
        private MyGameCategoryItem _selectedMyGameCategoryItem;
        private TopBannerItem _bannerItem;

        private readonly ICommand dimItemCommand;
        private readonly ICommand launchWebContentCommand;
        private readonly ICommand multiplayCommand;
        private readonly ICommand multiplayViewCommand;
        private readonly ICommand updateCommand;
    }
}
