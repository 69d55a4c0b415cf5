using System;
using System.Windows.Input;

using Formula.Data.Game;
using MvvmDialogs;
using ZalvoMex.Core.Domain.Services;
using ZalvoMex.Core.Domain.Services.Generic;
using ZalvoMex.Handlers;
using ZalvoMex.Models;
using ZalvoMex.Models.GameCard;
using ZalvoMex.Services;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.ViewModels.Containers;
using ZalvoMex.ViewModels.OrderSettings;
using ZalvoMex.Views.OrderSettings;
using ZalvoMex.Views.Popups;

using Formula.Domain;
using Formula.Services.Platform;
using Formula.Services.Platform.Data.Contents;
using Formula.Services.Platform.Game;
using ZalvoMex.Core.Constants;
using ZalvoMex.Core.Enums;
using ZalvoMex.Managers;
using ZalvoMex.Services.Setting;
using ZalvoMex.ViewModels.Popups;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.Views.Settings;
using ZalvoMex.Views.Settings.OptionControls;

namespace ZalvoMex.ViewModels
{
    public partial class AllGameViewModel : GameCardViewModelBase
    {
        //: 창 최대화 기준 너비
        private const int MediumWindowWidth = 1462;

        //: 무작위 배너 게임 카드 맥스 카운트
        private const int MaximumRandomGameCount = 3;

        //: 타이틀명의 기본 값2
        private const string DefaultTitleLabel = "AllGamesLabel";

        /// <summary>
        /// Services held in Lazy so each one is created on first use, not when the view model is
        /// built.
        /// </summary>
        private readonly Lazy<INcContentService> _ncContentService;
        private readonly Lazy<Services.WebService.IWebContentsController> _webContentsController;
        private readonly Lazy<IGameDataService> _lazyGameDataService;

        /// <summary>
        /// Random source for picking banner game cards, at most MaximumRandomGameCount of them.
        /// </summary>
        private readonly Random _random;
        private bool _isEventAreaVisible;
        private TopBannerItem _bannerItem;
        /// <summary>
        /// Remembers the last selected game card.
        /// </summary>
        private GameCardItem _previousSelectedGameCardItem;
        private CardItem _selectedCardItem;
        /// <summary>
        /// Recommended games for the banner area; may be empty or null before loading.
        /// </summary>
        private GameGroupInfo[] _recommendGameItems;
        private string _titleLabel;
        /// <summary>
        /// The previous and next background images are kept for the image transition.
        /// </summary>
        private CachedImageItem _previousBackgroundImageItem;
        private CachedImageItem _nextBackgroundImageItem;
        private readonly ICommand _firstCommand;
        private readonly ICommand _secondCommand;
    }
}
