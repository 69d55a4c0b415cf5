using System;
using System.Windows.Threading;

namespace ZalvoMex.ViewModels
{
    /// <summary>
    /// Message box that can close itself with a timer and run an action.
    /// </summary>
    public class MessageBoxViewModel : Bases.DialogViewModelBase
    {
        private DispatcherTimer _timer;

        private Action _action;
    }
}
