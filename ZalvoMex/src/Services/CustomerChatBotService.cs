/*
 * A chat bot helper. While its timer runs, it raises OccurredTimer each period and then sets a
 * home menu item's Count from the unread message count reported by the works API service.
 * StartTimer replaces any earlier timer, StopTimer disposes the current one, and Dispose stops it
 * once. An exception from the badge refresh is logged rather than leaving the timer callback.
 */
using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using Formula.Services.Platform;
using ZalvoMex.Extensions;
using ZalvoMex.Models;
using ZalvoMex.Services.Game;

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
        /// Period in milliseconds given to each new timer.
        /// </summary>
        private readonly double _interval;

        private bool _disposed = false;
        private System.Timers.Timer _timer;
        private EventHandler _chatBotStateChangedHandler;
        #endregion Fields

        /// <param name="interval">The timer's period, in milliseconds.</param>
        public CustomerChatBotService(IAppServiceContainer appServiceContainer, ILogHandler logHandler, double interval)
        {
            _appServiceContainer = appServiceContainer;
            _logHandler = logHandler;
            _interval = interval;
        }

        public event EventHandler OccurredTimer;

        /// <summary>
        /// The home menu's badge counts the chat bot messages the signed-in user has not read.
        /// </summary>
        public async Task UpdateUnreadMessageBadgeAsync(PurpleHomeMenuItem homeMenuItem)
        {
            var purpleWorksApiService = _appServiceContainer.PurpleWorksApiService;
            // When the container has no API service, Count is left unchanged.
            if (purpleWorksApiService == null)
                return;

            homeMenuItem.Count = await purpleWorksApiService.GetChatBotUnreadMessageCountAsync();
        }

        /// <summary>
        /// Each period raises OccurredTimer and refreshes the menu's badge.
        /// </summary>
        public void StartTimer(PurpleHomeMenuItem homeMenuItem)
        {
            // Disposing any old timer first prevents two timers from refreshing the same badge.
            StopTimer();
            _timer = new System.Timers.Timer(_interval);
            // The async lambda runs as async void on the timer's thread-pool thread. The try block
            // matters because an exception escaping async void there would end the process.
            _timer.Elapsed += async (sender, args) =>
            {
                OccurredTimer?.Invoke(this, EventArgs.Empty);
                try
                {
                    await UpdateUnreadMessageBadgeAsync(homeMenuItem);
                }
                catch (Exception e)
                {
                    _logHandler.WriteError($"[{nameof(CustomerChatBotService)}] {e.Message}");
                }
            };
            _timer.Start();
        }

        public void StopTimer()
        {
            // The null-conditional call lets StopTimer run before StartTimer, or twice in a row.
            _timer?.Dispose();
            _timer = null;
        }

        public void Dispose()
        {
            // Second and later calls return at once, so the timer is stopped a single time.
            if (_disposed)
                return;

            _disposed = true;
            StopTimer();
        }
    }
}
