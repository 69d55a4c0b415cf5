/*
 * Declares the tooltip's message and its two brushes as dependency properties for its markup. None
 * has metadata, so all three are null until set, and none has a change callback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZalvoMex.Controls
{
    /// <summary>
    ///     LeftOpenTooltip.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LeftOpenTooltip : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// The tooltip's text; null while unbound.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
                nameof(Message),
                typeof(string),
                typeof(LeftOpenTooltip));

        /// <summary>
        /// Null until something sets a brush, as is TooltipForeground.
        /// </summary>
        public static readonly DependencyProperty TooltipBackgroundProperty =
            DependencyProperty.Register(
                nameof(TooltipBackground),
                typeof(Brush),
                typeof(LeftOpenTooltip));

        public static readonly DependencyProperty TooltipForegroundProperty =
            DependencyProperty.Register(
                nameof(TooltipForeground),
                typeof(Brush),
                typeof(LeftOpenTooltip));

        #endregion

        /// <summary>
        /// Reads and writes go through the dependency property, so this getter returns what a
        /// binding set.
        /// </summary>
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public Brush TooltipBackground
        {
            get => (Brush)GetValue(TooltipBackgroundProperty);
            set => SetValue(TooltipBackgroundProperty, value);
        }

        public Brush TooltipForeground
        {
            get => (Brush)GetValue(TooltipForegroundProperty);
            set => SetValue(TooltipForegroundProperty, value);
        }
    }
}
