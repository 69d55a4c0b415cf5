using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Formula.Data.Game;
using Formula.Services.Log.Handlers;
using Formula.Storage.Blob;
using NSubstitute;
using Splat;
using StorageServer;
using Xunit;
using ZalvoMex.Core;
using ZalvoMex.Core.Enums;
using ZalvoMex.Handlers;
using ZalvoMex.Infrastructure;
using ZalvoMex.Services;
using ZalvoMex.Services.Dialog;
using ZalvoMex.Services.Notifications;
using ZalvoMex.ViewModels;

namespace Security.Tests
{
    /// <summary>
    /// The dialogs' jobs over the services as AppBootstrapper joins them; their windows are not made (the
    /// message box window is played).
    /// </summary>
    public class DialogTests : IDisposable
    {
        private readonly TestSettings _settings = new TestSettings();

        public void Dispose() => _settings.Dispose();

        /// <summary>
        /// A file over the size limit is refused; the report goes up with its attachment, zipped, to
        /// the error reports' folder of the storage server that LauncherAppConfig.json names.
        /// </summary>
        [Fact]
        public void ErrorReportUploadsItsAttachmentToTheStorageServer()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            using (var server = new BlobServer())
            {
                TestSettings.WriteLauncherAppConfig("\"StorageHost\": \"" + server.Host + "\"");
                AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
                File.WriteAllText(Path.Combine(folder, "big.log"), new string('x', 2000));
                File.WriteAllText(Path.Combine(folder, "game.log"), "crashed at start");
                var viewModel = new ErrorReportViewModel(Locator.Current.GetService<IBlobStorageService>(), Locator.Current.GetService<ILogDHandler>(), 1000);
                viewModel.ReportContent = "The game closes at once.";

                viewModel.AttachFileCommand.Execute(Path.Combine(folder, "big.log"));
                Assert.True(viewModel.IsWarningMessageVisible);
                Assert.False(viewModel.IsFileAttached);
                viewModel.AttachFileCommand.Execute(Path.Combine(folder, "game.log"));
                viewModel.SendCommand.Execute(null);

                Assert.True(SpinWait.SpinUntil(() => viewModel.DialogResult == true, TimeSpan.FromSeconds(30)));
                var upload = server.Objects.Single();
                Assert.StartsWith("errorreport/", upload.Key);
                using (var archive = new ZipArchive(new MemoryStream(upload.Value)))
                {
                    Assert.Equal("crashed at start", new StreamReader(archive.GetEntry("game.log").Open()).ReadToEnd());
                    Assert.Contains("The game closes at once.", new StreamReader(archive.GetEntry("report.json").Open()).ReadToEnd());
                }
            }

            Directory.Delete(folder, true);
        }
    
        /// <summary>
        /// While a message box of the dialog service is open, the main shell keeps the window dimmed and the
        /// toasts wait; the box's negative button answers false to the caller, and the toast comes once it is closed.
        /// </summary>
        [Fact]
        public void OpenMessageBoxHoldsTheToastsBackUntilItCloses()
        {
            AppBootstrapper.RegisterServices(Substitute.For<ILogHandler>(), new AppCommandLine().Parse(new string[0]));
            var closed = new TaskCompletionSource<bool>();
            MessageBoxViewModel messageBox = null;
            Locator.CurrentMutable.RegisterConstant<Func<MessageBoxViewModel, Task>>(x =>
            {
                messageBox = x;
                return closed.Task;
            });
            Locator.Current.GetService<MainShellViewModel>();
            var notificationService = (NotificationService)Locator.Current.GetService<INotificationService>();
            bool? answer = null;

            Locator.Current.GetService<IDialogMessageService>().ShowDialogMessage("Remove the game?", "Remove", "Cancel", complete: x => answer = x);
            Locator.Current.GetService<ISystemPushMessageService>().NotifyGameUpdateCompleted(new GameInfo { GameId = "TL" });
            Assert.Equal(("Remove the game?", "Remove", "Cancel"), (messageBox.Message, messageBox.Confirm, messageBox.Cancel));
            Assert.False(notificationService.TryDequeue(out _));

            messageBox.CancelCommand.Execute(null);
            closed.SetResult(true);
            Assert.True(SpinWait.SpinUntil(() => answer == false, TimeSpan.FromSeconds(30)));
            Assert.True(notificationService.TryDequeue(out _));
        }

        /// <summary>
        /// The PIN box tells the whole PIN once its last cell is filled, after a deleted digit,
        /// and is empty again for the next entry.
        /// </summary>
        [Fact]
        public void PasswordBoxTellsThePinOnceComplete()
        {
            var viewModel = new PasswordBoxViewModel(4);
            string entered = null;
            viewModel.PasswordStatusChanged += (sender, e) =>
            {
                if (e.Status == PasswordStatus.Complete)
                    entered = e.Value;
            };

            foreach (var digit in new[] { 2, 5, 9 })
                viewModel.FirstCommand.Execute(digit);
            viewModel.SecondCommand.Execute(null);
            foreach (var digit in new[] { 8, 0 })
                viewModel.FirstCommand.Execute(digit);
            Assert.Equal("2580", entered);

            viewModel.ClearAll();
            Assert.Equal(new int?[] { -1, null, null, null }, viewModel.Items);
        }
    }
}
