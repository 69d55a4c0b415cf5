/*
 * Shared base for pages that show game groups as cards. Its services are resolved from Splat's
 * Locator only on first use, so a subclass can be built before they are registered, as long as
 * nothing reads them earlier. Subclasses supply OrderedGames and call UpdateCardItems, which
 * rebuilds the bound collection from it and raises IsCardUpdating around the rebuild. The select
 * command switches the current menu to the card's group id, and the order command opens the
 * game-order settings tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using ZalvoMex.Core.Enums;
using ZalvoMex.Handlers;
using ZalvoMex.Managers;
using ZalvoMex.Models.GameCard;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.SignIn;

using Formula.View.Core;
using ReactiveUI;
using Splat;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.WebService;
using Purple.Services.Menu.Constants;

namespace ZalvoMex.ViewModels.Bases
{
    public abstract class GameCardViewModelBase : CALVENIXViewModelBase
    {
        private readonly Lazy<LanguageChangedHandler> _languageChangedHandler;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<INavigationViewContext> _navigationViewContext;
        private readonly Lazy<IMyGameService> _myGameService;
        private readonly Lazy<IGameInfoManager> _gameInfoManager;

        //: 카드 목록을 바인딩 하기 위한 사본
        private readonly ObservableCollection<CardItem> _cardItems;

        //: 카드 보기 ↔ 간편 보기
        private readonly ICommand _toggleViewModeCommand;

        //: 카드 정렬 설정 화면 전환
        private readonly ICommand _orderSettingCommand;

        //: 여러 게임그룹을 가지는 어플리케이션 아이디
        private string _instanceName;

        //: 게임카드 갱신 여부
        private bool _isCardUpdating;

        //: 파트너스 API 통신 여부
        private bool _isPartnersApiSuccessful;

        /// <summary>
        /// Read again on every UpdateCardItems, so it may change between calls, and a null result
        /// shows no cards.
        /// </summary>
        protected abstract IEnumerable<GameGroupInfo> OrderedGames { get; }

        protected GameCardViewModelBase()
        {
            // Each Lazy calls Locator.Current.GetService at its first Value, not at construction.
            _languageChangedHandler = new Lazy<LanguageChangedHandler>(() => Locator.Current.GetService<LanguageChangedHandler>());
            _logHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
            _navigationViewContext = new Lazy<INavigationViewContext>(() => Locator.Current.GetService<INavigationViewContext>());
            _myGameService = new Lazy<IMyGameService>(() => Locator.Current.GetService<IMyGameService>());
            _gameInfoManager = new Lazy<IGameInfoManager>(() => Locator.Current.GetService<IGameInfoManager>());
            _cardItems = new ObservableCollection<CardItem>();
            _orderSettingCommand = CommandFactory.Create(() => _navigationViewContext.Value.SetCurrentSettingMenu(MenuIds.GameOrder, true));
            // The parameter must be a GameCardItem: any other object makes the cast throw, and
            // null throws as well.
            SelectCardItemCommand = CommandFactory.Create(x => _navigationViewContext.Value.SetCurrentMenu(((GameCardItem)x).GameGroupInfo.GroupId.Value));
        }

        /// <summary>
        /// One collection instance for the object's whole life, cleared and refilled rather than
        /// replaced, so bindings stay attached.
        /// </summary>
        public ObservableCollection<CardItem> CardItems => _cardItems;

        /// <summary>
        /// Opens the settings page on its game order tab.
        /// </summary>
        public ICommand OrderSettingCommand => _orderSettingCommand;

        /// <summary>
        /// A game's card leads to its game menu (the game home), whose id is the game's group.
        /// </summary>
        public ICommand SelectCardItemCommand { get; }

        /// <summary>
        /// UpdateCardItems sets this to true and then false around a synchronous rebuild, so both
        /// changes are raised back to back on the calling thread.
        /// </summary>
        public bool IsCardUpdating { get => _isCardUpdating; set => this.RaiseAndSetIfChanged(ref _isCardUpdating, value); }

        protected IMyGameService MyGameService => _myGameService.Value;

        protected IGameInfoManager GameInfoManager => _gameInfoManager.Value;

        /// <summary>
        /// Shows the games as cards, in the list's order.
        /// </summary>
        protected void UpdateCardItems()
        {
            IsCardUpdating = true;
            // Each Clear and Add raises its own collection change, so a bound view sees the list
            // emptied and then filled one item at a time.
            _cardItems.Clear();
            // OrderedGames is enumerated once, and each game group becomes one GameCardItem in
            // that order.
            foreach (var gameGroupInfo in OrderedGames ?? Enumerable.Empty<GameGroupInfo>())
                _cardItems.Add(new GameCardItem(gameGroupInfo));
            IsCardUpdating = false;
        }
    }
}
