using System.Windows;
using System.Windows.Input;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;

namespace ZalvoMex.Views
{
    /// <summary>
    /// PurpleMobileAppView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PurpleMobileAppView : PurpleMobileAppViewBase, IViewMouseEvent
    {
        /// <summary>
        /// Nothing of the view closes on a click elsewhere, so the mouse down is left to the shell.
        /// </summary>
        public bool HandleMouseDownEvent(MouseButtonEventArgs args) => false;
    }
}
