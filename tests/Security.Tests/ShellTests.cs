using System;
using System.Threading;
using System.Threading.Tasks;
using Formula.Services.Log.Handlers;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Infrastructure.IPC;
using ZalvoMex.Services;
using ZalvoMex.Services.Menu;

namespace Security.Tests
{
    /// <summary>
    /// The activation path, as AppBootstrapper joins it.
    /// </summary>
    public class ShellTests
    {
        /// <summary>
        /// A later start's arguments and push reach the entry flows and the menus.
        /// </summary>
        [Fact]
        public async Task ActivationHandsTheArgumentsToTheNavigation()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var entryFlowNavigator = Substitute.For<IEntryFlowNavigator>();
            Locator.CurrentMutable.RegisterConstant(entryFlowNavigator);
            var navigationViewContext = Substitute.For<INavigationViewContext>();
            Locator.CurrentMutable.RegisterConstant(navigationViewContext);

            var handled = await Locator.Current.GetService<IIpcCommandHandler>().HandleAsync(
                new IpcCommand(IpcCommandType.Activate, "--app-group-code tl --game-detail 7", "notice"), CancellationToken.None);

            Assert.True(handled);
            entryFlowNavigator.Received().ResolveStoreEntryFlow("tl", "7");
            entryFlowNavigator.Received().Navigate(Arg.Any<ZalvoMex.Models.EntryFlow>());
            navigationViewContext.Received().SetCurrentMenu("notice");
        }
    }
}
