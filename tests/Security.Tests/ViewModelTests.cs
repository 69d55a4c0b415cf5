using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Infrastructure.ApplicationInsights;
using Formula.Services.Log.Handlers;
using NSubstitute;
using Splat;
using Xunit;
using ZalvoMex;
using ZalvoMex.Core;
using ZalvoMex.Infrastructure;
using ZalvoMex.Models;
using ZalvoMex.Services;
using ZalvoMex.Services.Agent;
using ZalvoMex.Services.ContextSupplier;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The main command of each screen whose view model holds no WPF type, over the services as
    /// AppBootstrapper joins them; the message box window, the one boundary of their dialogs, is played.
    /// The data folder is the test's own (Mono takes it from XDG_DATA_HOME).
    /// </summary>
    public class ViewModelTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        public ViewModelTests()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
        }

        public void Dispose() => _settings.Dispose();

        /// <summary>
        /// A saved account is removed only once the user confirms: a box closed without an answer keeps it.
        /// </summary>
        [Fact]
        public async Task AccountListRemovesASavedAccountOnlyWhenConfirmed()
        {
            var mainUserInfoService = Locator.Current.GetService<IMainUserInfoService>();
            await mainUserInfoService.AddOrUpdateAsync(new UserInfo("user1", "One", "KR", 20), null);
            var confirm = false;
            Locator.CurrentMutable.RegisterConstant<Func<MessageBoxViewModel, Task>>(messageBox =>
            {
                if (confirm)
                    messageBox.ConfirmCommand.Execute(null);
                return Task.CompletedTask;
            });
            var viewModel = Locator.Current.GetService<AccountListViewModel>();
            viewModel.OnOpened();
            Assert.True(SpinWait.SpinUntil(() => viewModel.HasSavedAccounts, TimeSpan.FromSeconds(30)));
            var account = viewModel.Accounts.Single();

            viewModel.RemoveAccountCommand.Execute(account);
            Assert.Single(await mainUserInfoService.GetAllAsync());

            confirm = true;
            viewModel.RemoveAccountCommand.Execute(account);
            Assert.True(SpinWait.SpinUntil(() => !viewModel.HasSavedAccounts, TimeSpan.FromSeconds(30)));
            Assert.Empty(await mainUserInfoService.GetAllAsync());
        }

        /// <summary>
        /// A wrong PIN is counted and keeps the lock; the right one unlocks and closes the adorner
        /// host that shows the lock. The dialogs and the navigation are not on this path.
        /// </summary>
        [Fact]
        public void ScreenLockUnlocksWithTheRightPinAndCountsAWrongOne()
        {
            var screenLockContext = Locator.Current.GetService<ScreenLockContext>();
            screenLockContext.Password = "2580";
            screenLockContext.IsLocked = true;
            var host = new AdornerContentHostViewModel(null);
            var viewModel = new ScreenLockViewModel(Locator.Current.GetService<IAppInsights>(), Locator.Current.GetService<AppManager>(), null,
                                                    host, null, Locator.Current.GetService<IPurpleZoneAgentService>(), screenLockContext);
            host.ContentViewModel = viewModel;
            bool? closedByButton = null;
            host.Closed.Subscribe(x => closedByButton = x);

            viewModel.Password = "1357";
            viewModel.AuthenticateCommand.Execute(null);
            Assert.Equal(1, viewModel.UnlockTriedCount);
            Assert.True(screenLockContext.IsLocked);
            Assert.Same(viewModel, host.ContentViewModel);

            viewModel.Password = "2580";
            viewModel.AuthenticateCommand.Execute(null);
            Assert.False(screenLockContext.IsLocked);
            Assert.Null(host.ContentViewModel);
            Assert.True(closedByButton);
        }
    }
}
