/*
 * Carries a received message to MessageReceived handlers; Connection passes the trimmed body of
 * each MESSAGE frame it parses.
 */
using System;

namespace CalteVik.Event
{
    /// <summary>
    /// メッセージ受信
    /// </summary>
    /// <inheritdoc />
    public class StompMessageEventArgs : EventArgs
    {
        public StompMessageEventArgs(string message)
        {
            Message = message;
        }

        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message { get; }
    }
}
