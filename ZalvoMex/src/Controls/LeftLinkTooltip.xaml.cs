/*
 * Declares, as dependency properties for its markup, the content and look of a tooltip that holds
 * a message and a link: the texts, the command the link runs, two flags and the brushes. No
 * registration gives metadata, so every property starts at its type's default and none has a
 * change callback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// LeftLinkTooltip.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LeftLinkTooltip : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Null until set, as is LinkText.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
                nameof(Message),
                typeof(string),
                typeof(LeftLinkTooltip));

        public static readonly DependencyProperty LinkTextProperty =
            DependencyProperty.Register(
                nameof(LinkText),
                typeof(string),
                typeof(LeftLinkTooltip));

        /// <summary>
        /// An ICommand, null until set; its CanExecute and Execute are those of whatever command is
        /// bound here.
        /// </summary>
        public static readonly DependencyProperty LinkClickCommandProperty =
            DependencyProperty.Register(
                nameof(LinkClickCommand),
                typeof(ICommand),
                typeof(LeftLinkTooltip));

        /// <summary>
        /// False unless set, as is ShowWarningIcon.
        /// </summary>
        public static readonly DependencyProperty IsExternalLinkProperty =
            DependencyProperty.Register(
                nameof(IsExternalLink),
                typeof(bool),
                typeof(LeftLinkTooltip));

        public static readonly DependencyProperty ShowWarningIconProperty =
            DependencyProperty.Register(
                nameof(ShowWarningIcon),
                typeof(bool),
                typeof(LeftLinkTooltip));

        /// <summary>
        /// Null until set, as is TooltipForeground.
        /// </summary>
        public static readonly DependencyProperty TooltipBackgroundProperty =
            DependencyProperty.Register(
                nameof(TooltipBackground),
                typeof(Brush),
                typeof(LeftLinkTooltip));

        public static readonly DependencyProperty TooltipForegroundProperty =
            DependencyProperty.Register(
                nameof(TooltipForeground),
                typeof(Brush),
                typeof(LeftLinkTooltip));

        #endregion

        /// <summary>
        /// Each wrapper goes through GetValue and SetValue. A value set in code and one from a
        /// binding or style therefore land in the same place, subject to WPF's value precedence.
        /// </summary>
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public string LinkText
        {
            get => (string)GetValue(LinkTextProperty);
            set => SetValue(LinkTextProperty, value);
        }

        public ICommand LinkClickCommand
        {
            get => (ICommand)GetValue(LinkClickCommandProperty);
            set => SetValue(LinkClickCommandProperty, value);
        }

        /// <summary>
        /// A plain flag; nothing in this class acts when it changes.
        /// </summary>
        public bool IsExternalLink
        {
            get => (bool)GetValue(IsExternalLinkProperty);
            set => SetValue(IsExternalLinkProperty, value);
        }

        public bool ShowWarningIcon
        {
            get => (bool)GetValue(ShowWarningIconProperty);
            set => SetValue(ShowWarningIconProperty, value);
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
