// Stand-in for the purple-agent process: publishes its port in the shared memory "ngpmmf" and serves wss on [::1].
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TinyUpdater.NET;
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
        /// The agent's single-instance mutex, which the launcher looks for to know the agent runs.
        /// </summary>
        private readonly Mutex _mutex = new Mutex(false, "ngpagentserver");
        /// <summary>
        /// Game id and instance each connected client registered with setClientInfo, by session id.
        /// </summary>
        private readonly ConcurrentDictionary<string, Client> _clients = new ConcurrentDictionary<string, Client>();
        private int _instanceCount;
        /// <summary>
        /// The updates startUpdate runs, by target directory: each a session of the native updater
        /// (stubs/NCTinyUpdater), which copies the game's version from the patch server into the folder.
        /// </summary>
        private readonly ConcurrentDictionary<string, IntPtr> _updates = new ConcurrentDictionary<string, IntPtr>();

        /// <summary>
        /// Each TLS connection in this process holds a pool thread in Mono's blocking read, and the
        /// handshakes and pings (five seconds) wait on others. Past its first few, Mono starts a
        /// pool thread only every half second whatever the floor says, and keeps them up to the
        /// floor; so before the first server, whichever test starts it, the pool is grown to the floor.
        /// The floor leaves room for the agent starts of the tests before, which finish by connecting
        /// to whichever server is up then.
        /// </summary>
        static AgentServer()
        {
            ThreadPool.SetMinThreads(64, 64);
            var started = new CountdownEvent(64);
            var release = new ManualResetEventSlim();
            for (var i = 0; i < 64; i++)
                ThreadPool.QueueUserWorkItem(_ => { started.Signal(); release.Wait(); });
            started.Wait();
            release.Set();
        }

        public AgentServer()
        {
            var listener = new TcpListener(IPAddress.IPv6Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _server = new WebSocketServer(IPAddress.IPv6Loopback, port, true);
            _server.SslConfiguration.ServerCertificate = CreateCertificate();
            _server.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            _server.AddWebSocketService<AgentSession>("/", s => s.Agent = this);
            _server.Start();

            _portFile = MemoryMappedFile.CreateNew("ngpmmf", 2);
            using (var accessor = _portFile.CreateViewAccessor(0, 2))
            {
                accessor.Write(0, (ushort)port);
            }
        }

        /// <summary>
        /// Instances made by create and not deleted: instance name to game id and account guid.
        /// </summary>
        public ConcurrentDictionary<string, KeyValuePair<string, string>> Instances { get; } = new ConcurrentDictionary<string, KeyValuePair<string, string>>();

        /// <summary>
        /// Box modules run by runPurpleBox and not closed.
        /// </summary>
        public ConcurrentDictionary<string, bool> Boxes { get; } = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Every command received, in order, with its request.
        /// </summary>
        public ConcurrentQueue<JObject> Received { get; } = new ConcurrentQueue<JObject>();

        public string BossKey { get; private set; }

        public string Language { get; private set; }

        public bool? OverlayState { get; private set; }

        /// <summary>
        /// Set by stopAgent: the agent has been told to exit.
        /// </summary>
        public bool Stopped { get; private set; }

        public void Dispose()
        {
            foreach (var target in _updates.Keys)
            {
                IntPtr update;
                lock (_updates)
                    if (!_updates.TryRemove(target, out update))
                        continue;
                USNativeMethods.Close(update, null);
            }
            _mutex.Dispose();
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
        /// The job state the native updater reports for a stopped job.
        /// </summary>
        private const uint JobStopped = 2;

        private class Client
        {
            public string GameId;
            public string InstanceName;
        }

        /// <summary>
        /// One client connection; each command is answered from what the client sent and what the
        /// agent holds.
        /// </summary>
        private class AgentSession : WebSocketBehavior
        {
            public AgentServer Agent { get; set; }

            private bool IsRunning(Func<Client, bool> match) => Agent._clients.Values.Any(x => x.GameId != "Purple" && match(x));

            protected override void OnMessage(MessageEventArgs e)
            {
                var request = JObject.Parse(e.Data);
                var command = (string)request["cmd"];
                var gameId = (string)request["gameId"];
                var instanceName = (string)request["instanceName"] ?? string.Empty;
                var targetDirectory = (string)request["targetDirectory"];
                Agent.Received.Enqueue(request);
                switch (command)
                {
                    case "setClientInfo":
                        Agent._clients[ID] = new Client { GameId = gameId, InstanceName = instanceName };
                        break;
                    case "bosskey":
                        Reply(command, new JObject { ["needShow"] = request["needShow"] });
                        break;
                    case "checkRunGameId":
                        if (string.IsNullOrEmpty(gameId))
                            Reply(command, new JObject { ["success"] = false, ["code"] = 1, ["reason"] = "gameId is empty" });
                        else
                            Reply(command, new JObject { ["result"] = IsRunning(x => x.GameId == gameId) });
                        break;
                    case "checkRunInstance":
                        Reply(command, new JObject { ["result"] = IsRunning(x => x.GameId == gameId && x.InstanceName == instanceName) });
                        break;
                    case "checkRunGame":
                        Reply(command, new JObject { ["result"] = IsRunning(x => true) });
                        break;
                    case "close":
                        foreach (var client in Agent._clients.Where(x => x.Value.GameId == gameId && x.Value.InstanceName == instanceName).ToArray())
                            Sessions.CloseSession(client.Key);
                        break;
                    case "create":
                        var created = gameId + "-" + Interlocked.Increment(ref Agent._instanceCount);
                        Agent.Instances[created] = new KeyValuePair<string, string>(gameId, (string)request["npGuid"]);
                        Reply(command, new JObject { ["instance"] = new JObject { ["instanceName"] = created, ["npGuid"] = request["npGuid"] } });
                        break;
                    case "delete":
                        if (Agent.Instances.TryRemove(instanceName, out _))
                            Reply(command, new JObject());
                        else
                            Reply(command, new JObject { ["success"] = false, ["code"] = 2, ["reason"] = "no instance " + instanceName });
                        break;
                    case "syncAccounts":
                        var accounts = new JObject();
                        foreach (var game in JObject.Parse((string)request["accountInfos"]))
                            accounts[game.Key] = new JObject(Agent.Instances.Where(x => x.Value.Key == game.Key && game.Value.Values<string>().Contains(x.Value.Value))
                                                                             .Select(x => new JProperty(x.Key, new JObject { ["npGuid"] = x.Value.Value })));
                        Reply(command, accounts);
                        break;
                    case "shortcutBosskey":
                        Agent.BossKey = (string)request["key"];
                        Reply(command, new JObject { ["key"] = request["key"] });
                        break;
                    case "setPurpleLanguage":
                        Agent.Language = (string)request["lang"];
                        Reply(command, new JObject());
                        break;
                    case "setPurpleControllerState":
                        Reply(command, new JObject());
                        break;
                    case "useGameOverlay":
                        Agent.OverlayState = (bool)request["overlayState"];
                        Reply(command, new JObject { ["overlayState"] = request["overlayState"], ["restore"] = request["restore"] });
                        break;
                    case "notification":
                        Reply(command, new JObject());
                        break;
                    case "common":
                        // The agent passes a common message on to the clients of its destination.
                        var message = new JObject { ["cmd"] = command, ["success"] = true, ["gameId"] = gameId, ["instanceName"] = instanceName,
                                                    ["appGroupCode"] = request["appGroupCode"], ["message"] = request["message"] };
                        if (!string.IsNullOrEmpty((string)request["purpleBoxCode"]))
                            message["purpleBoxCode"] = request["purpleBoxCode"];
                        foreach (var client in Agent._clients.Where(x => x.Value.GameId == (string)request["dest"]).ToArray())
                            Sessions.SendTo(message.ToString(Formatting.None), client.Key);
                        break;
                    case "runPurpleBox":
                        // The box comes up when its client (the destination) has registered; the agent waits the request's delay for it.
                        Task.Run(async () =>
                        {
                            var until = DateTime.UtcNow.AddSeconds((int?)request["delay"] ?? 30);
                            while (!Agent._clients.Values.Any(x => x.GameId == (string)request["dest"]) && DateTime.UtcNow < until)
                                await Task.Delay(100);
                            var cameUp = Agent._clients.Values.Any(x => x.GameId == (string)request["dest"]);
                            if (cameUp)
                                Agent.Boxes[(string)request["purpleBoxCode"]] = true;
                            Reply(command, new JObject { ["code"] = cameUp ? 0 : 1 });
                        });
                        break;
                    case "checkRunPurpleBox":
                        Reply(command, new JObject { ["result"] = Agent.Boxes.ContainsKey((string)request["purpleBoxCode"]) });
                        break;
                    case "closeAllPurpleBox":
                        Agent.Boxes.Clear();
                        break;
                    case "checkUpdating":
                        Reply(command, new JObject { ["return"] = Agent._updates.ContainsKey(targetDirectory) ? "true" : "false", ["targetDirectory"] = targetDirectory });
                        break;
                    case "startUpdate":
                        if (StartUpdate(request))
                            Reply(command, new JObject { ["return"] = "true", ["address"] = request["address"], ["gameId"] = gameId, ["targetDirectory"] = targetDirectory });
                        else
                            Reply(command, new JObject { ["success"] = false, ["code"] = 3, ["reason"] = "an update of " + targetDirectory + " runs or could not start" });
                        break;
                    case "stopUpdate":
                        // The update ends with onUpdateStopped once the updater has stopped; under the lock its session stays open.
                        bool stopping;
                        lock (Agent._updates)
                            stopping = Agent._updates.TryGetValue(targetDirectory, out var running) && USNativeMethods.Stop(running, null);
                        if (stopping)
                            Reply(command, new JObject { ["return"] = "true", ["targetDirectory"] = targetDirectory });
                        else
                            Reply(command, new JObject { ["success"] = false, ["code"] = 4, ["reason"] = "no update of " + targetDirectory });
                        break;
                    case "stopAgent":
                        Agent.Stopped = true;
                        break;
                }
            }

            protected override void OnClose(CloseEventArgs e)
            {
                Agent._clients.TryRemove(ID, out _);
            }

            private void Reply(string command, JObject reply)
            {
                reply["cmd"] = command;
                if (reply["success"] == null) reply["success"] = true;
                Send(reply.ToString(Formatting.None));
            }

            /// <summary>
            /// Starts the native updater on the request's game, address and target directory, one update a folder;
            /// its progress goes to this client as updateProgress, and its end as onUpdateFinished, updateError or
            /// onUpdateStopped, each with the request's tag.
            /// </summary>
            private bool StartUpdate(JObject request)
            {
                var gameId = (string)request["gameId"];
                var target = (string)request["targetDirectory"];
                var handle = USNativeMethods.Create();
                if (handle == IntPtr.Zero || !Agent._updates.TryAdd(target, handle))
                {
                    if (handle != IntPtr.Zero)
                        USNativeMethods.Close(handle, null);
                    return false;
                }

                uint errorCode = 0;
                string errorMessage = null;
                var stopped = false;
                var push = new Action<string, JObject>((command, reply) =>
                {
                    reply["gameId"] = gameId;
                    reply["tag"] = request["tag"];
                    // Runs on the updater's thread, which an exception must not leave: a client gone is not told.
                    try { Reply(command, reply); } catch (Exception) { }
                });
                var started = USNativeMethods.Start(handle, (string)request["address"], gameId, (uint?)request["companyId"] ?? 0, target, 0, 0, false,
                    (string)request["selectedFolders"], 0, null, null, null, null, null,
                    (code, message) => { errorCode = code; errorMessage = message; },
                    state => stopped |= state == JobStopped, null,
                    (updated, total, count) => push("updateProgress", new JObject { ["targetDirectory"] = target, ["updated"] = updated, ["total"] = total }),
                    null, null, null, null, null, null,
                    ip =>
                    {
                        // The folder is free before the client hears of the end; whoever takes it off closes the session.
                        bool ended;
                        lock (Agent._updates)
                            ended = Agent._updates.TryRemove(target, out _);
                        if (stopped)
                            push("onUpdateStopped", new JObject());
                        else if (errorMessage != null)
                            push("updateError", new JObject { ["code"] = errorCode, ["message"] = errorMessage });
                        else
                            push("onUpdateFinished", new JObject());
                        if (ended)
                            USNativeMethods.Close(handle, null);
                    });
                if (!started)
                {
                    lock (Agent._updates)
                        Agent._updates.TryRemove(target, out _);
                    USNativeMethods.Close(handle, null);
                }
                return started;
            }
        }
    }
}
