using System;
using System.Windows;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using MvvmDialogs;

namespace ZalvoMex.Views.Bases
{
    /// <summary>
    /// Main shell window base with dialog, logging and window-message services.
    /// </summary>
    public class PurpleShellWindowBase<TViewModel> : ShellWindowBase<TViewModel>, IPurpleShellWindow
        where TViewModel : class
    {
        /// <summary>
        /// Services are Lazy, so each is resolved only on first use.
        /// </summary>
        private readonly Lazy<IDialogService> _dialogService;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IWin32MessageHandler> _win32MessageHandler;
        /// <summary>
        /// Remembers the previous window state.
        /// </summary>
        private WindowState _lastWindowState;
    }
}
