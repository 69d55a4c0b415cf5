/*
 * Lays out its children left to right in wrapped lines and places each line on its own according
 * to HorizontalContentAlignment. Measure and arrange both get their lines from Lines. Measure
 * finds each child's size by measuring it, and arrange reuses the DesiredSize that measure left
 * behind.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.Collections.Generic;

namespace ZalvoMex.Controls
{
    public partial class AlignableWrapPanel : Panel
    {
        /// <summary>
        /// Center unless set. Right and Center shift the line; any other value starts it at the
        /// left edge.
        /// </summary>
        public static readonly DependencyProperty HorizontalContentAlignmentProperty
            = DependencyProperty.Register(
                nameof(HorizontalContentAlignment),
                typeof(HorizontalAlignment),
                typeof(AlignableWrapPanel),
                new PropertyMetadata(HorizontalAlignment.Center));

        public HorizontalAlignment HorizontalContentAlignment
        {
            get => (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty);
            set => SetValue(HorizontalContentAlignmentProperty, value);
        }

        /// <summary>
        /// Lines as wide as the widest line, each as high as its highest child.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            var size = new Size();
            // Each child is measured against the whole available size, not against what is left on
            // its line. With infinite width no line ever breaks, so all children share one line.
            foreach (var line in Lines(availableSize.Width, child => { child.Measure(availableSize); return child.DesiredSize; }))
            {
                size.Width = Math.Max(size.Width, line.Width);
                size.Height += line.Height;
            }

            return size;
        }

        /// <summary>
        /// Wraps the children into lines and places each line by HorizontalContentAlignment.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var top = 0d;
            foreach (var line in Lines(finalSize.Width, child => child.DesiredSize))
            {
                var left = HorizontalContentAlignment == HorizontalAlignment.Right ? finalSize.Width - line.Width
                    : HorizontalContentAlignment == HorizontalAlignment.Center ? (finalSize.Width - line.Width) / 2
                    : 0d;
                foreach (var child in line.Children)
                {
                    // Each child is given the full height of its line, whatever its own desired
                    // height.
                    child.Arrange(new Rect(left, top, child.DesiredSize.Width, line.Height));
                    left += child.DesiredSize.Width;
                }

                top += line.Height;
            }

            return finalSize;
        }

        private IEnumerable<Line> Lines(double width, Func<UIElement, Size> sizeOf)
        {
            var line = new Line();
            foreach (UIElement child in InternalChildren)
            {
                var size = sizeOf(child);
                // A line always takes its first child, even when that child alone is wider than
                // the width, so no child goes unplaced.
                if (line.Children.Count > 0 && line.Width + size.Width > width)
                {
                    yield return line;
                    line = new Line();
                }

                line.Children.Add(child);
                line.Width += size.Width;
                line.Height = Math.Max(line.Height, size.Height);
            }

            // The last line is returned only if it holds a child. With no children, Lines yields
            // nothing and the panel measures 0 by 0.
            if (line.Children.Count > 0)
            {
                yield return line;
            }
        }

        private sealed class Line
        {
            public readonly List<UIElement> Children = new List<UIElement>();
            public double Width;
            public double Height;
        }
    }
}
