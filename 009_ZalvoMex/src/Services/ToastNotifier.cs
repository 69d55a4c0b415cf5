using JetBrains.Annotations;
using NCNotification;
using NCNotification.Core.Configuration;
using ZalvoMex.ViewModels;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Timers;
using System.Windows;
using Formula.Core.Diagnostics;
using Formula.Core.Extensions;
using NCNotification.Services;
using NCNotification.Themes;
using NCNotification.ViewModel;
using ZalvoMex.Common;
using ZalvoMex.Services.Notifications;
using ZalvoMex.UI.Notifications;
using TaskViewModel = ZalvoMex.ViewModels.TaskViewModel;
using IProcessDispatcher = Formula.Core.Application.IProcessDispatcher;

namespace ZalvoMex.Services
{
    /// <summary>
    /// ToastNotifier를 나타냅니다.
    /// </summary>
    public class ToastNotifier : IDisposable
    {
        private readonly NotificationConfiguration _notificationConfiguration;

        private const string DefaultTemplateName = "ToastNotificationTemplate";

        /// <summary>
        /// Toast size in pixels, used when no other size is configured.
        /// </summary>
        private const int DefaultToastWidth = 356;

        private const int DefaultToastHeight = 125;

        private const int DefaultMargin = 0;

        /// <summary>
        /// Static, so one dialog service is shared by every notifier instance.
        /// </summary>
        private static NotificationDialogService _dialogService;

        private bool _disposed;

        private ToastNotificationViewModel _notifier;
    }
}
