/*
 * A settings toggle row that exposes its title text, checked state, title style and title vertical
 * alignment as dependency properties, so XAML can bind and style them; each CLR property only
 * reads or writes its registered property through GetValue and SetValue.
 */
using System.Windows;

namespace ZalvoMex.Views.Settings.OptionControls {
    /// <summary>
    /// Interaction logic for OptionToggleView.xaml
    /// </summary>
    public partial class OptionToggleView : Bases.OptionToggleViewBase {

        /// <summary>
        /// No metadata is given, so the default is null and no change callback runs in this class.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                nameof(Title),
                typeof(string),
                typeof(OptionToggleView)
            );

        /// <summary>
        /// Without metadata the default is false, and a binding to it is one-way unless the binding
        /// itself asks for TwoWay.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(
                nameof(IsChecked),
                typeof(bool),
                typeof(OptionToggleView)
            );

        public static readonly DependencyProperty TitleStyleProperty =
            DependencyProperty.Register(
                nameof(TitleStyle),
                typeof(Style),
                typeof(OptionToggleView)
            );

        /// <summary>
        /// Without metadata the default is VerticalAlignment.Top, the enum's first value.
        /// </summary>
        public static readonly DependencyProperty TitleVerticalAlignmentProperty =
            DependencyProperty.Register(
                nameof(TitleVerticalAlignment),
                typeof(VerticalAlignment),
                typeof(OptionToggleView)
            );

        public OptionToggleView() {
            this.InitializeComponent();
        }

        public string Title {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        public bool IsChecked {
            get { return (bool)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }

        public Style TitleStyle {
            get { return (Style)this.GetValue(TitleStyleProperty); }
            set { this.SetValue(TitleStyleProperty, value); }
        }

        public VerticalAlignment TitleVerticalAlignment {
            get { return (VerticalAlignment)this.GetValue(TitleVerticalAlignmentProperty); }
            set { this.SetValue(TitleVerticalAlignmentProperty, value); }
        }
    }
}
