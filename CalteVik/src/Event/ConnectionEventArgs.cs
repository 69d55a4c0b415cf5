/*
 * Carries the connection that a notification concerns; Connection raises Disconnected with itself
 * both as sender and as this value.
 */
using System;
using CalteVik.Stomp;

namespace CalteVik.Event
{
    /// <summary>
    /// コネクション
    /// </summary>
    /// <inheritdoc />
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(IConnection connection)
        {
            Connection = connection;
        }

        /// <summary>
        /// 通知の対象であるコネクション
        /// </summary>
        public IConnection Connection { get; }
    }
}
