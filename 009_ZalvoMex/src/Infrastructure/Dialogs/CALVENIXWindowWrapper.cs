using System.Windows;
using System.Windows.Interop;
using MvvmDialogs;

namespace ZalvoMex.Infrastructure.Dialogs
{
    public class CALVENIXWindowWrapper : IWindow
    {
        private readonly Window _window;
        /// <summary>
        /// Tracked separately from the window so the enabled state can be restored after a dialog
        /// closes.
        /// </summary>
        private bool _isEnabled;
        private bool _isShowingAsDialog;
    }
}
