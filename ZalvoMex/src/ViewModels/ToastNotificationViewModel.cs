/*
 * Presents one toast at a time. Assigning ToastMessage copies its title, text, image address and
 * click action into bound properties and keeps its setting action privately. IsSettingVisible
 * shows the setting button only when such an action exists. The setting command runs that action,
 * and the close command sets ToastMessage to null, which empties every shown field.
 */
using System;
using System.Windows.Input;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ReactiveUI;

namespace ZalvoMex.ViewModels
{
    public partial class ToastNotificationViewModel : CALVENIXViewModelBase
    {
        private readonly INotificationService _notificationService;

        public ToastNotificationViewModel(INotificationService notificationService)
        {
            _notificationService = notificationService;

            // The close command removes the message currently on screen.
            CommandNotificationClosedCommand = CommandFactory.Create(() => RemoveCurrentMessage());
        }

        #region NotifyProperty

        

        private Action _clickAction;

        private string _innerMessage;

        private bool _isSettingVisible;

        /// <summary>
        /// Has no change notice of its own; the view sees it only through IsSettingVisible.
        /// </summary>
        private Action _settingAction;

        private string _thumbnailUri;

        private string _title;

        private IToastMessage _toastMessage;

        public Action ClickAction { get => _clickAction; private set => this.RaiseAndSetIfChanged(ref _clickAction, value); }

        public string InnerMessage { get => _innerMessage; private set => this.RaiseAndSetIfChanged(ref _innerMessage, value); }

        public bool IsSettingVisible { get => _isSettingVisible; private set => this.RaiseAndSetIfChanged(ref _isSettingVisible, value); }

        public string ThumbnailUri { get => _thumbnailUri; private set => this.RaiseAndSetIfChanged(ref _thumbnailUri, value); }

        public string Title { get => _title; private set => this.RaiseAndSetIfChanged(ref _title, value); }

        /// <summary>
        /// The toast on screen; setting it fills the shown texts and actions, null clears them.
        /// </summary>
        public IToastMessage ToastMessage
        {
            get => _toastMessage;
            set
            {
                // The derived fields are reassigned even when the same toast is set again; their
                // own setters then skip unchanged values.
                this.RaiseAndSetIfChanged(ref _toastMessage, value);
                // A null toast turns each ?. into null, so all texts and actions clear and
                // IsSettingVisible becomes false.
                Title = value?.Title;
                InnerMessage = value?.Message;
                ThumbnailUri = value?.ImageUri;
                ClickAction = value?.ClickAction;
                _settingAction = value?.SettingAction;
                IsSettingVisible = _settingAction != null;
            }
        }

        #endregion

        #region Commands
        private ICommand _commandSettingButton;
        /// <summary>
        /// Runs the setting action attached to the current toast.
        /// </summary>
        public ICommand CommnadSettingButton
        {
            get
            {
                // Created on first read and reused afterwards.
                if (_commandSettingButton == null)
                {
                    _commandSettingButton = CommandFactory.Create(() => ExcuteSettingAction());
                }

                return _commandSettingButton;
            }
        }

        public ICommand CommandNotificationClosedCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing when the current toast has no setting action or no toast is shown.
        /// </summary>
        private void ExcuteSettingAction() => _settingAction?.Invoke();

        /// <summary>
        /// Goes through the ToastMessage setter so every shown field clears with it.
        /// </summary>
        private void RemoveCurrentMessage() => ToastMessage = null;

        #endregion
    }
}
