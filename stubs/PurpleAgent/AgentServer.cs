// Stand-in for the purple-agent process: publishes its port in the shared memory "ngpmmf" and serves wss on [::1].
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace PurpleAgent
{
    /// <summary>
    /// Serves the agent's commands over wss on a free [::1] port, which it writes as a ushort at
    /// offset 0 of "ngpmmf". The shared memory lives while the server does.
    /// </summary>
    public class AgentServer : IDisposable
    {
        private readonly WebSocketServer _server;
        private readonly MemoryMappedFile _portFile;
        /// <summary>
        /// Game id each connected client registered with setClientInfo, by session id.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _clientGames = new ConcurrentDictionary<string, string>();

        public AgentServer()
        {
            var listener = new TcpListener(IPAddress.IPv6Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _server = new WebSocketServer(IPAddress.IPv6Loopback, port, true);
            _server.SslConfiguration.ServerCertificate = CreateCertificate();
            _server.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            _server.AddWebSocketService<AgentSession>("/", s => s.ClientGames = _clientGames);
            _server.Start();

            _portFile = MemoryMappedFile.CreateNew("ngpmmf", 2);
            using (var accessor = _portFile.CreateViewAccessor(0, 2))
            {
                accessor.Write(0, (ushort)port);
            }
        }

        public void Dispose()
        {
            _portFile.Dispose();
            _server.Stop();
        }

        /// <summary>
        /// Self-signed certificate for localhost, made with openssl in a temporary folder (a legacy
        /// encrypted PFX, the kind Mono reads).
        /// </summary>
        private static X509Certificate2 CreateCertificate()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                OpenSsl(dir, "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -subj /CN=localhost -days 1");
                OpenSsl(dir, "pkcs12 -export -legacy -inkey key.pem -in cert.pem -out agent.pfx -passout pass:");
                return new X509Certificate2(Path.Combine(dir, "agent.pfx"), "");
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        private static void OpenSsl(string dir, string arguments)
        {
            var info = new ProcessStartInfo("openssl", arguments)
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEnd();
                if (!process.WaitForExit(30000) || process.ExitCode != 0)
                    throw new InvalidOperationException("openssl " + arguments + ": " + error);
            }
        }

        /// <summary>
        /// One client connection; each command is answered from what the client sent.
        /// </summary>
        private class AgentSession : WebSocketBehavior
        {
            public ConcurrentDictionary<string, string> ClientGames { get; set; }

            protected override void OnMessage(MessageEventArgs e)
            {
                var request = JObject.Parse(e.Data);
                var command = (string)request["cmd"];
                switch (command)
                {
                    case "setClientInfo":
                        ClientGames[ID] = (string)request["gameId"];
                        break;
                    case "bosskey":
                        Reply(command, new JObject { ["needShow"] = request["needShow"] });
                        break;
                    case "checkRunGameId":
                        var gameId = (string)request["gameId"];
                        if (string.IsNullOrEmpty(gameId))
                            Reply(command, new JObject { ["success"] = false, ["code"] = 1, ["reason"] = "gameId is empty" });
                        else
                            Reply(command, new JObject { ["result"] = ClientGames.Values.Contains(gameId) });
                        break;
                }
            }

            protected override void OnClose(CloseEventArgs e)
            {
                ClientGames.TryRemove(ID, out _);
            }

            private void Reply(string command, JObject reply)
            {
                reply["cmd"] = command;
                if (reply["success"] == null) reply["success"] = true;
                Send(reply.ToString(Formatting.None));
            }
        }
    }
}
