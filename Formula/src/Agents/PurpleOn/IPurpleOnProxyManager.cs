using System;
using YetiAgentRemote.NetStandard;

namespace Formula.Agents.PurpleOn
{
    /// <summary>
    /// The launcher's one link to the overlay agent (010's YetiAgentRemote): its port, the
    /// connection, and the messages in and out.
    /// </summary>
    public interface IPurpleOnProxyManager
    {
        bool IsConnected { get; }

        int Port { get; }

        event EventHandler Connected;

        event EventHandler Disconnected;

        event EventHandler<RemoteMessage> MessageReceived;

        /// <summary>
        /// Picks the port of the next connection (a new agent is started with it).
        /// </summary>
        int GetAvailablePort();

        void Connect();

        void Disconnect();

        void Send(PurpleOnMessageId id, object data = null);
    }
}
