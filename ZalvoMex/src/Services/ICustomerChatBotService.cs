/*
 * Declares the unread-message badge refresh for a home menu item, with a timer that is started for
 * such an item, stopped, and announced through OccurredTimer.
 */
using System;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using ZalvoMex.Extensions;
using ZalvoMex.Services.Menu;
using ZalvoMex.Models;
using ZalvoMex.Managers;
using Formula.Data.Game;

namespace ZalvoMex.Services
{
    /// <summary> 고객센터 챗봇 서비스 인터페이스 </summary>
    public interface ICustomerChatBotService
    {
        Task UpdateUnreadMessageBadgeAsync(PurpleHomeMenuItem homeMenuItem);
        event EventHandler OccurredTimer;
        void StartTimer(PurpleHomeMenuItem homeMenuItem);
        void StopTimer();
    }
}
