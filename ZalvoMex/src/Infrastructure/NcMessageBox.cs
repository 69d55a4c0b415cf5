/*
 * Shows the WPF message box that its MessageBoxSettings describe, as the message box MvvmDialogs
 * asks for.
 */
using System.Linq;
using System.Windows;
using MvvmDialogs;
using MvvmDialogs.FrameworkDialogs;
using MvvmDialogs.FrameworkDialogs.MessageBox;
using ZalvoMex.Models;

namespace ZalvoMex.Infrastructure
{
    public class NcMessageBox : IMessageBox
    {
        private readonly MessageBoxSettings _settings = null;

        public NcMessageBox(MessageBoxSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Shows the settings' message over the owner's window (the open window that shows the
        /// owner's view model), or over none.
        /// </summary>
        public MessageBoxResult Show(IWindow owner)
        {
            // The owner is found by DataContext reference, not by window. When there is no owner,
            // no running Application or no open window showing that view model, the box opens
            // without an owner; if several windows share the view model, the first one is used.
            var ownerWindow = Application.Current?.Windows.Cast<Window>().FirstOrDefault(x => owner != null && ReferenceEquals(x.DataContext, owner.DataContext));
            return ownerWindow == null
                ? System.Windows.MessageBox.Show(_settings.MessageBoxText, _settings.Caption, _settings.Button, _settings.Icon, _settings.DefaultResult, _settings.Options)
                : System.Windows.MessageBox.Show(ownerWindow, _settings.MessageBoxText, _settings.Caption, _settings.Button, _settings.Icon, _settings.DefaultResult, _settings.Options);
        }
    }
}
