using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ZalvoMex.Behaviours
{
    /// <summary>
    ///     ScrollView에 스크롤이 생길 경우 특정 Control의 Visibility Toggle 처리
    /// </summary>
    public class ScrollableToVisibilityBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty ScrollViewerProperty = DependencyProperty.Register("ScrollViewer", typeof(ScrollViewer), typeof(ScrollableToVisibilityBehavior));
        /// <summary>
        /// No metadata is given, so this starts at Top, the first value of the enum.
        /// </summary>
        public static readonly DependencyProperty VerticalAlignmentProperty = DependencyProperty.Register("VerticalAlignment", typeof(VerticalAlignment), typeof(ScrollableToVisibilityBehavior));
    }
}
