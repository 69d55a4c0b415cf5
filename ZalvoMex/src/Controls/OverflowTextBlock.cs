/*
 * A TextBlock whose IsOverflow is true while its text, laid out on one line, is wider than the
 * space inside its padding. The check reruns after every size change and every text change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Media;

namespace ZalvoMex.Controls
{
    public partial class OverflowTextBlock : TextBlock
    {
        public static readonly DependencyProperty IsOverflowProperty
            = DependencyProperty.Register(
                nameof(IsOverflow),
                typeof(bool),
                typeof(OverflowTextBlock),
                new PropertyMetadata(false));

        public bool IsOverflow
        {
            get => (bool)GetValue(IsOverflowProperty);
            set => SetValue(IsOverflowProperty, value);
        }

        /// <summary>
        /// IsOverflow tells whether the whole text is wider than the room the block got, after
        /// each change of its size or text.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Runs after the base handling, when ActualWidth already holds the new size.
            UpdateIsOverflow();
        }

        /// <summary>
        /// Overriding the Text metadata for this type adds the overflow check to every text change.
        /// </summary>
        static OverflowTextBlock()
        {
            TextProperty.OverrideMetadata(typeof(OverflowTextBlock), new FrameworkPropertyMetadata((d, e) => ((OverflowTextBlock)d).UpdateIsOverflow()));
        }

        private void UpdateIsOverflow()
        {
            // Lays out the whole text on one line in the block's font, at the block's DPI.
            var text = new FormattedText(Text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Foreground, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            // Example: text 120 wide, with ActualWidth 110 and padding of 5 on each side, leaves
            // 100, so IsOverflow is true. Before layout ActualWidth is 0, and any non-empty text
            // counts as overflowing.
            IsOverflow = text.WidthIncludingTrailingWhitespace > ActualWidth - Padding.Left - Padding.Right;
        }
    }
}
