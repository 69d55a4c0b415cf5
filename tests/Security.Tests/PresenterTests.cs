using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Agents.PurpleOn;
using Formula.Data.Game;
using Formula.Data.GameServices;
using PlatformApi;
using PurpleOnAgent;
using Splat;
using Xunit;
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
        private readonly PlatformApiServer _platform = new PlatformApiServer();

        public void Dispose()
        {
            _platform.Dispose();
            _settings.Dispose();
        }

        /// <summary>
        /// Of the catalogue that the main shell's open loads after the sign-in, the game whose services name
        /// PurpleOn has its progress sent to the overlay agent, the other not.
        /// </summary>
        [Fact]
        public async Task GameProgressReachesPurpleOnInSteps_OnlyForTheGamesItSupports()
        {
            var (supported, other) = ("on" + Guid.NewGuid().ToString("N"), "off" + Guid.NewGuid().ToString("N"));
            _platform.AddAccount("user1", "secret", "One");
            _platform.AddGame(supported, supported, supported, "purple_on", "app-" + supported);
            _platform.AddGame(other, other, other);
            await GameJobsTests.OpenAsync(_platform, "user1", string.Empty, Path.GetTempPath());
            var gameInfoManager = Locator.Current.GetService<IGameInfoManager>();
            await GameJobsTests.Until(() => gameInfoManager.GetGameInfoByGameId(supported) != null && gameInfoManager.GetGameInfoByGameId(other) != null);
            var purpleOnService = Locator.Current.GetService<IPurpleOnService>();
            using (var overlay = new PurpleOnServer(Locator.Current.GetService<IPurpleOnProxyManager>().GetAvailablePort()))
            {
                purpleOnService.StartProxy();
                Assert.True(SpinWait.SpinUntil(() => purpleOnService.IsConnected, TimeSpan.FromSeconds(10)));
                purpleOnService.UpdateSupportPurpleOnGames();
                // The agent is told the app ids of the games it supports.
                Assert.True(SpinWait.SpinUntil(() => overlay.Received.Any(x => (int)x["id"] == (int)PurpleOnMessageId.SupportGames), TimeSpan.FromSeconds(10)));
                Assert.Equal(new[] { "app-" + supported }, overlay.Received.Last(x => (int)x["id"] == (int)PurpleOnMessageId.SupportGames)["data"].Select(x => (string)x));
                var presenters = Locator.Current.GetService<IPresenterServiceProvider>();

                foreach (var gameInfo in new[] { other, supported }.Select(gameInfoManager.GetGameInfoByGameId))
                {
                    presenters.OnProgressChanged(Progress(gameInfo, GameProgressStatus.Start, 0));
                    foreach (var download in new[] { 5, 12, 19, 100 })
                        presenters.OnProgressChanged(Progress(gameInfo, GameProgressStatus.Update, download));
                }

                var sent = overlay.Received.Where(x => (int)x["id"] == (int)PurpleOnMessageId.GameProgress).Select(x => x["data"]);
                Assert.True(SpinWait.SpinUntil(() => sent.Any(x => (int)x["progress"] == 100), TimeSpan.FromSeconds(10)));
                Assert.Equal(new[] { 0, 10, 100 }, sent.Select(x => (int)x["progress"]));
                Assert.All(sent, x => Assert.Equal((supported, "Update"), ((string)x["gameId"], (string)x["type"])));
            }
        }

        private static GameJobProgress Progress(GameInfo gameInfo, GameProgressStatus status, int download) =>
            new GameJobProgress("job", gameInfo, UpdateMode.Update, UpdateRequestType.Normal, 1,
                                new GameStateProgress(status, GameServiceStatus.Updating, UpdateProgressType.Download, download: download));
    }
}
