/*
 * Implements ISystemPushMessageHandler, exposing MessageReceived as a field-like event that
 * subscribers attach handlers to.
 */
using System;
using Formula.Infrastructure.ApplicationInsights;
using ZalvoMex.Events;
using ZalvoMex.Models.Notifications;

namespace ZalvoMex.Services.Notifications
{
    public class SystemPushMessageHandler : ISystemPushMessageHandler
    {
        public event EventHandler<SystemPushMessageEventArgs> MessageReceived;
    }
}
