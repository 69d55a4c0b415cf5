using System.Windows;
using System.Windows.Input;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views
{
    /// <summary>
    /// MultiPlayView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MultiPlayView : MultiPlayViewBase
    {
        /// <summary>
        /// The command run from markup to start the game; it is null until bound.
        /// </summary>
        public static readonly DependencyProperty RunGameCommandProperty =
            DependencyProperty.RegisterAttached(
                nameof(RunGameCommand),
                typeof(ICommand),
                typeof(MultiPlayView),
                new PropertyMetadata(default(ICommand)));

        /// <summary>
        /// Attached and defaulting to null like the run command, so the identify control does
        /// nothing until a command is bound.
        /// </summary>
        public static readonly DependencyProperty IdentifyCommandProperty =
            DependencyProperty.RegisterAttached(
                nameof(IdentifyCommand),
                typeof(ICommand),
                typeof(MultiPlayView),
                new PropertyMetadata(default(ICommand)));

        /// <summary>
        /// The update status context for multi play; it is typed separately from the one used in
        /// game settings.
        /// </summary>
        public static readonly DependencyProperty UpdateStatusContextProperty =
            DependencyProperty.RegisterAttached(
                nameof(UpdateStatusContext),
                typeof(IMultiPlayUpdateStatusContext),
                typeof(MultiPlayView),
                new PropertyMetadata(default(IMultiPlayUpdateStatusContext)));

        /// <summary>
        /// Defaults to false, so the button stays hidden unless this is set.
        /// </summary>
        public static readonly DependencyProperty ShowButtonProperty =
            DependencyProperty.RegisterAttached(
                nameof(ShowButton),
                typeof(bool),
                typeof(MultiPlayView),
                new PropertyMetadata(false));

        public MultiPlayView()
        {
            InitializeComponent();
        }

        public ICommand RunGameCommand
        {
            get => (ICommand)GetValue(RunGameCommandProperty);
            set => SetValue(RunGameCommandProperty, value);
        }

        public ICommand IdentifyCommand
        {
            get => (ICommand)GetValue(IdentifyCommandProperty);
            set => SetValue(IdentifyCommandProperty, value);
        }

        public IMultiPlayUpdateStatusContext UpdateStatusContext
        {
            get => (IMultiPlayUpdateStatusContext)GetValue(UpdateStatusContextProperty);
            set => SetValue(UpdateStatusContextProperty, value);
        }

        public bool ShowButton
        {
            get => (bool)GetValue(ShowButtonProperty);
            set => SetValue(ShowButtonProperty, value);
        }
    }
}
