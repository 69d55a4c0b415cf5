/*
 * Shell window base that gets a dialog service, a log handler and a Win32 message handler from the
 * Splat locator on first use. It also tracks the last window state that was not minimized.
 */
using System;
using System.Windows;
using Formula.Services.Log.Handlers;
using Formula.View.Core;
using MvvmDialogs;
using Splat;

namespace ZalvoMex.Views.Bases
{
    public class PurpleShellWindowBase<TViewModel> : ShellWindowBase<TViewModel>, IPurpleShellWindow
        where TViewModel : class
    {
        private readonly Lazy<IDialogService> _dialogService;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IWin32MessageHandler> _win32MessageHandler;
        private WindowState _lastWindowState;

        public PurpleShellWindowBase()
        {
            // Each Lazy defers the Locator lookup until its Value is first read, not when the
            // window is constructed.
            _dialogService = new Lazy<IDialogService>(() => Locator.Current.GetService<IDialogService>());
            _logHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
            _win32MessageHandler = new Lazy<IWin32MessageHandler>(() => Locator.Current.GetService<IWin32MessageHandler>());
        }

        public WindowState LastActiveWindowState => _lastWindowState;

        protected override void OnStateChanged(EventArgs e)
        {
            // Minimized is skipped, so the stored state keeps the earlier one: Maximized then
            // Minimized still reports Maximized.
            if (WindowState != WindowState.Minimized)
            {
                _lastWindowState = WindowState;
            }

            base.OnStateChanged(e);
        }
    }
}
