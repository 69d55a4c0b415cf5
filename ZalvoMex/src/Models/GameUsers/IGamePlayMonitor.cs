/*
 * Watches which game users are playing. It is started with a grace period and an interval in
 * seconds, stopped on demand, and raises an event when it stops watching a user.
 */
namespace ZalvoMex.Models.GameUsers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    using ZalvoMex.Events;

    public interface IGamePlayMonitor : IDisposable
    {
        event EventHandler<GameUserEventArgs> GameUserMonitoringStopped;

        ReadOnlyObservableCollection<PlayingGameUser> PlayingUsers { get; }

        bool IsAnyPlayingGame { get; }

        GamePlayingStatus GetPlayingStatus(string gameId);

        Task StartAsync(double gracePeriodSecond, double intervalSecond);

        Task StopAsync();
    }
}
