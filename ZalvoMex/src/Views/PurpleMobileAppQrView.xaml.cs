using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;
using ZalvoMex.Views.Interfaces;

namespace ZalvoMex.Views
{
    /// <summary>
    /// PurpleMobileAppQrView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PurpleMobileAppQrView : PurpleMobileAppViewBase, IViewMouseEvent
    {
        /// <summary>
        /// Records that hiding is under way, so a second hide request can be told apart from the
        /// first.
        /// </summary>
        private bool _isHiding;

        /// <summary>
        /// When the code hides the QR view is written nowhere, so the mouse down is left to the shell.
        /// </summary>
        public bool HandleMouseDownEvent(MouseButtonEventArgs args) => false;
    }
}
