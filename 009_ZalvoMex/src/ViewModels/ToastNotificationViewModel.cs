using System;
using System.Windows.Input;
using Formula.View.Core;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;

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

        private Action _settingAction;

        private string _thumbnailUri;

        private string _title;

        private IToastMessage _toastMessage;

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

        #endregion
    }
}
