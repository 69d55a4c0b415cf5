// Stands in for the storage server of Formula.Storage's blob upload: keeps each object PUT to it and serves it back on GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StorageServer
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 with a free port. A PUT keeps its body under the request's path
    /// ("folder/name") and is answered 201; a GET answers a kept object, or 404.
    /// </summary>
    public sealed class BlobServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, byte[]> _objects = new Dictionary<string, byte[]>();

        public BlobServer()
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
        /// A copy of the objects kept so far, by path without the leading slash.
        /// </summary>
        public IReadOnlyDictionary<string, byte[]> Objects
        {
            get
            {
                lock (_objects)
                {
                    return new Dictionary<string, byte[]>(_objects);
                }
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

                var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'));
                byte[] body = null;
                lock (_objects)
                {
                    if (context.Request.HttpMethod == "PUT")
                    {
                        using (var buffer = new MemoryStream())
                        {
                            context.Request.InputStream.CopyTo(buffer);
                            _objects[path] = buffer.ToArray();
                        }

                        context.Response.StatusCode = 201;
                    }
                    else if (!_objects.TryGetValue(path, out body))
                    {
                        context.Response.StatusCode = 404;
                    }
                }

                if (body != null)
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }

                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
