using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ZalvoMex.Controls;
using ZalvoMex.Managers;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// All games view; the background image margin and height change with window width steps of
    /// 2762, 2122, 1642 and 1462.
    /// </summary>
    public partial class AllGameView : AllGameViewBase
    {
        //: window창 사이즈에 따라 게임카드가 보이는 화면의 width가 MaxOrOverWindowWidth사이즈로 보일 때 이미지의 여백
        private const int MaxOrOverWindowWidth = 2762;

        //: window창 사이즈에 따라 게임카드가 보이는 화면의 width가 JumboWindowWidth사이즈로 보일 때 이미지의 여백
        private const int JumboWindowWidth = 2122;

        //: window창 사이즈에 따라 게임카드가 보이는 화면의 width가 GiantWindowWidth사이즈로 보일 때 이미지의 여백
        private const int GiantWindowWidth = 1642;

        //: window창 사이즈에 따라 게임카드가 보이는 화면의 width가 LargeWindowWidth사이즈로 보일 때 이미지의 여백
        private const int LargeWindowWidth = 1462;

        //: MaxOrOverWindowWidth사이즈로 보일 때 배경 이미지 높이
        private const int MaxOrOverImageHeight = 620;

        //: GiantWindowWidth과 LargeWindowWidth사이즈로 보일 때 배경 이미지 높이
        private const int NormalImageHeight = 460;

        //: MaxOrOverWindowWidth사이즈로 보일 때 배경 이미지 여백
        private readonly Thickness _maxOrOverImageMargin;

        //: JumboWindowWidth사이즈로 보일 때 배경 이미지 여백
        private readonly Thickness _jumboImageMargin;

        //: GiantWindowWidth사이즈로 보일 때 배경 이미지 여백
        private readonly Thickness _giantImageMargin;

        //: LargeWindowWidth사이즈로 보일 때 배경 이미지 여백
        private readonly Thickness _largeImageMargin;

        //: 그 외일 때 배경 이미지 여백
        private readonly Thickness _minImageMargin;

        /// <summary>
        /// Game info manager used by this view.
        /// </summary>
        private IGameInfoManager _gameInfoManager;
        /// <summary>
        /// Storyboards run for the view's animations.
        /// </summary>
        private readonly Storyboard _firstStoryboard;
        private readonly Storyboard _secondStoryboard;

        public AllGameView()
        {
            InitializeComponent();
            // The cards, the banner and the recommended games are fetched each time the view shows.
            Loaded += (sender, e) => ViewModel?.OnOpened();
        }
    }
}
