using System;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using Formula.Services.Platform.Enums;
using ZalvoMex.Extensions;
using ZalvoMex.Models;
using ZalvoMex.Models.Authentication;
using ZalvoMex.Services.Chat;
using ZalvoMex.Services.Channel;
using ZalvoMex.Services.Game;
using ZalvoMex.Services.Notification;
using ZalvoMex.Services.Platform;
using ZalvoMex.Services.Social;
using ZalvoMex.Services.UI;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 고객센터 챗봇 서비스
    /// </summary>
    public class CustomerChatBotService : IDisposable, ICustomerChatBotService
    {
        #region Fields
        /// <summary>
        /// AppServiceContainer
        /// </summary>
        private readonly IAppServiceContainer _appServiceContainer;

        /// <summary>
        /// LogHandler
        /// </summary>
        private readonly ILogHandler _logHandler;

        /// <summary>
        /// Readonly, so the timer period is fixed for the service's lifetime; System.Timers.Timer
        /// reads it in milliseconds.
        /// </summary>
        private readonly double _interval;

        private bool _disposed = false;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// Kept so the same delegate can be unsubscribed later.
        /// </summary>
        private EventHandler _chatBotStateChangedHandler;
        #endregion Fields
    }
}
