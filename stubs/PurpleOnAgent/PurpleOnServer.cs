// Stand-in for the local overlay agent that YetiAgentRemote reaches at ws://localhost:{port}/purple-on.
using System;
using System.Collections.Concurrent;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace PurpleOnAgent
{
    /// <summary>
    /// Serves /purple-on on the loopback address and port given, until disposed: sends the
    /// launcher what the overlay agent asks for and records what the launcher sends.
    /// </summary>
    public class PurpleOnServer : IDisposable
    {
        /// <summary>
        /// The message ids the launcher's PurpleOn code names.
        /// </summary>
        public const int GameControlRequest = 1;
        public const int GameControlResponse = 2;

        private readonly WebSocketServer _server;

        public PurpleOnServer(int port)
        {
            _server = new WebSocketServer(IPAddress.Loopback, port);
            _server.AddWebSocketService<PurpleOnService>("/purple-on", s => s.Received = Received);
            _server.Start();
        }

        /// <summary>
        /// Every message the launcher sent, in order.
        /// </summary>
        public ConcurrentQueue<JObject> Received { get; } = new ConcurrentQueue<JObject>();

        /// <summary>
        /// Sends a message to the connected launcher, as the overlay agent does.
        /// </summary>
        public void Send(int id, object data)
        {
            _server.WebSocketServices["/purple-on"].Sessions.Broadcast(JsonConvert.SerializeObject(new { id, data }));
        }

        public void Dispose()
        {
            _server.Stop();
        }

        /// <summary>
        /// Records each text message and answers it with the message it received.
        /// </summary>
        private class PurpleOnService : WebSocketBehavior
        {
            public ConcurrentQueue<JObject> Received { get; set; }

            protected override void OnMessage(MessageEventArgs e)
            {
                if (!e.IsText) return;
                Received.Enqueue(JObject.Parse(e.Data));
                Send(e.Data);
            }
        }
    }
}
