/*
 * Smooths the shown download speed as the average of the last three samples.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalvoMex.Services.UpdateCenter
{
    public class DownloadSpeedDisplayCalculator : IDownloadSpeedDisplayCalculator
    {
        private const int MaxHistoryCount = 3;
        private readonly Queue<double> _recentSamples = new Queue<double>(MaxHistoryCount);

        public double GetDisplayBytesPerSecond(double rawBytesPerSecond)
        {
            _recentSamples.Enqueue(rawBytesPerSecond);
            if (_recentSamples.Count > MaxHistoryCount)
            {
                _recentSamples.Dequeue();
            }

            // Example: samples 100, 200 and 600 show 300; adding 0 drops 100 and shows about
            // 266.67.
            return _recentSamples.Average();
        }

        public void Reset()
        {
            // After a reset, the next sample is shown as it is.
            _recentSamples.Clear();
        }
    }
}
