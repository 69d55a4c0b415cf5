using System;
using System.Threading;

namespace Formula.Agents.PurpleOn
{
    /// <summary>
    /// Runs a connection check at a fixed interval until disposed.
    /// </summary>
    public class HeartbeatChecker : IDisposable
    {
        private readonly Timer _timer;

        public HeartbeatChecker(TimeSpan interval, Action check)
        {
            _timer = new Timer(_ => check(), null, interval, interval);
        }

        public void Dispose() => _timer.Dispose();
    }
}
