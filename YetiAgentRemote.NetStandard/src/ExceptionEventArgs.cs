/*
 * Event data that carries an exception raised inside the remote client.
 */
using System;
namespace YetiAgentRemote.NetStandard
{
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; set; }
    }
}
