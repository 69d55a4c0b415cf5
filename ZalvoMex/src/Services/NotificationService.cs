/*
 * Turns system push messages into toast messages queued for display, and keeps the alarm on/off
 * and position setting. Pushes arrive through the push service's event; while alarms are on, each
 * becomes a toast with an optional click action that opens its URL, and a Settings action. The
 * ToastNotifier pulls from the queue through TryDequeue. Turning alarms off or resetting empties
 * the queue, and Dispose detaches from the push service and disposes the notifier given through
 * SetToastNotifier.
 */
using System;
using System.Windows;
using Formula.Core.Extensions;
using Formula.Services.Log.Handlers;
using NCNotification;
using ZalvoMex.Managers;
using ZalvoMex.Services.Notifications;
using ZalvoMex.ViewModels;
using INotificationService = ZalvoMex.Services.INotificationService;
using Formula.Services.Platform.Services;
using Formula.Services.Platform.Sts.Data;
using System.Collections.Concurrent;
using System.Diagnostics;
using Formula.Domain;
using ZalvoMex.Events;
using ZalvoMex.Models;
using Purple.Services.Menu.Constants;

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

        /// <summary>
        /// Toasts waiting for the notifier, oldest first.
        /// </summary>
        private readonly ConcurrentQueue<IToastMessage> _toastMessages = new ConcurrentQueue<IToastMessage>();

        private bool _disposed;

        /// <summary>
        /// Shows the toast pop-ups; disposed together with this service.
        /// </summary>
        private ToastNotifier _toastNotifier;

        /// <summary>
        /// Notification options that the shown toasts follow.
        /// </summary>
        private readonly NotificationSetting _notificationSetting;

        public NotificationService(IDimmingNativeService dimmingNativeService, ILogHandler logHandler, IGameInfoManager gameInfoManager,
                                   INavigationViewContext navigationViewContext, ISystemPushMessageService systemPushMessageService,
                                   ISystemTrayService systemTrayService, NotificationSetting notificationSetting)
        {
            _dimmingNativeService = dimmingNativeService;
            _logHandler = logHandler;
            _gameInfoManager = gameInfoManager;
            _navigationViewContext = navigationViewContext;
            _systemPushMessageService = systemPushMessageService;
            _systemTrayService = systemTrayService;
            _notificationSetting = notificationSetting;
            // The subscription lasts for the service's lifetime; Dispose removes it.
            _systemPushMessageService.MessageReceived += OnSystemPushMessageReceived;
        }

        public NotificationSetting Setting => _notificationSetting;

        /// <summary>
        /// Keeps the current enabled state and saves only the new position.
        /// </summary>
        public void ChangePosition(AlarmPosition position) => _notificationSetting.Save(_notificationSetting.IsEnabled, position);

        public void EnableNotification(bool isEnable)
        {
            _notificationSetting.Save(isEnable, _notificationSetting.Position);
            // Toasts already queued are dropped when alarms are turned off; no new ones are queued
            // while alarms are off, because the push handler checks the setting.
            if (!isEnable)
                ClearToasts();
        }

        /// <summary>
        /// Back to the default alarm setting; the waiting toasts are dropped.
        /// </summary>
        public void Reset()
        {
            _notificationSetting.Save(Infrastructure.SettingDefaultValue.Alarm.UseAlarm, Infrastructure.SettingDefaultValue.Alarm.AlarmPosition);
            ClearToasts();
        }

        /// <summary>
        /// The next toast to show; none while the window is dimmed, so that toasts wait for it.
        /// </summary>
        public bool TryDequeue(out IToastMessage toastMessage)
        {
            toastMessage = null;
            // The dimmed check comes first, so nothing leaves the queue while the window is
            // dimmed, and the out value stays null.
            return !_dimmingNativeService.GetIsDimmed() && _toastMessages.TryDequeue(out toastMessage);
        }

        /// <summary>
        /// Kept only so that Dispose can dispose it.
        /// </summary>
        internal void SetToastNotifier(ToastNotifier toastNotifier) => _toastNotifier = toastNotifier;

        private void OnSystemPushMessageReceived(object sender, SystemPushMessageEventArgs e)
        {
            if (!_notificationSetting.IsEnabled)
            {
                _logHandler.Debug($"Notification off, not shown: {e.Title}");
                return;
            }

            // The URL is copied into a local, so the click closure captures the string rather than
            // the event args.
            var url = e.Url;
            // A game push gets the game image, and an empty URL gives no click action.
            _toastMessages.Enqueue(new ToastMessage
            {
                ToastMessageViewType = ToastMessageViewType.Normal,
                ToastMessageImageType = e is GameSystemPushMessageEventArgs ? ToastMessageImageType.Game : ToastMessageImageType.None,
                Title = e.Title,
                Message = e.Message,
                ClickAction = string.IsNullOrEmpty(url) ? (Action)null : () => Process.Start(url),
                // The toast's Settings button brings the window back (from the tray too) and opens the settings page on its
                // alarm tab, where the toasts are set.
                SettingAction = () =>
                {
                    _systemTrayService?.Normalize();
                    _navigationViewContext.SetCurrentSettingMenu(MenuIds.Alarm, true);
                }
            });
        }

        private void ClearToasts()
        {
            // Drains by dequeuing until empty; a toast that another thread enqueues during the
            // loop may be taken too.
            while (_toastMessages.TryDequeue(out _))
            {
            }
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            // The flag is set before the cleanup, so a second call returns at once.
            _disposed = true;
            _systemPushMessageService.MessageReceived -= OnSystemPushMessageReceived;
            _toastNotifier?.Dispose();
        }
    }
}
