using Formula.Data.Game;
using Formula.Services.Log;
using Formula.Services.Log.Handlers;
using Formula.Services.Log.Models.Logis.Params;
using ZalvoMex.Events;
using ZalvoMex.Services.Log;
using System;
using Formula.Services.CALVENIXMenu;
using Formula.Services.CALVENIXMenu.Extensions;

namespace ZalvoMex.Services.Notifications
{
    /// <summary>
    /// Builds notification messages, logs them and raises MessageReceived.
    /// </summary>
    public class SystemPushMessageService : ISystemPushMessageService
    {
        private readonly ILogHandler _logHandler;
        private EventHandler<SystemPushMessageEventArgs> _messageReceived;
    }
}
