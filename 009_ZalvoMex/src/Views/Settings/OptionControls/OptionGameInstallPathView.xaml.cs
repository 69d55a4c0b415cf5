using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using MvvmDialogs;
using ZalvoMex.Controls.Bases;
using ZalvoMex.Services;
using ZalvoMex.ViewModels.Supports;
using ZalvoMex.Views.Modals;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings.OptionControls
{
    /// <summary>
    /// OptionGameInstallPathView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class OptionGameInstallPathView : OptionGameInstallPathViewBase
    {
        /// <summary>
        /// Defaults to null until a title is set.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                nameof(Title),
                typeof(string),
                typeof(OptionGameInstallPathView),
                new PropertyMetadata(default(string)));

        /// <summary>
        /// The install path string, which is null until supplied.
        /// </summary>
        public static readonly DependencyProperty InstallPathProperty =
            DependencyProperty.Register(
                nameof(InstallPath),
                typeof(string),
                typeof(OptionGameInstallPathView),
                new PropertyMetadata(default(string)));
    }
}
