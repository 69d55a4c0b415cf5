using System;
using System.Collections.Generic;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;

namespace Formula.Infrastructure.ApplicationInsights
{
    /// <summary>
    /// Sends page views to the Application Insights endpoint that the connection string names
    /// (InstrumentationKey=...;IngestionEndpoint=...); Dispose sends what is still buffered.
    /// </summary>
    public class AppInsights : IAppInsights, IDisposable
    {
        private readonly TelemetryConfiguration _configuration;
        private readonly TelemetryClient _telemetryClient;

        public AppInsights(string connectionString)
        {
            // Without a connection string nothing is sent.
            _configuration = new TelemetryConfiguration();
            if (!string.IsNullOrEmpty(connectionString))
                _configuration.ConnectionString = connectionString;
            _telemetryClient = new TelemetryClient(_configuration);
        }

        public void TrackPageView(string pageName, object properties = null)
        {
            var telemetry = new PageViewTelemetry(pageName);
            var values = properties as IDictionary<string, string> ?? (properties as AppInsightsProps)?.Values;
            if (values != null)
                foreach (var value in values) telemetry.Properties[value.Key] = value.Value;

            _telemetryClient.TrackPageView(telemetry);
        }

        public void Dispose()
        {
            _telemetryClient.Flush();
            _configuration.Dispose();
        }
    }
}
