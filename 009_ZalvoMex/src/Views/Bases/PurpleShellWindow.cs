using System;
using System.Windows;
using Formula.View.Core;
using Microsoft.Xaml.Behaviors;
using MvvmDialogs;
using ZalvoMex.Infrastructure;
using System.Windows.Controls;
using Formula.Services.Log.Handlers;
using MvvmDialogs.FrameworkDialogs.OpenFile;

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
    }
}
