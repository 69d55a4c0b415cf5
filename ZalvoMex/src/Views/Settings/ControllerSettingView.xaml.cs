using System.Windows;

using DynamicData.Aggregation;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings
{
    /// <summary> 컨트롤러 설정 화면 </summary>
    public partial class ControllerSettingView : ControllerSettingViewBase
    {
        /// <summary>
        /// Default width of a gamepad item, 700, used when ItemWidth is not set.
        /// </summary>
        private const int DefaultGamePadItemWidth = 700;

        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register(nameof(ItemWidth), typeof(double), typeof(ControllerSettingView), new PropertyMetadata((double)DefaultGamePadItemWidth));

        /// <summary>
        /// The view model's pad list is a field, which a binding can't reach: the list is handed to the items control.
        /// </summary>
        public ControllerSettingView()
        {
            InitializeComponent();
            DataContextChanged += (sender, e) => GamePadList.ItemsSource = ViewModel?.GamePadInfos;
        }

        public double ItemWidth
        {
            get => (double)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }
    }
}
