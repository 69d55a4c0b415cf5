/*
 * Shows or collapses the associated element according to a ScrollViewer's scroll position.
 * Attaching, or setting ScrollViewer, calls Follow. Follow drops the previous subscription,
 * subscribes to ScrollChanged through Rx, and evaluates once right away. Each scroll change then
 * re-evaluates, with VerticalAlignment choosing the test.
 */
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System;

namespace ZalvoMex.Behaviours
{
    /// <summary>
    ///     ScrollView에 스크롤이 생길 경우 특정 Control의 Visibility Toggle 처리
    /// </summary>
    public class ScrollableToVisibilityBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Before attachment AssociatedObject is null, so Follow only drops the old subscription;
        /// OnAttached runs Follow again with the current viewer.
        /// </summary>
        public static readonly DependencyProperty ScrollViewerProperty = DependencyProperty.Register("ScrollViewer", typeof(ScrollViewer), typeof(ScrollableToVisibilityBehavior), new PropertyMetadata(null, (d, e) => ((ScrollableToVisibilityBehavior)d).Follow((ScrollViewer)e.NewValue)));
        /// <summary>
        /// No metadata is given, so this starts at Top, the first value of the enum.
        /// </summary>
        public static readonly DependencyProperty VerticalAlignmentProperty = DependencyProperty.Register("VerticalAlignment", typeof(VerticalAlignment), typeof(ScrollableToVisibilityBehavior));

        public ScrollViewer ScrollViewer
        {
            get => (ScrollViewer)GetValue(ScrollViewerProperty);
            set => SetValue(ScrollViewerProperty, value);
        }

        public VerticalAlignment VerticalAlignment
        {
            get => (VerticalAlignment)GetValue(VerticalAlignmentProperty);
            set => SetValue(VerticalAlignmentProperty, value);
        }

        /// <summary>
        /// Disposing it removes the ScrollChanged handler from the followed viewer.
        /// </summary>
        private IDisposable _scrollChanged;

        protected override void OnAttached()
        {
            base.OnAttached();
            Follow(ScrollViewer);
        }

        protected override void OnDetaching()
        {
            _scrollChanged?.Dispose();
            base.OnDetaching();
        }

        private void Follow(ScrollViewer scrollViewer)
        {
            // Disposing first keeps exactly one viewer followed when the property changes.
            _scrollChanged?.Dispose();
            if (scrollViewer == null || AssociatedObject == null)
            {
                return;
            }

            _scrollChanged = Observable.FromEventPattern<ScrollChangedEventHandler, ScrollChangedEventArgs>(h => scrollViewer.ScrollChanged += h, h => scrollViewer.ScrollChanged -= h)
                                       .Subscribe(_ => Update(scrollViewer));
            // Sets the visibility right away, without waiting for a scroll. A later change to
            // VerticalAlignment alone takes effect at the next scroll change.
            Update(scrollViewer);
        }

        /// <summary>
        /// Top: shown while there is content above the view; Bottom: while there is content below;
        /// otherwise while the content scrolls at all.
        /// </summary>
        private void Update(ScrollViewer scrollViewer)
        {
            bool isVisible;
            switch (VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    // For example, with ScrollableHeight 200 and offset 0, Top is hidden and
                    // Bottom shown; at offset 200 it is the other way round. Center and Stretch
                    // use the default case.
                    isVisible = scrollViewer.VerticalOffset > 0;
                    break;
                case VerticalAlignment.Bottom:
                    isVisible = scrollViewer.VerticalOffset < scrollViewer.ScrollableHeight;
                    break;
                default:
                    isVisible = scrollViewer.ScrollableHeight > 0;
                    break;
            }

            AssociatedObject.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
