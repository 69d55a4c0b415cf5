using System;
using System.Threading.Tasks;
using DynamicData;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using NSubstitute;
using Xunit;
using ZalvoMex.Models;
using ZalvoMex.Models.Comparers;
using ZalvoMex.Models.GameUsers;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.Game;

namespace Security.Tests
{
    /// <summary>
    /// Models of 009 with rules of their own.
    /// </summary>
    public class ZalvoMexModelTests
    {
        [Fact]
        public void PurpleMenuItemComparerComparesByTheSelectedKey()
        {
            var first = new PurpleMenuItem();
            var second = new PurpleMenuItem();
            var other = new PurpleMenuItem();
            var comparer = new PurpleMenuItemComparer(item => item == other ? "other" : "same");

            Assert.True(comparer.Equals(first, second));
            Assert.Equal(comparer.GetHashCode(first), comparer.GetHashCode(second));
            Assert.False(comparer.Equals(first, other));
            Assert.False(comparer.Equals(first, null));
            Assert.True(comparer.Equals(null, null));
        }

        [Fact]
        public async Task GamePlayMonitorReportsAPlayingUserWhoseGameTheAgentNoLongerSees()
        {
            var users = new SourceList<GameUser>();
            var context = Substitute.For<IGameUserContext>();
            context.GetGameUsersChangeSetObservable().Returns(users.Connect());
            var agent = Substitute.For<IPurpleZoneAgentService>();
            agent.CheckRunGameAsync("running", "a").Returns(true);
            agent.CheckRunGameAsync("ended", "b").Returns(false);
            var running = new GameUser(BuildId.FromValue("a"), "a") { GameId = "running", PlayingStatus = GamePlayingStatus.Playing };
            var ended = new GameUser(BuildId.FromValue("b"), "b") { GameId = "ended", PlayingStatus = GamePlayingStatus.Playing };
            users.AddRange(new[] { running, ended, new GameUser(BuildId.FromValue("c"), "c") { GameId = "idle" } });
            using (var monitor = new GamePlayMonitor(new Lazy<IGameUserContext>(() => context), Substitute.For<ILogHandler>(), agent, null, null))
            {
                var stopped = new TaskCompletionSource<GameUser>();
                monitor.GameUserMonitoringStopped += (sender, e) => stopped.TrySetResult(e.GameUser);

                await monitor.StartAsync(0, 0.05);

                Assert.Equal(2, monitor.PlayingUsers.Count);
                Assert.Same(stopped.Task, await Task.WhenAny(stopped.Task, Task.Delay(TimeSpan.FromSeconds(10))));
                Assert.Same(ended, await stopped.Task);
                Assert.Equal(GamePlayingStatus.Exiting, monitor.GetPlayingStatus("ended"));
                Assert.Equal(GamePlayingStatus.Playing, monitor.GetPlayingStatus("running"));
                Assert.Equal(GamePlayingStatus.None, monitor.GetPlayingStatus("idle"));
            }
        }
    }
}
