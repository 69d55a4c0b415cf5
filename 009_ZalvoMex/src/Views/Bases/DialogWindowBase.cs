using System;
using System.ComponentModel;
using System.Windows;
using Formula.View.Core;
using ZalvoMex.Infrastructure.Dialogs;
using ZalvoMex.ViewModels.Bases;

namespace ZalvoMex.Views.Bases
{
    public abstract partial class DialogWindowBase<TViewModel> : ShellWindow<TViewModel>, IDismissibleDialogWindow
        where TViewModel : DialogViewModelBase
    {
        /// <summary>
        /// Each generic instantiation registers its own owner type, so the property is separate per
        /// view model type.
        /// </summary>
        public static readonly DependencyProperty ShowCancelButtonProperty =
            DependencyProperty.Register(
                nameof(ShowCancelButton),
                typeof(bool),
                typeof(DialogWindowBase<TViewModel>),
                new PropertyMetadata(default(bool)));

        /// <summary>
        /// Defaults to false, so the close button is hidden unless it is turned on.
        /// </summary>
        public static readonly DependencyProperty ShowCloseButtonProperty =
            DependencyProperty.Register(
                nameof(ShowCloseButton),
                typeof(bool),
                typeof(DialogWindowBase<TViewModel>),
                new PropertyMetadata(false));

        /// <summary>
        /// A null default leaves the confirm text to the template.
        /// </summary>
        public static readonly DependencyProperty ConfirmContentProperty =
            DependencyProperty.RegisterAttached(
                nameof(ConfirmContent),
                typeof(string),
                typeof(DialogWindowBase<TViewModel>),
                new PropertyMetadata(null));

        public static readonly DependencyProperty CancelContentProperty =
            DependencyProperty.RegisterAttached(
                nameof(CancelContent),
                typeof(string),
                typeof(DialogWindowBase<TViewModel>),
                new PropertyMetadata(null));

        /// <summary>
        /// The handlers are kept in fields so the exact delegate can be removed later.
        /// </summary>
        private EventHandler<CancelEventArgs> _canceledEventHandler;
        private EventHandler<CancelEventArgs> _confirmedEventHandler;
    }
}
