using System;
using Formula.Services.Log.Handlers;
using YetiAgentRemote.NetStandard;

namespace Formula.Agents.PurpleOn
{
    /// <summary>
    /// Owns the one YetiAgentRemote.
    /// </summary>
    public class PurpleOnProxyManager : IPurpleOnProxyManager
    {
        private readonly YetiAgentRemote.NetStandard.YetiAgentRemote _remote;
        private readonly ILogHandler _logHandler;

        public PurpleOnProxyManager(YetiAgentRemote.NetStandard.YetiAgentRemote remote, ILogHandler logHandler)
        {
            _remote = remote;
            _logHandler = logHandler;
            _remote.Connected += (sender, e) => Connected?.Invoke(this, EventArgs.Empty);
            _remote.Disconnected += (sender, e) => Disconnected?.Invoke(this, EventArgs.Empty);
            _remote.MessageReceived += (sender, e) => MessageReceived?.Invoke(this, RemoteMessage.Parse(e.Message));
            _remote.InnerError += (sender, e) => _logHandler.WriteError($"[PurpleOnProxyManager] {e.Exception?.Message}");
        }

        public bool IsConnected => _remote.IsConnected;

        public int Port => _remote.Port;

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event EventHandler<RemoteMessage> MessageReceived;

        public int GetAvailablePort() => _remote.GetAvailablePort();

        /// <summary>
        /// Connects on the port picked last; the first connection picks one.
        /// </summary>
        public void Connect()
        {
            if (_remote.EndPoint == null)
                _remote.GetAvailablePort();
            _remote.TurnOn();
        }

        public void Disconnect() => _remote.TurnOff();

        public void Send(PurpleOnMessageId id, object data = null) => _remote.RequestMessage((int)id, data);
    }
}
