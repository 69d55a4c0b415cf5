using System;
using System.Collections.Concurrent;
using System.IO;
using Formula.Core;
using Formula.Services.Log.Handlers;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex;
using ZalvoMex.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.IPC;
using ZalvoMex.Services;
using ZalvoMex.Services.Menu;

namespace Security.Tests
{
    /// <summary>
    /// The start of 009 (App.OnStartup) through the classes it calls: command line, single
    /// instance over the named pipe, fatal error log.
    /// </summary>
    public class AppStartTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        public void Dispose() => _settings.Dispose();

        [Theory]
        [InlineData(new[] { "--game-detail", "7", "--no-such-option" }, "7")]
        [InlineData(new[] { "--game-detail", "7;calc" }, null)]
        public void CommandLineReachesExecutingOptions(string[] args, string gameDetail)
        {
            Assert.Equal(gameDetail, new AppCommandLine().Parse(args).GameDetail);
        }

        [Fact]
        public void EnumOptionsReachExecutingOptions()
        {
            var options = new AppCommandLine().Parse(new[] { "--game-id", "TL", "--service-network", "qa", "--account-company-code", "none", "--account-market-type", "None" });

            Assert.Equal("TL", options.GameId);
            Assert.Equal(ServiceNetwork.Qa, options.ServiceNetwork);
        }

        [Fact]
        public void SecondInstanceActivatesTheFirst()
        {
            var log = new RecordingLogHandler();
            AppBootstrapper.RegisterServices(log, new AppCommandLine().Parse(new string[0]));
            // The activation goes on to the navigation, played here.
            Locator.CurrentMutable.RegisterConstant(Substitute.For<IEntryFlowNavigator>());
            Locator.CurrentMutable.RegisterConstant(Substitute.For<INavigationViewContext>());
            var handler = Locator.Current.GetService<IIpcCommandHandler>();
            var suffix = Guid.NewGuid().ToString("N");

            using (var first = new IpcServer(log, handler.HandleAsync, suffix))
            using (var second = new IpcServer(log, handler.HandleAsync, suffix))
            {
                Assert.True(first.Start());
                Assert.False(second.Start());
                Assert.True(IpcServer.Send(suffix, new IpcCommand(IpcCommandType.Activate, "--game-detail 7", "push-1"), 5000));
            }
            Assert.Contains(log.Messages, message => message.Contains("--game-detail 7") && message.Contains("push-1"));
        }

        [Fact]
        public void UnhandledExceptionIsWrittenToTheFatalLog()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Launcher.Fatal.logx");
            File.Delete(path);

            new UnhandledExceptionHandler(new RecordingLogHandler()).Handle(new InvalidOperationException("fatal-42"));

            Assert.Contains("fatal-42", File.ReadAllText(path));
            File.Delete(path);
        }

        private sealed class RecordingLogHandler : ILogHandler
        {
            public ConcurrentQueue<string> Messages { get; } = new ConcurrentQueue<string>();

            public void Debug(string message) => Messages.Enqueue(message);

            public void WriteError(string message) => Messages.Enqueue(message);
        }
    }
}
