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
using ReactiveUI.Events;

namespace ZalvoMex.Controls
{
    [ContentProperty(nameof(Content))]
    [DefaultProperty(nameof(Content))]
    public partial class TextBlockTrimmer : ContentControl
    {
        #region Fields

        /// <summary>
        /// Added to the text when it is cut to fit; its width counts against the space available.
        /// </summary>
        private const string Ellipsis = "...";

        private static readonly DependencyPropertyDescriptor TextPropertyDescriptor =
            DependencyPropertyDescriptor.FromProperty(TextBlock.TextProperty, typeof(TextBlock));

        /// <summary>
        /// Measuring against infinite space gives the text's natural, untrimmed size.
        /// </summary>
        private static readonly Size InfinitySize =
            new Size(double.PositiveInfinity, double.PositiveInfinity);

        private Size _constraint;

        /// <summary>
        /// Holds the full text so that trimming can start again from it when the constraint grows.
        /// </summary>
        private string _originalText;

        #endregion

        private partial class TextChangedEventScreener : IDisposable
        {
            #region Fields

            private readonly TextBlockTrimmer _textBlockTrimmer;

            #endregion
        }
    }
}
