using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CalteVik;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// 008's STOMP client against RabbitMQ's web-STOMP endpoint; messages are published over
    /// plain STOMP on port 61613.
    /// </summary>
    public class CalteVikTests
    {
        private static readonly Uri WebStomp = new Uri("ws://127.0.0.1:15674/ws");
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task ConnectAsync_Subscribes_MessageArrives_DisconnectCloses()
        {
            var topic = "/topic/caltevik-" + Guid.NewGuid().ToString("N");
            using (var connection = ConnectionFactory.Create())
            using (var received = new ManualResetEventSlim())
            using (var disconnected = new ManualResetEventSlim())
            {
                string message = null;
                connection.MessageReceived += (s, e) => { message = e.Message; received.Set(); };
                connection.Disconnected += (s, e) => disconnected.Set();

                var config = new LimeStompConfig(WebStomp, "guest", "guest", "", topic, "client-1");
                var connect = connection.ConnectAsync(config);
                Assert.Same(connect, await Task.WhenAny(connect, Task.Delay(Timeout)));
                Assert.True(await connect);

                // SUBSCRIBE goes out just after CONNECTED, so publish until the subscription takes it.
                using (var publisher = new TcpClient("127.0.0.1", 61613))
                {
                    var stream = publisher.GetStream();
                    SendFrame(stream, "CONNECT\naccept-version:1.2\nhost:/\nlogin:guest\npasscode:guest\n\n");
                    for (var i = 0; i < 50 && !received.IsSet; i++)
                    {
                        SendFrame(stream, $"SEND\ndestination:{topic}\ncontent-type:text/plain\n\nhello lime");
                        received.Wait(200);
                    }
                }

                Assert.Equal("hello lime", message);

                // Reconnecting before the old socket's close arrives keeps the new connection.
                await connection.DisconnectAsync();
                Assert.True(await connection.ConnectAsync(config));
                Assert.True(disconnected.Wait(Timeout));
                Assert.True(connection.IsConnected);
                disconnected.Reset();

                await connection.DisconnectAsync();
                Assert.True(disconnected.Wait(Timeout));
                Assert.False(connection.IsConnected);
            }
        }

        [Fact]
        public async Task ConnectAsync_RefusedLogin_ReturnsFalseAndRaisesError()
        {
            using (var connection = ConnectionFactory.Create())
            {
                var error = new TaskCompletionSource<Exception>();
                connection.ErrorRecieved += (s, e) => error.TrySetResult(e.Exception);

                var connect = connection.ConnectAsync(new LimeStompConfig(WebStomp, "guest", "wrong", "", "/topic/refused", "client-2"));
                Assert.Same(connect, await Task.WhenAny(connect, Task.Delay(Timeout)));
                Assert.False(await connect);
                Assert.Same(error.Task, await Task.WhenAny(error.Task, Task.Delay(Timeout)));
                Assert.Contains("ERROR", (await error.Task).Message);
            }
        }

        private static void SendFrame(NetworkStream stream, string frame)
        {
            var bytes = Encoding.UTF8.GetBytes(frame + "\0");
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
