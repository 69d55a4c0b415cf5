using System;
using System.Windows;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using NCNotification;
using NCNotification.Core.Types;
using ZalvoMex.Managers;
using ZalvoMex.Services.Notifications;
using ZalvoMex.UI.Notifications;
using ZalvoMex.ViewModels;
using TaskViewModel = ZalvoMex.ViewModels.TaskViewModel;
using CALVENIXNotification = ZalvoMex.Services.Notifications.Notification;
using INotificationService = ZalvoMex.Services.INotificationService;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts.Data;

namespace ZalvoMex.Services
{
    /// <summary>
    /// NotificationService를 나타냅니다.
    /// </summary>
    public class NotificationService : INotificationService, IDisposable
    {
        private readonly IDimmingNativeService _dimmingNativeService;

        private readonly ILogHandler _logHandler;

        private readonly IGameInfoManager _gameInfoManager;

        private readonly INavigationViewContext _navigationViewContext;

        private readonly ISystemPushMessageService _systemPushMessageService;

        private readonly ISystemTrayService _systemTrayService;

        private bool _disposed;

        /// <summary>
        /// Shows the toast pop-ups; disposed together with this service.
        /// </summary>
        private ToastNotifier _toastNotifier;

        /// <summary>
        /// Notification options that the shown toasts follow.
        /// </summary>
        private readonly NotificationSetting _notificationSetting;
    }
}
