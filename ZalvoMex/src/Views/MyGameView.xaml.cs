using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Controls;
using ZalvoMex.Managers;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// MyGameView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MyGameView : MyGameViewBase
    {
        /// <summary>
        /// A double that defaults to 0 until a size is supplied.
        /// </summary>
        public static readonly DependencyProperty ContentSizeProperty =
            DependencyProperty.RegisterAttached(
                nameof(ContentSize),
                typeof(double),
                typeof(MyGameView),
                new PropertyMetadata(default(double)));

        public MyGameView()
        {
            InitializeComponent();
            // The categories follow the user's games while the view shows.
            Loaded += (sender, e) => ViewModel?.OnOpened();
            Unloaded += (sender, e) => ViewModel?.OnClosed();
        }

        public double ContentSize
        {
            get => (double)GetValue(ContentSizeProperty);
            set => SetValue(ContentSizeProperty, value);
        }
    }
}
