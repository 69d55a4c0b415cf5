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

        public bool ShowCancelButton
        {
            get => (bool)GetValue(ShowCancelButtonProperty);
            set => SetValue(ShowCancelButtonProperty, value);
        }

        public bool ShowCloseButton
        {
            get => (bool)GetValue(ShowCloseButtonProperty);
            set => SetValue(ShowCloseButtonProperty, value);
        }

        public string ConfirmContent
        {
            get => (string)GetValue(ConfirmContentProperty);
            set => SetValue(ConfirmContentProperty, value);
        }

        public string CancelContent
        {
            get => (string)GetValue(CancelContentProperty);
            set => SetValue(CancelContentProperty, value);
        }

        /// <summary>
        /// The close button dismisses the dialog.
        /// </summary>
        public bool HasDismissButton => ShowCloseButton;

        /// <summary>
        /// Raised before the dialog is confirmed; a handler may cancel it.
        /// </summary>
        public event EventHandler<CancelEventArgs> Confirmed
        {
            add => _confirmedEventHandler += value;
            remove => _confirmedEventHandler -= value;
        }

        /// <summary>
        /// Raised before the dialog is cancelled; a handler may keep it open.
        /// </summary>
        public event EventHandler<CancelEventArgs> Canceled
        {
            add => _canceledEventHandler += value;
            remove => _canceledEventHandler -= value;
        }

        /// <summary>
        /// Closes the dialog with a true result, unless a Confirmed handler cancels.
        /// </summary>
        protected void Confirm() => CloseWith(_confirmedEventHandler, true);

        /// <summary>
        /// Closes the dialog with a false result, unless a Canceled handler cancels.
        /// </summary>
        protected void Cancel() => CloseWith(_canceledEventHandler, false);

        private void CloseWith(EventHandler<CancelEventArgs> handler, bool result)
        {
            var args = new CancelEventArgs();
            handler?.Invoke(this, args);
            if (!args.Cancel && ViewModel != null)
            {
                ViewModel.DialogResult = result;
            }
        }
    }
}
