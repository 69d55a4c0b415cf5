// Stands in for the Lime HTTP gateway: login/logout, push subscription, push status and system messages on 127.0.0.1.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LimeGateway
{
    /// <summary>
    /// Answers the gateway's routes on a free loopback port. Login takes the Authorization header as the user's push token,
    /// which the platform must have issued (else 401), and opens a session whose token comes back in the Authorization header;
    /// the other routes need that session (else 401). The subscription points at the STOMP endpoint given in the settings;
    /// each group user's push status is kept as last set.
    /// </summary>
    public sealed class LimeGatewayServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, bool> _sessions = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentDictionary<string, bool> _pushStatuses = new ConcurrentDictionary<string, bool>();
        private readonly Func<string, string> _userOfPushToken;
        private readonly object _subscription;
        private readonly IDictionary<string, string> _systemMessages;

        /// <param name="subscribeUrl">STOMP over websocket endpoint, e.g. ws://127.0.0.1:15674/ws.</param>
        /// <param name="topicName">STOMP destination the client subscribes to.</param>
        /// <param name="userOfPushToken">The user of a push token the platform issued, null for another token (the platform stand-in's UserOfPushToken).</param>
        /// <param name="systemMessages">System message table: code to text.</param>
        public LimeGatewayServer(string subscribeUrl, string login, string passcode, string topicName, Func<string, string> userOfPushToken,
                                 IDictionary<string, string> systemMessages = null)
        {
            _userOfPushToken = userOfPushToken;
            _subscription = new { topicName, subscribeUrl, login, passcode };
            _systemMessages = systemMessages ?? new Dictionary<string, string>();

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Host = new Uri($"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/");
            probe.Stop();

            _listener.Prefixes.Add(Host.AbsoluteUri);
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public Uri Host { get; }

        public void Dispose() => _listener.Close();

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }

                var response = context.Response;
                string sent;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) sent = reader.ReadToEnd();
                object answer;
                try { answer = Answer(context.Request.Url.AbsolutePath, context.Request.Headers["Authorization"], string.IsNullOrEmpty(sent) ? new JObject() : JObject.Parse(sent), response); }
                catch (Exception) { answer = Status(response, HttpStatusCode.BadRequest); }

                if (answer != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                    response.ContentType = "application/json;charset=UTF-8";
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                response.Close();
            }
        }

        private object Answer(string path, string authorization, JObject body, HttpListenerResponse response)
        {
            if (path == "/chat/login/loginCALVENIX")
            {
                if (string.IsNullOrEmpty(authorization) || _userOfPushToken(authorization) == null) return Status(response, HttpStatusCode.Unauthorized);
                var session = Guid.NewGuid().ToString("N");
                _sessions[session] = true;
                response.Headers["Authorization"] = session;
                return new { subscriptionInfo = _subscription, feature = new { enableSubscribeTopic = true } };
            }

            if (authorization == null || !_sessions.ContainsKey(authorization)) return Status(response, HttpStatusCode.Unauthorized);

            switch (path)
            {
                case "/chat/logout/logoutCALVENIX":
                    _sessions.TryRemove(authorization, out _);
                    return new { };
                case "/chat/user/getSubscriptionInfo":
                    return new { subscriptionInfo = _subscription };
                case "/chat/updateGroupUserPushStatus":
                    var groupUserId = (string)body["groupUserId"];
                    return new { groupUserId, pushStatus = _pushStatuses[groupUserId] = (bool)body["pushStatus"] };
                case "/chat/getSystemMessagePropertiesList":
                    var list = new List<object>();
                    foreach (var message in _systemMessages) list.Add(new { systemMessageCode = message.Key, systemMessageValue = message.Value });
                    return new { locale = (string)body["langCode"], systemMessageList = list };
                default:
                    return Status(response, HttpStatusCode.NotFound);
            }
        }

        private static object Status(HttpListenerResponse response, HttpStatusCode status)
        {
            response.StatusCode = (int)status;
            return null;
        }
    }
}
