using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;

using Formula.Data.Game;
using Formula.View.Core;
using ReactiveUI;
using ZalvoMex.Models.GameCard;
using ZalvoMex.Services.Game;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.ViewModels
{
    public partial class InstalledGameViewModel : GameCardViewModelBase
    {
        //: 게임 제거 컨트롤러
        private readonly Lazy<IGameUninstallController> _gameUninstallController;

        //: 찜하기 → 실행순 정렬 이용 유도 『1분기』 조건 충족 여부
        private bool _showOpenGameOrderSetting;
        /// <summary>
        /// Command bound from the view.
        /// </summary>
        private readonly ICommand _command;

        public InstalledGameViewModel(Lazy<IGameUninstallController> gameUninstallController)
        {
            _gameUninstallController = gameUninstallController;
            _command = CommandFactory.Create<GameCardItem>((item, ct) => _gameUninstallController.Value.UninstallEosGameAsync(item.GameGroupInfo));
            this.WhenActivated(disposables =>
                Observable.FromEventPattern<EventArgs>(h => MyGameService.OnUpdated += h, h => MyGameService.OnUpdated -= h)
                          .ObserveOn(RxApp.MainThreadScheduler)
                          .Subscribe(_ => UpdateCardItems())
                          .DisposeWith(disposables));
        }

        /// <summary>
        /// Uninstalls the game of an ended card.
        /// </summary>
        public ICommand Command => _command;

        /// <summary>
        /// Every installed game, in the order the user's games are kept; those whose service ended
        /// show as ended.
        /// </summary>
        protected override IEnumerable<GameGroupInfo> OrderedGames => MyGameService.AllInstalledGames;

        public override void OnOpened() => UpdateCardItems();
    }
}
