/*
 * Carries the exception behind a connection failure to ErrorRecieved handlers, stored exactly as
 * given, null included.
 */
using System;

namespace CalteVik.Event
{
    /// <summary>
    /// コネクション
    /// </summary>
    /// <inheritdoc />
    public class ConnectionErrorEventArgs : EventArgs
    {
        public ConnectionErrorEventArgs(Exception ex)
        {
            Exception = ex;
        }

        /// <summary>
        /// 例外情報
        /// </summary>
        public Exception Exception { get; }
    }
}
