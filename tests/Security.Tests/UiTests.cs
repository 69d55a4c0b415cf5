using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Formula.Utilities;
using Formula.View.Core;
using Xunit;
using ZalvoMex.Controls.Cache;
using ZalvoMex.Controls.Converters;

namespace Security.Tests
{
    /// <summary>
    /// The view side's parts that touch no WPF type: the commands of the view models, the converters free of WPF types and the image file cache.
    /// </summary>
    public class UiTests
    {
        private class Owner : INotifyPropertyChanged
        {
            public bool IsResolved { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            public void Raise(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        [Fact]
        public void CommandRunsOnlyWhileItCanExecute()
        {
            var changed = false;
            var saved = 0;
            var command = CommandFactory.Create(ct => { saved++; }, () => changed, new CallerInfo(nameof(UiTests)));
            Assert.False(command.CanExecute(null));
            changed = true;
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(1, saved);

            object received = null;
            CommandFactory.Create(param => received = param as string).Execute("id");
            Assert.Equal("id", received);
        }

        [Fact]
        public void CommandAsksAgainWhenAnObservedPropertyChanges()
        {
            var owner = new Owner();
            var raised = 0;
            var command = new DelegateCommand(() => { }, () => owner.IsResolved == false).ObservesProperty(owner, () => owner.IsResolved == false);
            command.CanExecuteChanged += (s, e) => raised++;

            owner.Raise("Other");
            owner.IsResolved = true;
            owner.Raise(nameof(Owner.IsResolved));

            Assert.Equal(1, raised);
            Assert.False(command.CanExecute(null));
        }

        [Fact]
        public void MaintenanceTimeFitsTwoDigitsOfHours()
        {
            var converter = new MaintenanceRemainingTimeConverter();
            string Convert(TimeSpan remaining) => converter.TryConvert(remaining, typeof(string), null, out var text) ? (string)text : null;

            Assert.Equal("01:02:03", Convert(new TimeSpan(1, 2, 3)));
            Assert.Equal("99:59:59", Convert(TimeSpan.FromHours(100)));
            Assert.Equal("00:00:00", Convert(TimeSpan.FromSeconds(-5)));
        }

        [Fact]
        public async Task SecondFetchOfAnImageComesFromTheCacheFolder()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var endpoint = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            var image = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            var requests = 0;
            ImageFileCache.CacheDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(endpoint);
                listener.Start();
                _ = Task.Run(() => {
                    while (true) {
                        var context = listener.GetContext();
                        Interlocked.Increment(ref requests);
                        context.Response.OutputStream.Write(image, 0, image.Length);
                        context.Response.Close();
                    }
                });

                var first = await ImageFileCache.GetImageFileAsync(endpoint + "banner.png");
                var second = await ImageFileCache.GetImageFileAsync(endpoint + "banner.png");

                Assert.Equal(first, second);
                Assert.StartsWith(ImageFileCache.CacheDirectory, first);
                Assert.Equal(image, File.ReadAllBytes(second));
                Assert.Equal(1, requests);
            }
        }
    }
}
