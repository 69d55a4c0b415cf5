using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using MvvmDialogs;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.ViewModels.Settings.OptionControls;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings.OptionControls
{
    public partial class OptionPurpleHideView : OptionPurpleHideViewBase
    {
        /// <summary>
        /// The shortcut key is stored as text and defaults to null.
        /// </summary>
        public static readonly DependencyProperty ShortcutKeyProperty =
            DependencyProperty.RegisterAttached(
                nameof(ShortcutKey),
                typeof(string),
                typeof(OptionPurpleHideView),
                new PropertyMetadata(default(string)));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.RegisterAttached(
                nameof(Title),
                typeof(string),
                typeof(OptionPurpleHideView),
                new PropertyMetadata(default(string)));

        /// <summary>
        /// The view makes its own view model, over the agent.
        /// </summary>
        public OptionPurpleHideView()
        {
            InitializeComponent();
            ViewModel = new OptionPurpleHideViewModel();
            ShortcutBox.PreviewKeyDown += (sender, e) => ViewModel.KeyDownCommand.Execute(e);
            ShortcutBox.GotFocus += (sender, e) => ViewModel.GotFocusCommand.Execute(null);
            ShortcutBox.LostFocus += (sender, e) => ViewModel.LostFocusCommand.Execute(null);
        }

        public string ShortcutKey
        {
            get => (string)GetValue(ShortcutKeyProperty);
            set => SetValue(ShortcutKeyProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
    }
}
