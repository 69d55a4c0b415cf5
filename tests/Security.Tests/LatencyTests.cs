using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The latency switch is read from the process's own command line, so the measurement runs in LatencyProbe.exe;
    /// its page views (Application Insights) land on a listener here.
    /// </summary>
    public class LatencyTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task MeasureStopReportsElapsedOnlyWithLatencyCheck(bool latencyCheck)
        {
            using (var listener = new PageViewListener())
            {
                var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LatencyProbe.exe"), latencyCheck ? "--latency-check" : "") {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                start.EnvironmentVariables["APPINSIGHTS_CONNECTION_STRING"] = $"InstrumentationKey=00000000-0000-0000-0000-000000000001;IngestionEndpoint={listener.Endpoint}";
                using (var process = Process.Start(start))
                {
                    var output = process.StandardOutput.ReadToEndAsync();
                    Assert.True(process.WaitForExit(60000));

                    var stops = listener.PageViews.Where(x => x.Contains("\"name\":\"Latency\"") && x.Contains("\"State\":\"Stop\"") && x.Contains("\"Elapsed\":\"00:"));
                    Assert.Equal(latencyCheck, (await output).Contains("[Latency][LimeGate][Main][MeasureStop]probe 00:"));
                    Assert.Equal(latencyCheck, stops.Any());
                    Assert.Equal(latencyCheck, !listener.PageViews.IsEmpty);
                }
            }
        }
    }

    /// <summary>
    /// A listener on a free loopback port that keeps the page views Application Insights sends it (gzipped JSON).
    /// </summary>
    internal sealed class PageViewListener : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public PageViewListener()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Endpoint = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(Endpoint);
            _listener.Start();
            _ = Task.Run(() => {
                while (_listener.IsListening) {
                    var context = _listener.GetContext();
                    using (var reader = new StreamReader(new GZipStream(context.Request.InputStream, CompressionMode.Decompress)))
                        PageViews.Enqueue(reader.ReadToEnd());
                    context.Response.Close();
                }
            });
        }

        public string Endpoint { get; }

        public ConcurrentQueue<string> PageViews { get; } = new ConcurrentQueue<string>();

        public void Dispose() => _listener.Close();
    }
}
