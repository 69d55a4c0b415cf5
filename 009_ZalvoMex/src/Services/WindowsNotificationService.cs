using Formula.Core.Diagnostics;
using Formula.Services.Log.Handlers;
using Microsoft.Toolkit.Uwp.Notifications;
using ZalvoMex.Models;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Game;
using ZalvoMex.UI;
using ZalvoMex.Agents.Uwp;
using UserNotification;
using Windows.UI.Notifications;
using static Formula.Core.Extensions.ProcessExtensions;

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
    }
}
