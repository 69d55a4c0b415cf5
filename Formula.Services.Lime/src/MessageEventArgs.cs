/*
 * Event data for MessageReceived, carrying a parsed push message that LimeClient kept after
 * filtering.
 */
using System;
using Formula.Services.Lime.Data;

namespace Formula.Services.Lime {
    public class MessageEventArgs : EventArgs {
        public LimePushMessage PushMessage { get; }

        public MessageEventArgs(LimePushMessage pushMessage) {
            PushMessage = pushMessage;
        }
    }
}
