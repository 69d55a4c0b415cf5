using System.Windows.Controls;
using NCNotification.Services;
using Splat;
using ZalvoMex.Services.Agent;
using ZalvoMex.ViewModels.Bases;
using ZalvoMex.Models;

namespace ZalvoMex.Views
{
    /// <summary>
    /// ToastNotificationSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ToastNotificationSettingView
    {
        /// <summary>
        /// Service behind the do-not-notify button.
        /// </summary>
        private INotificationDialogService _notificationDialogService;

        /// <summary>
        /// What the do-not-notify button does is written nowhere, so it is not wired.
        /// </summary>
        public ToastNotificationSettingView()
        {
            InitializeComponent();
        }
    }
}
