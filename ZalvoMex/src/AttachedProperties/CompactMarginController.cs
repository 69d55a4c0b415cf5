/*
 * Declares the attached properties for a compact margin. CompactMargin is public and runs
 * OnCompactMarginChanged on each change. Private properties keep, per element, a normal margin,
 * whether one was kept, the window subscribed to and its size-changed handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.AttachedProperties
{
    public static partial class CompactMarginController
    {
        public static readonly DependencyProperty CompactMarginProperty = DependencyProperty.RegisterAttached("CompactMargin", typeof(Thickness), typeof(CompactMarginController), new PropertyMetadata(OnCompactMarginChanged));
        private static readonly DependencyProperty NormalMarginProperty = DependencyProperty.RegisterAttached("NormalMargin", typeof(Thickness), typeof(CompactMarginController));
        private static readonly DependencyProperty HasNormalMarginProperty = DependencyProperty.RegisterAttached("HasNormalMargin", typeof(bool), typeof(CompactMarginController));
        /// <summary>
        /// Stored as attached values, so each element carries its own window and handler rather
        /// than sharing one static field.
        /// </summary>
        private static readonly DependencyProperty SubscribedWindowProperty = DependencyProperty.RegisterAttached("SubscribedWindow", typeof(Window), typeof(CompactMarginController));
        private static readonly DependencyProperty SizeChangedHandlerProperty = DependencyProperty.RegisterAttached("SizeChangedHandler", typeof(SizeChangedEventHandler), typeof(CompactMarginController));
    }
}
