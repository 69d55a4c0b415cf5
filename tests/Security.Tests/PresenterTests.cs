using System;
using System.Linq;
using System.Threading;
using Formula.Agents.PurpleOn;
using Formula.Data.Game;
using Formula.Data.GameServices;
using Formula.Services.Log.Handlers;
using NSubstitute;
using PurpleOnAgent;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Managers;
using ZalvoMex.Models;
using ZalvoMex.Services.GameJobs;
using ZalvoMex.Services.Presenters;
using ZalvoMex.Services.PurpleOn;

namespace Security.Tests
{
    /// <summary>
    /// The presenters as AppBootstrapper joins them: a job's events go through IPresenterServiceProvider, as
    /// the game status manager passes them.
    /// </summary>
    public class PresenterTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        public void Dispose() => _settings.Dispose();

        [Fact]
        public void GameProgressReachesPurpleOnInSteps_OnlyForTheGamesItSupports()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var supported = AddGame("on" + Guid.NewGuid().ToString("N"), true);
            var other = AddGame("off" + Guid.NewGuid().ToString("N"), false);
            var purpleOnService = Locator.Current.GetService<IPurpleOnService>();
            using (var overlay = new PurpleOnServer(Locator.Current.GetService<IPurpleOnProxyManager>().GetAvailablePort()))
            {
                purpleOnService.StartProxy();
                Assert.True(SpinWait.SpinUntil(() => purpleOnService.IsConnected, TimeSpan.FromSeconds(10)));
                purpleOnService.UpdateSupportPurpleOnGames();
                // The agent is told the app ids of the games it supports.
                Assert.True(SpinWait.SpinUntil(() => overlay.Received.Any(x => (int)x["id"] == (int)PurpleOnMessageId.SupportGames), TimeSpan.FromSeconds(10)));
                Assert.Equal(new[] { supported.AppId }, overlay.Received.Last(x => (int)x["id"] == (int)PurpleOnMessageId.SupportGames)["data"].Select(x => (string)x));
                var presenters = Locator.Current.GetService<IPresenterServiceProvider>();

                foreach (var gameInfo in new[] { other, supported })
                {
                    presenters.OnProgressChanged(Progress(gameInfo, GameProgressStatus.Start, 0));
                    foreach (var download in new[] { 5, 12, 19, 100 })
                        presenters.OnProgressChanged(Progress(gameInfo, GameProgressStatus.Update, download));
                }

                var sent = overlay.Received.Where(x => (int)x["id"] == (int)PurpleOnMessageId.GameProgress).Select(x => x["data"]);
                Assert.True(SpinWait.SpinUntil(() => sent.Any(x => (int)x["progress"] == 100), TimeSpan.FromSeconds(10)));
                Assert.Equal(new[] { 0, 10, 100 }, sent.Select(x => (int)x["progress"]));
                Assert.All(sent, x => Assert.Equal((supported.GameId, "Update"), ((string)x["gameId"], (string)x["type"])));
            }
        }

        private static GameInfo AddGame(string id, bool supportsPurpleOn)
        {
            var gameInfo = new GameInfo { BuildId = new BuildId(id), GroupId = new GroupId(id), GameId = id, AppId = "app-" + id, SupportsPurpleOn = supportsPurpleOn };
            Locator.Current.GetService<IGameInfoManager>().Add(gameInfo.GroupId, new GameGroupInfo(gameInfo.GroupId, new[] { gameInfo }));
            return gameInfo;
        }

        private static GameJobProgress Progress(GameInfo gameInfo, GameProgressStatus status, int download) =>
            new GameJobProgress("job", gameInfo, UpdateMode.Update, UpdateRequestType.Normal, 1,
                                new GameStateProgress(status, GameServiceStatus.Updating, UpdateProgressType.Download, download: download));
    }
}
