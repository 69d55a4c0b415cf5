// Stand-in for the local overlay agent that YetiAgentRemote reaches at ws://localhost:{port}/purple-on.
using System;
using System.Net;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace PurpleOnAgent
{
    /// <summary>
    /// Serves /purple-on on the loopback address and port given, until disposed.
    /// </summary>
    public class PurpleOnServer : IDisposable
    {
        private readonly WebSocketServer _server;

        public PurpleOnServer(int port)
        {
            _server = new WebSocketServer(IPAddress.Loopback, port);
            _server.AddWebSocketService<PurpleOnService>("/purple-on");
            _server.Start();
        }

        public void Dispose()
        {
            _server.Stop();
        }

        /// <summary>
        /// Answers each text message with the message it received.
        /// </summary>
        private class PurpleOnService : WebSocketBehavior
        {
            protected override void OnMessage(MessageEventArgs e)
            {
                if (e.IsText) Send(e.Data);
            }
        }
    }
}
