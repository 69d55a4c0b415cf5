/*
 * Connects to a local WebSocket server and exchanges JSON messages with it, reporting state
 * changes and failures through events. GetAvailablePort picks a free port above the previous one
 * and builds the EndPoint, which TurnOn then needs to open a socket. Each new socket has its
 * handlers linked on creation and unlinked in Clear before it is closed, so only the current
 * socket drives IsConnected. A close from the server runs TurnOff, which drops the socket.
 * Outgoing requests are serialized by MessageBuilder and sent only while the socket is alive; send
 * failures go to InnerError instead of being thrown.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using WebSocketSharp;
using ErrorEventArgs = WebSocketSharp.ErrorEventArgs;

namespace YetiAgentRemote.NetStandard
{
    public class YetiAgentRemote
    {
        /// <summary>
        /// Step added to Port before each free-port search.
        /// </summary>
        public const int IncreasePortValue = 100;
        /// <summary>
        /// Default path appended to the endpoint URL by GetAvailablePort.
        /// </summary>
        private const string DefaultWebSocketProtocol = "/purple-on";
        public readonly int DefaultRemotePort;
        public readonly int MaximumPort;
        private bool _isConnected;
        private WebSocket _webSocket;
        /// <summary>
        /// Port starts at the default, so the first search begins one step above it: 28400 gives
        /// 28500.
        /// </summary>
        public YetiAgentRemote(int defaultRemotePort = 28400, int maximumPort = 29000)
        {
            DefaultRemotePort = defaultRemotePort;
            MaximumPort = maximumPort;
            Port = DefaultRemotePort;
        }

        public string WebSocketPath { get; private set; }
        public int Port { get; private set; }

        public string EndPoint { get; private set; }

        public bool IsTurnedOn { get; private set; }

        /// <summary>
        /// Connected or Disconnected fires only when the value actually changes, so Clear setting
        /// false on an already disconnected remote raises nothing.
        /// </summary>
        public bool IsConnected
        {
            get => _isConnected;
            private set
            {
                bool connectionChanged = _isConnected != value;
                _isConnected = value;
                if (connectionChanged)
                {
                    if (_isConnected)
                        OnConnected();
                    else
                        OnDisconnected();
                }
            }
        }

        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler<YetiMessageEventArgs> MessageReceived;
        public event EventHandler<YetiMessageEventArgs> MessageSent;
        public event EventHandler<RemoteErrorEventArgs> RemoteError;
        public event EventHandler<ExceptionEventArgs> InnerError;

        private void OnConnected()
        {
            // Subscribers receive null instead of EventArgs.Empty.
            Connected?.Invoke(this, null);
        }

        private void OnDisconnected()
        {
            Disconnected?.Invoke(this, null);
        }

        private void OnMessageReceived(string message)
        {
            if(MessageReceived != null) MessageReceived.Invoke(this, new YetiMessageEventArgs(message));
        }
        private void RaiseMessageSent(string message)
        {
            if(MessageSent != null) MessageSent.Invoke(this, new YetiMessageEventArgs(message));
        }
        /// <summary>
        /// A null error is reported as an inner NullReferenceException rather than passed to
        /// RemoteError subscribers.
        /// </summary>
        private void OnRemoteError(RemoteError error)
        {
            if (error == null)
            {
                OnInnerError(new NullReferenceException("RemoteError is null"));
                return;
            }

            if (RemoteError != null) RemoteError.Invoke(this, new RemoteErrorEventArgs(error));
        }

        private void OnInnerError(Exception ex)
        {
            if (InnerError != null) InnerError.Invoke(this, new ExceptionEventArgs(ex));
        }

        /// <summary>
        /// Stores the path, searches for a free port starting one step above the current Port, and
        /// rebuilds EndPoint from the resulting Port; a null path throws before Port or EndPoint
        /// change.
        /// </summary>
        public int GetAvailablePort(string webSocketPath = DefaultWebSocketProtocol)
        {
            WebSocketPath = webSocketPath ?? throw new ArgumentNullException(nameof(webSocketPath));
            try
            {
                // Advances Port as a side effect, so each call starts further on and wraps back at
                // MaximumPort.
                var startingPort = GetPort();

                // Ports in use are read once here as snapshots of active TCP connections, TCP
                // listeners and UDP listeners, each filtered to ports at or above the start.
                var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                var tcpConnectionPorts = ipGlobalProperties.GetActiveTcpConnections()
                    .Where(n => n.LocalEndPoint.Port >= startingPort).Select(n => n.LocalEndPoint.Port);

                var tcpListenerPorts = ipGlobalProperties.GetActiveTcpListeners()
                    .Where(n => n.Port >= startingPort).Select(n => n.Port);

                var udpListenerPorts = ipGlobalProperties.GetActiveUdpListeners()
                    .Where(n => n.Port >= startingPort).Select(n => n.Port);

                // Takes the first candidate used by none of the three sets: with 28500 and 28501
                // busy, the result is 28502.
                var availablePort = Enumerable.Range(startingPort, ushort.MaxValue)
                    .Where(i => !tcpConnectionPorts.Contains(i))
                    .Where(i => !tcpListenerPorts.Contains(i))
                    .Where(i => !udpListenerPorts.Contains(i))
                    .FirstOrDefault();

                Port = availablePort;
            }
            catch (Exception)
            {
                // Any failure while querying falls back to the default port without reporting an
                // error.
                Port = DefaultRemotePort;
            }
            finally
            {
                EndPoint = CreateLocalhostEndPoint(Port, WebSocketPath);
            }

            return Port;
        }

        /// <summary>
        /// Resets to the default once Port reaches MaximumPort, then adds the step: with defaults,
        /// 28950 becomes 29050, and the next call resets to 28400 and returns 28500.
        /// </summary>
        private int GetPort()
        {
            if (Port >= MaximumPort) Port = DefaultRemotePort;
            return Port += IncreasePortValue;
        }

        private static string CreateLocalhostEndPoint(int port, string path)
        {
            return $"ws://localhost:{port}{path}";
        }

        /// <summary>
        /// Expects EndPoint to have been set by GetAvailablePort; the connection opens
        /// asynchronously, and IsConnected turns true only when the socket reports open.
        /// </summary>
        public void TurnOn()
        {
            IsTurnedOn = true;
            Connect();
        }

        /// <summary>
        /// Also run by the socket's close handler, so a close from the server leaves the remote
        /// turned off and nothing reconnects.
        /// </summary>
        public void TurnOff()
        {
            IsTurnedOn = false;
            Clear(_webSocket);
            _webSocket = null;
        }

        private void Connect()
        {
            // Closes any previous socket first, so at most one socket has handlers linked to this
            // instance.
            Clear(_webSocket);

            _webSocket = new WebSocket(EndPoint);
            LinkEvents(_webSocket);
            _webSocket.ConnectAsync();
        }

        private void Clear(WebSocket ws)
        {
            try
            {
                // Even with no socket, the finally block still sets IsConnected to false.
                if (ws == null) return;
                // Handlers are removed before Close so that closing a replaced socket cannot
                // trigger OnWebSocketClose and TurnOff.
                UnlinkEvents(ws);
                ws.Close();
            }
            catch (Exception e)
            {
                // Errors are reported to InnerError and then still propagate to the caller of
                // Connect or TurnOff.
                OnInnerError(e);
                throw;
            }
            finally
            {
                IsConnected = false;
            }
        }

        private void OnWebSocketError(object sender, ErrorEventArgs e)
        {
            // Wraps the library's message in an exception when it supplies none.
            OnInnerError(e.Exception ?? new Exception(e.Message));
        }

        private void OnWebSocketMessage(object sender, MessageEventArgs e)
        {
            // Pings are dropped and only text frames reach MessageReceived; binary data is
            // ignored.
            if (e.IsPing)
                return;

            if (e.IsText)
            {
                try
                {
                    OnMessageReceived(e.Data);
                }
                catch (Exception exception)
                {
                    // A subscriber's exception is reported to InnerError and then rethrown into
                    // the socket's message dispatch.
                    OnInnerError(exception);
                    throw;
                }
            }
        }

        private void OnWebSocketClose(object sender, CloseEventArgs e)
        {
            TurnOff();
        }

        private void OnWebSocketOpen(object sender, EventArgs e)
        {
            // Setting true raises Connected only if the remote was not already connected.
            IsConnected = true;
        }


        private void LinkEvents(WebSocket ws)
        {
            if (ws == null) return;
            ws.OnError += OnWebSocketError;
            ws.OnMessage += OnWebSocketMessage;
            ws.OnClose += OnWebSocketClose;
            ws.OnOpen += OnWebSocketOpen;
        }

        private void UnlinkEvents(WebSocket ws)
        {
            if (ws == null) return;
            ws.OnError -= OnWebSocketError;
            ws.OnMessage -= OnWebSocketMessage;
            ws.OnClose -= OnWebSocketClose;
            ws.OnOpen -= OnWebSocketOpen;
        }

        private void Send(string message)
        {
            // A missing or closed socket is reported through InnerError and the message is dropped
            // rather than thrown.
            if (_webSocket == null || !_webSocket.IsAlive)
            {
                OnInnerError(new Exception("Socket is null or not alive!"));
                return;
            }

            _webSocket.Send(message);
            // MessageSent fires only after the send call returns.
            RaiseMessageSent(message);
        }

        /// <summary>
        /// RequestMessage(5) sends {"id":5,"data":null}, since the serializer settings keep null
        /// values.
        /// </summary>
        public void RequestMessage(int id, object data = null)
        {
            Send(MessageBuilder.BuildMessage(id, data));
        }
    }
}
