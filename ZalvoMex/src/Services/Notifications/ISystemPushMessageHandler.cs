/*
 * Contract pairing a Send method with a MessageReceived event, both carrying
 * SystemPushMessageEventArgs.
 */
using System;
using ZalvoMex.Events;

namespace ZalvoMex.Services.Notifications
{
    public interface ISystemPushMessageHandler
    {
        event EventHandler<SystemPushMessageEventArgs> MessageReceived;

        void Send(SystemPushMessageEventArgs message);
    }
}
