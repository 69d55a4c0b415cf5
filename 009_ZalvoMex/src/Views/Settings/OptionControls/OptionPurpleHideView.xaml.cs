using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using Formula.Infrastructure.Logging;
using MvvmDialogs;
using ZalvoMex.Controls.Bases;
using Microsoft.Xaml.Behaviors;
using ZalvoMex.Properties;
using ZalvoMex.Services;
using ZalvoMex.Utilities;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Modals;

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
    }
}
