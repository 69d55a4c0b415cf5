/*
 * Wraps a STOMP connection and republishes its traffic as parsed push events. ConnectAsync builds
 * a fresh connection, subscribes to its error, message and disconnect events, and waits up to five
 * seconds for login. DisconnectAsync detaches those handlers and disposes the connection. Incoming
 * frames go through LimeMessageParser, and only the messages it keeps reach MessageReceived; parse
 * failures become non-error ErrorReceived events instead of escaping the connection callback.
 */
using System;
using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Services.Lime.Data;
using CalteVik;
using CalteVik.Event;
using CalteVik.Stomp;

namespace Formula.Services.Lime {

	public class LimeClient : ILimeClient {
		private const int TimeoutSeconds = 5;

		private readonly LimeMessageParser _limeMessageParser;
		private readonly bool _needTls;

		private IConnection _connection;

		private bool _disposed;

		public LimeClient(bool needTls = true) {
			_needTls = needTls;
			_limeMessageParser = new LimeMessageParser();
		}

		#region ILimeClient implements

		public event EventHandler<ExceptionEventArgs> ErrorReceived;

		public event EventHandler<MessageEventArgs> MessageReceived;

		public event EventHandler<ConnectionEventArgs> Disconnected;

		public LimeStompConfig Config { get; set; }

		public bool IsConnected => _connection?.IsConnected ?? false;

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public async Task ConnectAsync(LimeStompConfig config) {
			Config = config ?? throw new ArgumentNullException(nameof(config));

			try {
				// DisconnectAsync clears _connection before its first await, so the new connection
				// assigned next is never touched by the old connection's teardown.
				if (_connection != null) DisconnectAsync(); // 이벤트 핸들러 중복을 방지하기 위해 disconnection을 호출하되 await는 하지 않는다.
				
				_connection = ConnectionFactory.Create();
				_connection.ErrorRecieved += ConnectionOnErrorRecieved;
				_connection.MessageReceived += ConnectionOnMessageReceived;
				_connection.Disconnected += ConnectionOnDisconnected;

				// The connect is bounded to TimeoutSeconds (5 s); a cancellation from the timeout
				// wrapper is rethrown as TimeoutException.
				// A login the broker refuses comes back as false: the connection is dropped and the connect fails.
				var connect = _connection.ConnectAsync(config);
				await connect.WithTimeout(TimeSpan.FromSeconds(TimeoutSeconds)).ConfigureAwait(false);
				if (!connect.Result) {
					await DisconnectAsync().ConfigureAwait(false);
					throw new LimeStompException(nameof(ConnectAsync));
				}
			}
			catch (TaskCanceledException e) {
				// Only cancellation is converted; other failures, including the LimeStompException
				// from a refused login, pass through unchanged.
				throw new TimeoutException(nameof(ConnectAsync), e);
			}
		}

		public async Task DisconnectAsync() {
			if (_connection == null)
				return;

			// Clearing the field first means a repeated call sees null and returns at once, and
			// IsConnected reports false while teardown runs.
			var connection = _connection;
			_connection = null;
			
			// A connection that has already dropped is only detached and disposed, not asked to
			// disconnect.
			if (connection.IsConnected)
				await connection.DisconnectAsync().ConfigureAwait(false);

			connection.ErrorRecieved -= ConnectionOnErrorRecieved;
			connection.MessageReceived -= ConnectionOnMessageReceived;
			connection.Disconnected -= ConnectionOnDisconnected;
			connection.Dispose();
		}

		#endregion

		protected virtual void Dispose(bool disposing) {
			if (_disposed)
				return;

			if (disposing) {
				// The disconnect is started but not awaited, so teardown can continue after
				// Dispose returns.
				DisconnectAsync();
			}

			_disposed = true;
		}

		private void OnMessageReceived(MessageEventArgs e) {
			MessageReceived?.Invoke(this, e);
		}

		private void OnErrorRecieved(ExceptionEventArgs e) {
			ErrorReceived?.Invoke(this, e);
		}

		private void OnDisconnected(ConnectionEventArgs e) {
			Disconnected?.Invoke(this, e);
		}

		private void ConnectionOnMessageReceived(object sender, StompMessageEventArgs e) {
			try {
				// A null result means the parser filtered the frame out, so no event is raised.
				var pushMessage = _limeMessageParser.Parse(e.Message);
				if (pushMessage != null) OnMessageReceived(new MessageEventArgs(pushMessage));
			}
			catch (Exception x) {
				var clientException = new LimeClientException(nameof(ConnectionOnMessageReceived), x);
				var limeException = new LimeStompException("ConnectionMessage", clientException);
				// Parse failures are wrapped twice and reported with IsError false, which keeps
				// them apart from connection errors that use the default true.
				OnErrorRecieved(new ExceptionEventArgs(limeException, false));
			}
		}

		private void ConnectionOnDisconnected(object sender, ConnectionEventArgs e) {
			OnDisconnected(e);
		}

		private void ConnectionOnErrorRecieved(object sender, ConnectionErrorEventArgs e) {
			OnErrorRecieved(new ExceptionEventArgs(new LimeStompException("ConnectionError", e.Exception)));
		}
	}

}
