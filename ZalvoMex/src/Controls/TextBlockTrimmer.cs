/*
 * A content control that shortens the text of its TextBlock content to fit the width it is
 * measured with, ending it with "...". It keeps the full text and follows later changes through a
 * property descriptor. On each measure it tries the full text first, then binary-searches the
 * longest prefix that fits with the ellipsis, writing each candidate into the TextBlock to measure
 * it. Its own writes are screened from the change handler, so they aren't taken for new text.
 */
using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using ReactiveUI;

namespace ZalvoMex.Controls
{
    [ContentProperty(nameof(Content))]
    [DefaultProperty(nameof(Content))]
    public partial class TextBlockTrimmer : ContentControl
    {
        #region Fields

        private const string Ellipsis = "...";

        private static readonly DependencyPropertyDescriptor TextPropertyDescriptor =
            DependencyPropertyDescriptor.FromProperty(TextBlock.TextProperty, typeof(TextBlock));

        /// <summary>
        /// Measuring against infinity gives each candidate's unwrapped, natural width.
        /// </summary>
        private static readonly Size InfinitySize =
            new Size(double.PositiveInfinity, double.PositiveInfinity);

        /// <summary>
        /// The width available at the last measure, which Fits compares against.
        /// </summary>
        private Size _constraint;

        /// <summary>
        /// The full text; the TextBlock's Text may hold a trimmed copy of it.
        /// </summary>
        private string _originalText;

        #endregion

        protected override Size MeasureOverride(Size constraint)
        {
            _constraint = constraint;
            // Trims before the base measure, so the content is measured with its final text.
            Trim();
            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// Follows the text of the text block that is the content.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (oldContent is TextBlock oldTextBlock)
            {
                TextPropertyDescriptor.RemoveValueChanged(oldTextBlock, OnTextChanged);
            }

            if (newContent is TextBlock newTextBlock)
            {
                // Captured before subscribing, so the first measure trims the right text.
                _originalText = newTextBlock.Text;
                TextPropertyDescriptor.AddValueChanged(newTextBlock, OnTextChanged);
            }
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            _originalText = ((TextBlock)sender).Text;
            // Triggers a fresh measure, which trims again from the new full text.
            InvalidateMeasure();
        }

        /// <summary>
        /// Shows the whole text when it fits the constraint; otherwise its longest start that fits
        /// with the ellipsis after it.
        /// </summary>
        private void Trim()
        {
            if (!(Content is TextBlock textBlock) || string.IsNullOrEmpty(_originalText))
            {
                return;
            }

            using (new TextChangedEventScreener(this))
            {
                // Fits leaves its candidate in Text, so on success the full text is already
                // showing.
                if (Fits(textBlock, _originalText))
                {
                    return;
                }

                // Bounds on the prefix length; the full length is already known not to fit.
                int shortest = 0, longest = _originalText.Length - 1;
                while (shortest < longest)
                {
                    // Uses the upper midpoint, so shortest = length always moves forward. For
                    // example, bounds 0 and 9 try 5, then 7 or 2.
                    var length = (shortest + longest + 1) / 2;
                    if (Fits(textBlock, _originalText.Substring(0, length) + Ellipsis))
                    {
                        shortest = length;
                    }
                    else
                    {
                        longest = length - 1;
                    }
                }

                // If even one character plus the ellipsis doesn't fit, shortest stays 0 and only
                // "..." is shown.
                textBlock.Text = _originalText.Substring(0, shortest) + Ellipsis;
            }
        }

        private bool Fits(TextBlock textBlock, string text)
        {
            textBlock.Text = text;
            textBlock.Measure(InfinitySize);
            // Only the width is compared; the constraint's height plays no part.
            return textBlock.DesiredSize.Width <= _constraint.Width;
        }

        private partial class TextChangedEventScreener : IDisposable
        {
            #region Fields

            private readonly TextBlockTrimmer _textBlockTrimmer;

            #endregion

            /// <summary>
            /// Stops following the text until disposed, so that the trimmer's own changes are not
            /// taken for new text.
            /// </summary>
            public TextChangedEventScreener(TextBlockTrimmer textBlockTrimmer)
            {
                _textBlockTrimmer = textBlockTrimmer;
                TextPropertyDescriptor.RemoveValueChanged(textBlockTrimmer.Content, textBlockTrimmer.OnTextChanged);
            }

            public void Dispose() => TextPropertyDescriptor.AddValueChanged(_textBlockTrimmer.Content, _textBlockTrimmer.OnTextChanged);
        }
    }
}
