using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using MvvmDialogs;
using ZalvoMex.Helpers;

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

        public CALVENIXWindowWrapper(Window window)
        {
            _window = window;
        }

        public object DataContext
        {
            get => _window.DataContext;
            set => _window.DataContext = value;
        }

        /// <summary>
        /// Only a window shown as a dialog takes a result; WPF refuses it from any other.
        /// </summary>
        public bool? DialogResult
        {
            get => _window.DialogResult;
            set
            {
                if (_isShowingAsDialog)
                {
                    _window.DialogResult = value;
                }
            }
        }

        public ContentControl Owner
        {
            get => _window.Owner;
            set => _window.Owner = (Window)value;
        }

        /// <summary>
        /// Shows the window as a modal dialog. WPF disables every other window of the program
        /// meanwhile: the modal-independent ones are enabled again once the dialog shows, and the
        /// owner gets back the enabled state it had before.
        /// </summary>
        public bool? ShowDialog()
        {
            _isEnabled = _window.Owner?.IsEnabled ?? true;
            _isShowingAsDialog = true;
            _window.ContentRendered += EnableModalIndependentWindows;
            try
            {
                return _window.ShowDialog();
            }
            finally
            {
                _window.ContentRendered -= EnableModalIndependentWindows;
                _isShowingAsDialog = false;
                if (_window.Owner != null)
                {
                    _window.Owner.IsEnabled = _isEnabled;
                }
            }
        }

        public void Show() => _window.Show();

        private static void EnableModalIndependentWindows(object sender, EventArgs e)
        {
            foreach (var window in Application.Current.Windows.OfType<Window>().Where(x => x is IModalIndependentWindow))
            {
                NativeMethods.EnableWindow(new WindowInteropHelper(window).Handle, true);
            }
        }
    }
}
