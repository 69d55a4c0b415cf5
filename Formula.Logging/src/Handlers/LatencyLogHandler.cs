/*
 * Times operations with stopwatches keyed by generated ids, writing each start and stop to the
 * logger and as page views to Application Insights. MeasureStart creates and starts a stopwatch
 * and returns its id. MeasureStop with that id stops the stopwatch, reports Elapsed and removes
 * the entry from the shared dictionary. Both methods return early unless the latency-check
 * command-line option is set.
 */
using Formula.Core.Helpers;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Logging.Data;
using Formula.Logging.Helpers;
using Splat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Formula.Logging.Handlers
{
    public class LatencyLogHandler : ILatencyLogHandler
    {
        /// <summary>
        /// Tags every log line and telemetry property set, so one instance covers one kind of
        /// latency.
        /// </summary>
        private readonly LatencyType _latencyType;
        /// <summary>
        /// Running stopwatches by latency id; an entry lives from MeasureStart until the matching
        /// MeasureStop.
        /// </summary>
        private readonly IDictionary<string, Stopwatch> _stopWatches;

        private IAppInsights _appInsights;

        private ILogger _logger;

        public LatencyLogHandler(LatencyType latencyType)
        {
            _latencyType = latencyType;
            _stopWatches = new Dictionary<string, Stopwatch>();
        }

        /// <summary>
        /// Resolved from the Splat locator on first use and cached; a null result is looked up
        /// again on the next access.
        /// </summary>
        public IAppInsights AppInsights => _appInsights ?? (_appInsights = Locator.Current.GetService<IAppInsights>());

        public ILogger Logger => _logger ?? (_logger = Locator.Current.GetService<ILogger>());

        public void MeasureStop(string latencyId, string message = null, [CallerMemberName] string methodName = null, string actionType = null)
        {
            // Returns before any logging when latency checking is off; in that case MeasureStart
            // hands out an empty id.
            if (!LoggingCommandLineHelper.Options.LatencyCheck)
            {
                return;
            }

            var appInsightsProps = CreateAppInsightsProps(latencyId, message, methodName, actionType);

            // An id that was never started, was already stopped, or is the empty string is
            // reported as a LatencyError rather than throwing; a null id makes TryGetValue throw
            // ArgumentNullException.
            if (!_stopWatches.TryGetValue(latencyId, out var stopWatch) || stopWatch == null)
            {
                Logger.Write($"[{LogKeys.LatencyError}][{nameof(MeasureStop)}][{_latencyType}][{methodName}] LatencyId: {latencyId} stopWatch is empty",
                             LogLevel.Warn);
                AppInsights.TrackPageView(LogKeys.LatencyError, appInsightsProps);
                return;
            }

            stopWatch.Stop();

            Logger.Write(GetLogMessage(nameof(MeasureStop), $"{message} {stopWatch.Elapsed}", methodName), LogLevel.Info);
            // Only the Stop event carries Elapsed; the Start event's properties have none.
            var values = appInsightsProps.Add("Elapsed", stopWatch.Elapsed).Values;

            AppInsights.TrackPageView(LogKeys.Latency, values);

            // Once the entry is removed, a second MeasureStop with the same id takes the warning
            // path above.
            _stopWatches.Remove(latencyId);
        }

        public string MeasureStart(string message = null, [CallerMemberName] string methodName = null, string actionType = null)
        {
            // 성능체크가 아닌 경우 중단
            if (!LoggingCommandLineHelper.Options.LatencyCheck)
            {
                return string.Empty;
            }

            // Format "D" gives the hyphenated 36-character form,
            // xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx.
            var latencyId = Guid.NewGuid().ToString("D");

            var newStopwatch = new Stopwatch();

            var values = CreateAppInsightsProps(latencyId, message, methodName, actionType, true).Values;

            // Only if the fresh id already has an entry: that stopwatch is stopped, dropped and
            // reported, and another id is drawn.
            if (_stopWatches.TryGetValue(latencyId, out var stopWatch))
            {
                stopWatch.Stop();
                _stopWatches.Remove(latencyId);

                Logger.Write($"[{LogKeys.LatencyError}][{nameof(MeasureStart)}][{_latencyType}][{methodName}] LatencyId: {latencyId} stopWatch is cleanup",
                             LogLevel.Warn);
                AppInsights.TrackPageView(LogKeys.LatencyError, values);

                latencyId = Guid.NewGuid().ToString("D");
            }

            _stopWatches.Add(latencyId, newStopwatch);

            // Started after the dictionary insert, so the insert is not counted in the measured
            // time.
            newStopwatch.Restart();

            Logger.Write(GetLogMessage(nameof(MeasureStart), message, methodName), LogLevel.Info);
            AppInsights.TrackPageView(LogKeys.Latency, values);

            return latencyId;
        }

        /// <summary>
        /// Example: latency type ApiGate, method Load and a stop give the Latency key in brackets,
        /// then [ApiGate][Load][MeasureStop], then the message and elapsed time.
        /// </summary>
        private string GetLogMessage(string measureType, string message, string methodName) =>
            $"[{LogKeys.Latency}][{_latencyType}][{methodName}][{measureType}]{message}";

        /// <summary>
        /// isStart defaults to false, so MeasureStop's calls, including its error path, report
        /// State "Stop".
        /// </summary>
        private AppInsightsProps CreateAppInsightsProps(string latencyId, string message, string methodName, string actionType, bool isStart = false) =>
            AppInsightsProps.Create()
                            .Add("LatencyId", latencyId)
                            .Add("State", isStart ? "Start" : "Stop")
                            .Add("LatencyType", _latencyType)
                            .Add("Message", message)
                            .Add("MethodName", methodName)
                            .Add("ActionType", actionType);
    }
}
