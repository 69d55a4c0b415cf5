// Stands in for the Logis log server: takes the POSTed log batches and answers 200, or the error body LogisServiceCore reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LogisLogServer
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 with a free port. It keeps every request it is sent and answers
    /// 200, or, while <see cref="FailCount"/> is above zero, 500 with a JSON error body.
    /// </summary>
    public sealed class LogServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<LogRequest> _requests = new List<LogRequest>();
        private int _failCount;

        public LogServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Host = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(Host + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Host { get; }

        /// <summary>
        /// How many of the next requests are answered with the error; each error answer lowers it by one.
        /// </summary>
        public int FailCount
        {
            get => Volatile.Read(ref _failCount);
            set => Volatile.Write(ref _failCount, value);
        }

        /// <summary>
        /// A copy of the requests received so far, in arrival order.
        /// </summary>
        public IReadOnlyList<LogRequest> Requests
        {
            get
            {
                lock (_requests)
                {
                    return _requests.ToArray();
                }
            }
        }

        /// <summary>
        /// Waits until at least <paramref name="count"/> requests have come in; false on timeout.
        /// </summary>
        public bool WaitForRequests(int count, TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            lock (_requests)
            {
                while (_requests.Count < count)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(_requests, left))
                    {
                        return _requests.Count >= count;
                    }
                }

                return true;
            }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                var failed = FailCount > 0;
                if (failed)
                {
                    Interlocked.Decrement(ref _failCount);
                }

                lock (_requests)
                {
                    _requests.Add(new LogRequest(context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Headers, body, failed));
                    Monitor.PulseAll(_requests);
                }

                var answer = failed
                                 ? $"{{\"timestamp\":\"{DateTime.UtcNow:o}\",\"status\":500,\"error\":\"Internal Server Error\",\"message\":\"log store unavailable\",\"path\":\"{context.Request.Url.AbsolutePath}\"}}"
                                 : string.Empty;
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = failed ? 500 : 200;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
