using System;
using System.Windows;
using Formula.View.Core;
using MvvmDialogs;
using ZalvoMex.Infrastructure;
using System.Windows.Controls;
using Splat;
using Formula.Services.Log.Handlers;

namespace ZalvoMex.Views.Bases
{
    public partial class PurpleShellWindow<TViewModel> : ShellWindow<TViewModel>, IPurpleShellWindow
        where TViewModel : class
    {
        private readonly Lazy<IDialogService> _dialogService;
        private readonly Lazy<ILogHandler> _logHandler;
        private readonly Lazy<IWin32MessageHandler> _win32MessageHandler;
        /// <summary>
        /// These flags track maximize and restore transitions, letting state-change handlers tell a
        /// request apart from alignment.
        /// </summary>
        private bool _maximizeRequested;
        private bool _restoresToMaximized;
        private bool _restoringToNormal;
        private bool _aligningMaximized;
        /// <summary>
        /// The state before the last change, used to decide which way to restore.
        /// </summary>
        private WindowState _previousState;

        public PurpleShellWindow()
        {
            _dialogService = new Lazy<IDialogService>(() => Locator.Current.GetService<IDialogService>());
            _logHandler = new Lazy<ILogHandler>(() => Locator.Current.GetService<ILogHandler>());
            _win32MessageHandler = new Lazy<IWin32MessageHandler>(() => Locator.Current.GetService<IWin32MessageHandler>());
        }

        public WindowState LastActiveWindowState { get; private set; }

        /// <summary>
        /// Keeps the state the window had while it was active; a minimized window keeps the one
        /// before it, to restore to.
        /// </summary>
        protected override void OnStateChanged(EventArgs e)
        {
            if (WindowState != WindowState.Minimized)
            {
                LastActiveWindowState = WindowState;
            }

            _previousState = WindowState;
            base.OnStateChanged(e);
        }
    }
}
