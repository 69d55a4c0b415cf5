using Formula.Services.Log.Handlers;
using Formula.Updaters.Data;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services.UpdateCenter;

namespace Security.Tests
{
    /// <summary>
    /// The update center and the launcher's self-update as AppBootstrapper joins them.
    /// </summary>
    public class UpdateCenterTests
    {
        public UpdateCenterTests()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }

        [Fact]
        public void ShownSpeedIsTheAverageOfTheLastThreeSamples()
        {
            var calculator = Locator.Current.GetService<IDownloadSpeedDisplayCalculator>();

            calculator.GetDisplayBytesPerSecond(90);
            calculator.GetDisplayBytesPerSecond(120);
            Assert.Equal(120, calculator.GetDisplayBytesPerSecond(150));
            Assert.Equal(190, calculator.GetDisplayBytesPerSecond(300));
        }

        [Fact]
        public void FilesFailingTheirHashInAFileCheckGetTheCheckFilesHandler()
        {
            var factory = Locator.Current.GetService<UpdateErrorHandlerFactory>();

            Assert.IsType<GameCheckFilesErrorHandler>(factory.Create("user", "TL", UpdateMode.CheckFiles, UpdateError.FileHashMismatch));
            var updateErrorHandler = Assert.IsType<GameUpdateErrorHandler>(factory.Create("user", "TL", UpdateMode.Update, UpdateError.ConnectionFailed));
            Assert.True(updateErrorHandler.IsNetworkError);
        }
    }
}
