// Stands in for the patch server that the native updater (NCTinyUpdater) talks to: per game id the service info, a manifest per version and the files, from a folder the test fills.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PatchServer
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 with a free port that serves what <see cref="Root"/> holds:
    /// <c>{gameId}/{version}/</c> the files of each version (the highest is the global version),
    /// <c>{gameId}/service.txt</c> optional key=value lines handed on in the service info (exeFileName,
    /// exeArgument, gameArgument, ...), <c>{gameId}/installer/{name}</c> an optional full installer (its file version is the full download's), and
    /// <c>{gameId}/requirements/{name}</c> the packages the game needs (their <c>list</c> and installers).
    /// The paths, the same in stubs/NCTinyUpdater: GET <c>/{gameId}/info</c>,
    /// <c>/{gameId}/{version}/manifest</c> (a line a file: level size crc32 path; the server keeps no
    /// levels, so every file is level 1), <c>/{gameId}/{version}/files/{path}</c> and
    /// <c>/{gameId}/installer/{name}</c>; the launcher asks <c>/{gameId}/requirements/{name}</c>.
    /// </summary>
    public sealed class PatchFileServer : IDisposable
    {
        private static readonly uint[] _crcTable = Enumerable.Range(0, 256).Select(i =>
        {
            var c = (uint)i;
            for (var k = 0; k < 8; k++)
            {
                c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            }

            return c;
        }).ToArray();

        private readonly HttpListener _listener = new HttpListener();
        private readonly HashSet<string> _failing = new HashSet<string>();
        private readonly ManualResetEventSlim _held = new ManualResetEventSlim();
        private readonly ManualResetEventSlim _released = new ManualResetEventSlim();
        private volatile string _holding;

        public PatchFileServer()
        {
            Root = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);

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
        /// The folder the server serves from; it is deleted with the server.
        /// </summary>
        public string Root { get; }

        /// <summary>
        /// From now on, requests with this path segment (for example "manifest") are answered 500.
        /// </summary>
        public void Fail(string segment)
        {
            lock (_failing)
            {
                _failing.Add(segment);
            }
        }

        /// <summary>
        /// The next file request with this path segment waits before its first byte until
        /// <see cref="Release"/>; the returned event is set once it waits.
        /// </summary>
        public ManualResetEventSlim Hold(string segment)
        {
            _holding = segment;
            return _held;
        }

        public void Release() => _released.Set();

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

                try
                {
                    Answer(context.Response, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/').Split('/'));
                }
                catch (Exception e)
                {
                    Send(context.Response, 500, Encoding.UTF8.GetBytes(e.Message));
                }
            }
        }

        private void Answer(HttpListenerResponse response, string[] segments)
        {
            lock (_failing)
            {
                if (segments.Any(_failing.Contains))
                {
                    Send(response, 500, Encoding.UTF8.GetBytes("failed as the test asked"));
                    return;
                }
            }

            var game = Inside(Root, segments[0]);
            if (segments.Length == 2 && segments[1] == "info" && Directory.Exists(game))
            {
                Send(response, 200, Encoding.UTF8.GetBytes(ServiceInfo(segments[0], game)));
            }
            else if (segments.Length == 3 && segments[2] == "manifest" && Directory.Exists(Inside(game, segments[1])))
            {
                var version = Inside(game, segments[1]);
                var lines = Directory.GetFiles(version, "*", SearchOption.AllDirectories)
                                     .Select(f => f.Substring(version.Length + 1).Replace('\\', '/'))
                                     .OrderBy(p => p, StringComparer.Ordinal)
                                     .Select(p => $"1 {new FileInfo(Path.Combine(version, p)).Length} {Crc32(Path.Combine(version, p)):x8} {p}\n");
                Send(response, 200, Encoding.UTF8.GetBytes(string.Concat(lines)));
            }
            else if (segments.Length > 3 && segments[2] == "files" && File.Exists(Inside(game, segments.Where((_, i) => i != 0 && i != 2).ToArray())))
            {
                if (_holding != null && segments.Contains(_holding))
                {
                    _holding = null;
                    _held.Set();
                    _released.Wait();
                }

                Send(response, 200, File.ReadAllBytes(Inside(game, segments.Where((_, i) => i != 0 && i != 2).ToArray())));
            }
            else if (segments.Length == 3 && (segments[1] == "installer" || segments[1] == "requirements") && File.Exists(Inside(game, segments[1], segments[2])))
            {
                Send(response, 200, File.ReadAllBytes(Inside(game, segments[1], segments[2])));
            }
            else
            {
                Send(response, 404, Encoding.UTF8.GetBytes("not found"));
            }
        }

        /// <summary>
        /// The global version is the highest version folder; the full download is the installer, if any, with
        /// the file version the installer carries (none when it carries none).
        /// </summary>
        private string ServiceInfo(string gameId, string game)
        {
            var text = new StringBuilder();
            var service = Path.Combine(game, "service.txt");
            if (File.Exists(service))
            {
                text.Append(File.ReadAllText(service).TrimEnd('\r', '\n')).Append('\n');
            }

            var globalVersion = Directory.GetDirectories(game)
                                         .Select(d => uint.TryParse(Path.GetFileName(d), out var v) ? v : 0)
                                         .DefaultIfEmpty(0u)
                                         .Max();
            text.Append($"globalVersion={globalVersion}\n");
            var installer = Directory.Exists(Path.Combine(game, "installer")) ? Directory.GetFiles(Path.Combine(game, "installer")).FirstOrDefault() : null;
            if (installer != null)
            {
                text.Append($"fullDownloadUrl={Host}/{gameId}/installer/{Uri.EscapeDataString(Path.GetFileName(installer))}\n")
                    .Append($"fullDownloadSize={new FileInfo(installer).Length}\n");
                var installerVersion = FileVersionInfo.GetVersionInfo(installer).FileVersion;
                if (!string.IsNullOrEmpty(installerVersion))
                    text.Append($"fullDownloadVersion={installerVersion}\n");
            }

            return text.ToString();
        }

        /// <summary>
        /// The path of the segments under folder; a path that would leave the folder throws.
        /// </summary>
        private static string Inside(string folder, params string[] segments)
        {
            var path = Path.GetFullPath(Path.Combine(new[] { folder }.Concat(segments).ToArray()));
            if (!path.StartsWith(Path.GetFullPath(folder) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            {
                throw new InvalidOperationException("path outside the served folder");
            }

            return path;
        }

        private static uint Crc32(string path)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in File.ReadAllBytes(path))
            {
                crc = _crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }

            return crc ^ 0xFFFFFFFFu;
        }

        private static void Send(HttpListenerResponse response, int status, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        public void Dispose()
        {
            _released.Set();
            _listener.Close();
            Directory.Delete(Root, true);
        }
    }
}
