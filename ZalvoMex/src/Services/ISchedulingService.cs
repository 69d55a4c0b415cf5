/*
 * Starts and stops timers whose ticks surface as self-update, game status refresh and maintenance
 * events.
 */
using System;

namespace ZalvoMex.Services
{
    public interface ISchedulingService
    {
        event EventHandler OccurredSelfUpdateTimer;

        event EventHandler OccurredGameStatusRefreshTimer;

        event EventHandler OccurredMaintenanceTimer;

        void StartTimer();

        void StopTimer();
    }
}
