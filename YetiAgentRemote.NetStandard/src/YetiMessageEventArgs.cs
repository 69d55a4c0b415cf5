/*
 * Event data holding the text of a message sent or received over the socket.
 */
using System;

namespace YetiAgentRemote.NetStandard
{
    public class YetiMessageEventArgs : EventArgs
    {
        public YetiMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }
}
