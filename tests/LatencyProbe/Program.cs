// Test helper: one latency measurement under the command line this process was started with (LatencyTests runs it).
using System;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Logging.Data;
using Formula.Logging.Handlers;
using Splat;

namespace LatencyProbe
{
    public static class Program
    {
        /// <summary>
        /// Logs to the console; page views go to the connection string in APPINSIGHTS_CONNECTION_STRING.
        /// </summary>
        public static void Main()
        {
            Locator.CurrentMutable.RegisterConstant<ILogger>(new ConsoleLogger());
            using (var appInsights = new AppInsights(Environment.GetEnvironmentVariable("APPINSIGHTS_CONNECTION_STRING")))
            {
                Locator.CurrentMutable.RegisterConstant<IAppInsights>(appInsights);
                var latency = new LatencyLogHandler(LatencyType.LimeGate);
                latency.MeasureStop(latency.MeasureStart("probe"), "probe");
            }
        }
    }
}
