/*
 * Abstract base for dialog windows whose view model derives from DialogViewModelBase, declaring
 * dependency properties for cancel-button visibility and the confirm and cancel contents.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Formula.View.Core;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Views.Bases
{
    public abstract class DialogMetroWindowBase<TViewModel> : ShellWindowBase<TViewModel>
        where TViewModel : DialogViewModelBase
    {
        public static readonly DependencyProperty ShowCancelButtonProperty;
        public static readonly DependencyProperty ConfirmContentProperty;
        public static readonly DependencyProperty CancelContentProperty;

        /// <summary>
        /// Both handlers take CancelEventArgs, which carries a settable Cancel flag.
        /// </summary>
        private EventHandler<CancelEventArgs> _confirmingHandler;
        private EventHandler<CancelEventArgs> _cancellingHandler;
    }
}
