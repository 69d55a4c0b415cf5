using Formula.Services.Log.Handlers;
using Microsoft.Toolkit.Uwp.Notifications;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using System;
using System.IO;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 윈도우 알림 서비스
    /// </summary>
    public class WindowsNotificationService : IWindowsNotificationService
    {
        /// <summary>
        /// Icon file shown on Windows toasts.
        /// </summary>
        private const string PurpleLogoIconName = "purple.ico";

        private readonly AppManager _appManager;

        private readonly ILogHandler _logHandler;

        public WindowsNotificationService(AppManager appManager, ILogHandler logHandler)
        {
            _appManager = appManager;
            _logHandler = logHandler;
        }

        /// <summary>
        /// Shows the text as a Windows toast, with the purple logo beside the program when it is there.
        /// </summary>
        public void Show(string content)
        {
            var builder = new ToastContentBuilder().AddText(content);
            var iconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PurpleLogoIconName);
            if (File.Exists(iconPath))
                builder.AddAppLogoOverride(new Uri(iconPath));
            _logHandler.Debug($"Windows notification: {content}");
            builder.Show();
        }
    }
}
