using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Threading;
using ZalvoMex.Controls;

namespace ZalvoMex.Behaviours
{
    /// <summary>
    /// 해당 컨트롤에 마우스 오버 시 지정 설정에 따라 Tooltip을 open하는 Behavior
    /// </summary>
    public class AutoOpenTooltipBehavior : Behavior<FrameworkElement>
    {
        #region Publics
        /// <summary>
        /// In milliseconds, so 150 is 0.15 s.
        /// </summary>
        private const int TooltipCloseDelay = 150;

        /// <summary>
        ///     Tooltip 자동 Open Flag
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(AutoOpenTooltipBehavior), new UIPropertyMetadata(false));

        /// <summary>
        ///     PopupView Open
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(AutoOpenTooltipBehavior), new UIPropertyMetadata(false));

        /// <summary>
        /// No tooltip opens until a PopupView is assigned, since the default is null.
        /// </summary>
        public static readonly DependencyProperty TooltipProperty = DependencyProperty.Register("Tooltip", typeof(PopupView), typeof(AutoOpenTooltipBehavior), new UIPropertyMetadata(null));


        /// <summary>
        /// A DispatcherTimer ticks on the dispatcher thread it was created on, so its handler can
        /// touch controls directly.
        /// </summary>
        private DispatcherTimer _timer;

        #endregion
    }
}
