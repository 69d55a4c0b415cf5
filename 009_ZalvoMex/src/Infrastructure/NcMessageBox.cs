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
    }
}
