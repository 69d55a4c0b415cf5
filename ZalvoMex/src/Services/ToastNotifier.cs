/*
 * Shows queued toast notifications one at a time in a fixed-size notification window. A one-second
 * timer, run on the UI dispatcher, checks whether a toast is on screen and otherwise takes the
 * next message from the notification service. Disposing stops the timer, clears the shown
 * notifications on the UI thread and disposes the view model.
 */
using JetBrains.Annotations;
using NCNotification;
using NCNotification.Core.Configuration;
using ZalvoMex.ViewModels;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Timers;
using System.Windows;
using Formula.Core.Extensions;
using NCNotification.Services;
using ZalvoMex.Common;
using ZalvoMex.Services.Notifications;

namespace ZalvoMex.Services
{
    /// <summary>
    /// ToastNotifier를 나타냅니다.
    /// </summary>
    public class ToastNotifier : IDisposable
    {
        private readonly NotificationConfiguration _notificationConfiguration;

        private const string DefaultTemplateName = "ToastNotificationTemplate";

        private const int DefaultToastWidth = 356;

        private const int DefaultToastHeight = 125;

        private const int DefaultMargin = 0;

        /// <summary>
        /// Static, so every instance shares one dialog service; a later instance reuses the first
        /// one's.
        /// </summary>
        private static NotificationDialogService _dialogService;

        private bool _disposed;

        private ToastNotificationViewModel _notifier;

        /// <summary>
        /// Looks for the next toast once a second, on the UI thread.
        /// </summary>
        private readonly IDisposable _subscription;

        public ToastNotifier([NotNull] NotificationService notificationService)
        {
            // Toast window of 356 by 125 with no margin, drawn with the named template.
            _notificationConfiguration = new NotificationConfiguration(DefaultToastWidth, DefaultToastHeight, DefaultMargin, DefaultTemplateName);
            _dialogService = _dialogService ?? new NotificationDialogService();
            _notifier = new ToastNotificationViewModel(notificationService);
            _subscription = Observable.Interval(TimeSpan.FromSeconds(1))
                                      .Subscribe(_ => Application.Current?.Dispatcher.Invoke(() => ShowNext(notificationService)));
        }

        /// <summary>
        /// One toast at a time: the next one shows once the one on screen is closed.
        /// </summary>
        [SuppressMessage("ReSharper", "InvertIf")]
        private void ShowNext(NotificationService notificationService)
        {
            // A toast stays the current one until its ToastMessage is null again, and every tick
            // until then returns here.
            if (_notifier.ToastMessage != null)
                return;

            // Earlier notification windows are cleared before a new one is shown, and also on
            // ticks when the queue is empty.
            _dialogService.ClearNotifications();
            if (notificationService.TryDequeue(out var toastMessage))
            {
                _notifier.ToastMessage = toastMessage;
                _dialogService.ShowNotificationWindow(_notifier, _notificationConfiguration);
            }
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            _subscription.Dispose();
            // When Application.Current is already null, the clearing is skipped.
            Application.Current?.Dispatcher.Invoke(() => _dialogService.ClearNotifications());
            _notifier.Dispose();
        }
    }
}
