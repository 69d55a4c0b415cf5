using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using MvvmDialogs;
using ZalvoMex.Services;
using ZalvoMex.Views.Bases;
using ZalvoMex.ViewModels.Settings.OptionControls;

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

        /// <summary>
        /// The view makes its own view model and loads it when shown.
        /// </summary>
        public OptionGameInstallPathView()
        {
            InitializeComponent();
            ViewModel = new OptionGameInstallPathViewModel();
            Loaded += (sender, e) => ViewModel.InitializeCommand.Execute(null);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string InstallPath
        {
            get => (string)GetValue(InstallPathProperty);
            set => SetValue(InstallPathProperty, value);
        }
    }
}
