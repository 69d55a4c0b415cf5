/*
 * Event data that carries the RemoteError handed to RemoteError subscribers.
 */
using System;
namespace YetiAgentRemote.NetStandard
{
    public class RemoteErrorEventArgs : EventArgs
    {
        public RemoteErrorEventArgs(RemoteError remoteError)
        {
            RemoteError = remoteError;
        }

        public RemoteError RemoteError { get; set; }
    }
}
