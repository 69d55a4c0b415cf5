/*
 * Runs one STOMP session over a WebSocketSharp socket. ConnectAsync opens the socket, the open
 * handler sends CONNECT with the configured credentials, and the awaited result becomes true on
 * CONNECTED or false on ERROR, a socket error or a close. CONNECTED also sends SUBSCRIBE for the
 * topic and starts a timer that writes newline heartbeats. MESSAGE bodies go out through
 * MessageReceived and failures through ErrorRecieved, while a close releases the timer and socket
 * via Clear and raises Disconnected. Clear and DisconnectAsync take the socket field by atomic
 * exchange, so only one of them releases a given socket.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using CalteVik.Event;
using WebSocketSharp;
using Timer = System.Timers.Timer;

namespace CalteVik.Stomp
{
    /// <summary>
    /// コネクションクラス
    /// </summary>
    public class Connection : IConnection
    {
        /// <summary>
        /// Serves as both values of the heart-beat header and as the timer period: 10 s gives
        /// "10000,10000" and a send every 10000 ms.
        /// </summary>
        private readonly TimeSpan HeartbeatInterval = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Guards only the connecting flag; every other field is read and replaced without it.
        /// </summary>
        private readonly object _lock = new object();
        private readonly StompFrameConverter _converter;
        private LimeStompConfig _config;
        /// <summary>
        /// Replaced on each ConnectAsync; the first of CONNECTED, ERROR, a socket error or a close
        /// settles it.
        /// </summary>
        private TaskCompletionSource<bool> _connectionTaskCompletionSource;
        private bool _disposed;
        private Timer _heartBeatTimer;

        /// <summary>
        /// Stays set for the length of ConnectAsync, so a second call made during the handshake
        /// returns false.
        /// </summary>
        private bool _isConnecting;
        private DateTime _lastHeartBeartTime;
        private WebSocket _webSocket;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Connection()
        {
            _converter = new StompFrameConverter();
        }

        private bool IsConnecting
        {
            get
            {
                lock (_lock)
                {
                    return _isConnecting;
                }
            }

            set
            {
                lock (_lock)
                {
                    _isConnecting = value;
                }
            }
        }

        /// <summary>
        /// エラーメッセージ受信
        /// </summary>
        public event EventHandler<ConnectionErrorEventArgs> ErrorRecieved;

        /// <summary>
        /// メッセージ受信イベント
        /// </summary>
        public event EventHandler<StompMessageEventArgs> MessageReceived;

        /// <summary>
        /// 切断イベント
        /// </summary>
        public event EventHandler<ConnectionEventArgs> Disconnected;

        /// <summary>
        /// 接続状態を示すプロパティ
        /// </summary>
        public bool IsConnected => _webSocket?.IsAlive ?? false;

        /// <summary>
        /// 接続設定
        /// </summary>
        public LimeStompConfig Config => _config;

        /// <summary>
        /// 切断し、接続状態を更新
        /// </summary>
        public Task DisconnectAsync()
        {
            if (!IsConnected) return Task.CompletedTask;
            // The close is not awaited; the returned task completes before OnClose fires. The
            // socket is let go at once and its close only raises Disconnected, so it cannot fail
            // or clear a socket that a later ConnectAsync opens.
            var webSocket = System.Threading.Interlocked.Exchange(ref _webSocket, null);
            if (webSocket == null) return Task.CompletedTask;
            // Detaching these keeps later events from the released socket out of the result,
            // message and Clear logic.
            webSocket.OnError -= WebSocketOnError;
            webSocket.OnMessage -= WebSocketOnOnMessage;
            webSocket.OnClose -= WebSocketOnOnClose;
            webSocket.OnOpen -= WebSocketOnOnOpen;
            webSocket.OnClose += (sender, e) => RaiseDisconnectedEvent();
            webSocket.CloseAsync();
            return Task.CompletedTask;
        }

        /// <summary>
        /// 接続する
        /// </summary>
        /// <param name="config">コネクションの設定</param>
        /// <returns>接続の成否</returns>
        public async Task<bool> ConnectAsync(LimeStompConfig config)
        {
            // A null config throws; a call made during another handshake or while a socket is
            // alive returns false and changes nothing.
            if (config == null) throw new ArgumentNullException(nameof(config));
            if (IsConnecting || (_webSocket?.IsAlive ?? false)) return false;

            IsConnecting = true;
            var accepted = false;
            try
            {
                // Releases the timer and any dead socket left by an earlier session before new
                // ones are made.
                Clear();

                _connectionTaskCompletionSource = new TaskCompletionSource<bool>();
                // Must be set before the socket opens, because the open handler and OnConnected
                // read the credentials, client ID and topic from it.
                _config = config;
                
                // With EmitOnPing set, ping frames also raise OnMessage, where the text check
                // drops them.
                _webSocket = new WebSocket(config.Host.AbsoluteUri)
                {
                    EmitOnPing = true
                };
                // Handlers are attached before connecting so that the open event which sends
                // CONNECT cannot be missed.
                _webSocket.OnError += WebSocketOnError;
                _webSocket.OnMessage += WebSocketOnOnMessage;
                _webSocket.OnClose += WebSocketOnOnClose;
                _webSocket.OnOpen += WebSocketOnOnOpen;

                // Returns at once; the await below ends only when a handler settles the completion
                // source.
                _webSocket.ConnectAsync();

                accepted = await _connectionTaskCompletionSource.Task.ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                // Failures are reported through the event instead of being thrown, and accepted
                // stays false.
                RaiseErrorRecievedEvent(new StompException("ConnectAsync", exception));
            }

            IsConnecting = false;
            // The result needs both the broker's CONNECTED and a live socket, so an ERROR reply
            // or a CONNECTED frame followed by an immediate close reports false.
            return accepted && IsConnected;
        }

        /// <summary>
        /// リソースの解放
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// リソースの解放
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (_disposed) return;
            if (disposable)
            {
                Clear();
            }

            _disposed = true;
        }

        private void Clear()
        {
            // The socket's close handler clears on its own thread while Dispose may too: each
            // field is taken once.
            var heartBeatTimer = System.Threading.Interlocked.Exchange(ref _heartBeatTimer, null);
            if (heartBeatTimer != null)
            {
                heartBeatTimer.Stop();
                heartBeatTimer.Elapsed -= HeartBeatTimerOnElapsed;
                heartBeatTimer.Dispose();
            }

            var webSocket = System.Threading.Interlocked.Exchange(ref _webSocket, null);
            if (webSocket != null)
            {
                // Handlers come off before Dispose so that a close raised while disposing does not
                // run this instance's close handler and Clear again.
                webSocket.OnError -= WebSocketOnError;
                webSocket.OnMessage -= WebSocketOnOnMessage;
                webSocket.OnClose -= WebSocketOnOnClose;
                webSocket.OnOpen -= WebSocketOnOnOpen;
                ((IDisposable)webSocket).Dispose();
            }
        }

        private void SetConnectResult(bool isConnect)
        {
            // TrySetResult lets only the first outcome count; before the first ConnectAsync the
            // source is null and the call does nothing.
            _connectionTaskCompletionSource?.TrySetResult(isConnect);
        }

        private void Send(string message)
        {
            // Drops the send without error when no socket is alive, for example a timer tick after
            // a close.
            if (_webSocket?.IsAlive != true) return;
            _webSocket.Send(message);
        }

        private void Send(StompFrame frame)
        {
            var message = _converter.ConvertStompFrameToString(frame);
            Send(message);
        }

        private void WebSocketOnOnOpen(object sender, EventArgs e)
        {
            // Offers STOMP 1.0 to 2.0 and heart-beat "10000,10000", meaning each side sends and
            // expects a beat every 10000 ms.
            var connectFrame = new StompFrame(StompCommand.CONNECT)
            {
                Headers =
                {
                    { "accept-version", "1.0,1.1,2.0"},
                    { "heart-beat", $"{(int)HeartbeatInterval.TotalMilliseconds},{(int)HeartbeatInterval.TotalMilliseconds}"},
                    { "login", _config.LoginCode},
                    { "passcode", _config.PassCode},
                    { "id", _config.ClientId},
                    { "Authorization", _config.Auth }
                }
            };

            Send(connectFrame);
        }

        private void WebSocketOnOnClose(object sender, CloseEventArgs e)
        {
            // A close during the handshake ends ConnectAsync with false; after CONNECTED the
            // result is already set and this call changes nothing.
            SetConnectResult(false);
            OnDisconnected();
        }

        private void WebSocketOnOnMessage(object sender, MessageEventArgs e)
        {
            if (!e.IsText) return;
            
            // A null result means the first line is not a command name.
            var frame = _converter.ConvertStringToStompFrame(e.Data);
            if (frame != null)
            {
                switch (frame.Command)
                {
                    case StompCommand.ERROR:
                        SetConnectResult(false);
                        // Uses the message header when present, otherwise the whole raw frame
                        // text.
                        var msg = frame.Headers.TryGetValue("message", out var value) ? value : e.Data;
                        RaiseErrorRecievedEvent(new StompException("ERROR Command: " + msg));
                        DisconnectAsync();
                        break;

                    case StompCommand.CONNECTED:
                        // The result is set before OnConnected runs, so ConnectAsync may resume
                        // before the SUBSCRIBE is sent.
                        SetConnectResult(true);
                        OnConnected();
                        break;

                    case StompCommand.MESSAGE:
                        RaiseMessageReceivedEvent(frame.Body);
                        break;
                }

                _lastHeartBeartTime = DateTime.Now;
                return;
            }

            // A heartbeat arrives as "\n": ReadLine yields an empty first line, no command parses,
            // the frame is null, and control reaches here.
            if (string.Equals(e.Data, "\n", StringComparison.OrdinalIgnoreCase))
            {
                _lastHeartBeartTime = DateTime.Now;
                return;
            }
            
            // Unparsed text is reported, but the connection stays open.
            RaiseErrorRecievedEvent(new StompException("WebSocketOnOnMessage: " + e.Data));
        }

        private void OnConnected()
        {
            var subscribeFrame = new StompFrame(StompCommand.SUBSCRIBE);
            subscribeFrame.Headers["destination"] = _config.Topic;
            // The subscription id reuses the client ID that CONNECT sent as its id header.
            subscribeFrame.Headers["id"] = _config.ClientId;
            Send(subscribeFrame);

            // Replaces any earlier timer; with the default AutoReset it ticks every 10000 ms until
            // Clear stops it.
            _heartBeatTimer?.Dispose();
            _heartBeatTimer = new Timer(HeartbeatInterval.TotalMilliseconds);
            _heartBeatTimer.Elapsed += HeartBeatTimerOnElapsed;
            _heartBeatTimer.Start();
        }

        private void OnDisconnected()
        {
            Clear();
            RaiseDisconnectedEvent();
        }

        private void HeartBeatTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            Send("\n");
        }

        private void WebSocketOnError(object sender, ErrorEventArgs e)
        {
            // An error during the handshake ends ConnectAsync with false.
            SetConnectResult(false);
            RaiseErrorRecievedEvent(new StompException("WebSocket ERROR", e.Exception));
            // Closing the socket here lets it go, and its close then raises Disconnected.
            DisconnectAsync();
        }

        #region EventHandler

        private void RaiseDisconnectedEvent()
        {
            Disconnected?.Invoke(this, new ConnectionEventArgs(this));
        }

        private void RaiseErrorRecievedEvent(Exception exception)
        {
            ErrorRecieved?.Invoke(this, new ConnectionErrorEventArgs(exception));
        }

        private void RaiseMessageReceivedEvent(string message)
        {
            MessageReceived?.Invoke(this, new StompMessageEventArgs(message));
        }

        #endregion
    }
}
