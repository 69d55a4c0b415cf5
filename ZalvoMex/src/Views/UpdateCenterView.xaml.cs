using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Formula.View.Core;
using Formula.View.Core.Extensions;
using ZalvoMex.Events;
using ZalvoMex.Managers;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;
using ReactiveUI;

namespace ZalvoMex.Views
{
    /// <summary>
    /// UpdateCenterView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UpdateCenterView : UpdateCenterViewBase, IViewMouseEvent
    {
        /// <summary>
        /// Each time the view is shown, its view model takes the center's games in.
        /// </summary>
        public UpdateCenterView()
        {
            InitializeComponent();
            this.WhenActivated(d => ViewModel?.UpdateCenterLoadedCommand.Execute(null));
        }

        /// <summary>
        /// Nothing of the view closes on a click elsewhere, so the mouse down is left to the shell.
        /// </summary>
        public bool HandleMouseDownEvent(MouseButtonEventArgs args) => false;
    }
}
