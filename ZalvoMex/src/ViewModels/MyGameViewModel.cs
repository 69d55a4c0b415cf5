/*
 * Shows the user's games by category (installed, purchased, testing), with a load state for the
 * category picked and a top banner. Category items are built once and kept in a dictionary, and
 * the same items fill MyGameCategories. OnOpened follows the service's status change events and
 * seeds each category with the status it holds now. UpdateCategory writes each status to its item,
 * loads the games when a category is loaded, and mirrors the status to GameDataStatus when that
 * category is the one shown. OnClosed ends the following.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using ReactiveUI;
using ZalvoMex.Events;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameCard;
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

        /// <summary>
        /// The service's category changes, followed while the view is open.
        /// </summary>
        private IDisposable _statusSubscription;

        public MyGameViewModel(Lazy<IWebContentsController> webContentsController, Lazy<IGameContext> gameContext, Lazy<IGameDataService> gameDataService,
                               Lazy<INavigationViewContext> navigationViewContext, Lazy<IMyGameService> myGameService, Lazy<IGameInfoManager> gameInfoManager,
                               Lazy<ILogHandler> logHandler, Lazy<LanguageChangedHandler> languageChangedHandler, Lazy<IGameUninstallController> gameUninstallController)
        {
            _webContentsController = webContentsController;
            _gameContext = gameContext;
            _lazyGameDataService = gameDataService;
            _navigationViewContext = navigationViewContext;
            _myGameService = myGameService;
            _gameInfoManager = gameInfoManager;
            _logHandler = logHandler;
            _languageChangedHandler = languageChangedHandler;
            _gameUninstallController = gameUninstallController;
            // The list holds the dictionary's own item objects, so statuses written by
            // UpdateCategory show in the items the view lists.
            _myGameCategories = _myGameCategoryItems.Values.ToList();
            // The parameter must be a GameCardItem; the current menu is set to its group id.
            SelectCardItemCommand = CommandFactory.Create(x => _navigationViewContext.Value.SetCurrentMenu(((GameCardItem)x).GameGroupInfo.GroupId.Value));
        }

        /// <summary>
        /// A game's card leads to its game menu (the game home), whose id is the game's group.
        /// </summary>
        public ICommand SelectCardItemCommand { get; }

        public IReadOnlyList<MyGameCategoryItem> MyGameCategories => _myGameCategories;

        public MyGameCategoryItem SelectedMyGameCategoryItem
        {
            get => _selectedMyGameCategoryItem;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedMyGameCategoryItem, value);
                // A category's stored status becomes the shown status as soon as it is picked; no
                // category gives Idle.
                GameDataStatus = value?.CategoryDataStatus ?? GameDataStatus.Idle;
            }
        }

        /// <summary>
        /// The load state of the category shown.
        /// </summary>
        public GameDataStatus GameDataStatus
        {
            get => _gameDataStatus;
            private set => this.RaiseAndSetIfChanged(ref _gameDataStatus, value);
        }

        public TopBannerItem BannerItem { get => _bannerItem; private set => this.RaiseAndSetIfChanged(ref _bannerItem, value); }

        /// <summary>
        /// Shows each category's games as the service holds them now, follows their changes, and
        /// fetches the top banner.
        /// </summary>
        public override async void OnOpened()
        {
            // A second opening without a close would otherwise leave two handlers, each updating
            // the categories.
            _statusSubscription?.Dispose();
            // The service's events are handled on the main thread scheduler. The handler is
            // attached before the current statuses are read below, so a change raised in between
            // is still applied and the newer status wins.
            _statusSubscription = Observable.FromEventPattern<MyGameDataStatusChangedEventArgs>(h => _myGameService.Value.MyGameDataStatusChanged += h,
                                                                                                 h => _myGameService.Value.MyGameDataStatusChanged -= h)
                                            .ObserveOn(RxApp.MainThreadScheduler)
                                            .Subscribe(x => UpdateCategory(x.EventArgs.Category, x.EventArgs.Status));
            var myGameService = _myGameService.Value;
            UpdateCategory(MyGameCategory.InstalledGames, myGameService.InstalledGamesStatus);
            // The played category is seeded with the purchase status, the same service data
            // GetGames reads for it.
            UpdateCategory(MyGameCategory.PlayGames, myGameService.PurchaseGamesStatus);
            UpdateCategory(MyGameCategory.TestingGames, myGameService.TestingGamesStatus);
            // Reopening keeps the category picked before; the first opening picks the first item,
            // and the setter copies its status.
            SelectedMyGameCategoryItem = SelectedMyGameCategoryItem ?? _myGameCategories.First();
            try
            {
                // A failure is caught here because, in an async void method, no caller can observe
                // it; the error is logged and BannerItem keeps its last value.
                BannerItem = await myGameService.GetTopBannerItemAsync();
            }
            catch (Exception e)
            {
                _logHandler.Value.WriteError($"The top banner could not be fetched: {e}");
            }
        }

        public override void OnClosed()
        {
            // Cleared so the next OnOpened starts from no subscription.
            _statusSubscription?.Dispose();
            _statusSubscription = null;
        }

        /// <summary>
        /// The categories the user's games service reports: installed, purchased (played) and in
        /// testing.
        /// </summary>
        private static IReadOnlyDictionary<MyGameCategory, MyGameCategoryItem> GenerateMyGameCategoryItems() =>
            new[] { MyGameCategory.InstalledGames, MyGameCategory.PlayGames, MyGameCategory.TestingGames }
                .ToDictionary(x => x, x => new MyGameCategoryItem(x));

        private void UpdateCategory(MyGameCategory category, GameDataStatus status)
        {
            // A category outside the three built ones is ignored.
            if (!_myGameCategoryItems.TryGetValue(category, out var item))
                return;

            // The status is stored even for a category not shown, so picking it later shows the
            // right state.
            item.CategoryDataStatus = status;
            // The games are replaced only on Loaded. On any other status the item keeps the games
            // it last had, so a reload still lists the old ones until Loaded arrives.
            if (status == GameDataStatus.Loaded)
                item.GameGroupInfos = GetGames(category);
            // This compares references with the picked item, so only the shown category drives
            // GameDataStatus.
            if (item == _selectedMyGameCategoryItem)
                GameDataStatus = status;
        }

        private IReadOnlyCollection<GameGroupInfo> GetGames(MyGameCategory category)
        {
            var myGameService = _myGameService.Value;
            switch (category)
            {
                case MyGameCategory.InstalledGames:
                    return myGameService.AllInstalledGames;
                case MyGameCategory.PlayGames:
                    return myGameService.PurchaseGames;
                // The default branch serves TestingGames and any other category; UpdateCategory
                // only calls this for the three built ones.
                default:
                    return myGameService.TestingGames;
            }
        }
    }
}
