/*
 * Starts a local agent process and talks to it over a secure WebSocket on the IPv6 loopback
 * address. StartAgent launches the agent executable. Connect reads the agent's listening port from
 * a named memory-mapped file, opens the socket and starts a 30-second watchdog that relaunches the
 * agent if it is gone. Outgoing commands go through Request, which stamps the current Account on
 * each one. Incoming JSON messages are dispatched under lock_ by their "cmd" field, either to a
 * protocol response object that raises the matching public event or to the update handlers stored
 * by SetUpdateHandlers. Connect and Close serialize on connectLock_, and Dispose just calls Close.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Net.Security;
using System.Security.Authentication;
using System.Threading;
using System.Timers;
using WebSocketSharp;
using Timer = System.Timers.Timer;

namespace PurpleAgentRemote
{
	public class Remote : IDisposable
	{
		/// <summary>
		/// Held while each incoming message is parsed and dispatched, so handlers on this instance
		/// never run for two messages at once.
		/// </summary>
		private readonly object lock_ = new object();
		/// <summary>
		/// Serializes Connect and Close, both of which replace or dispose webSocket_ and timer_.
		/// </summary>
		private readonly object connectLock_ = new object();

		/// <summary>
		/// Watchdog created by a successful Connect and disposed by Close or by the next Connect.
		/// </summary>
		private Timer timer_;
		private WebSocket webSocket_;

		private static readonly string Url = "wss://[::1]:";

		/// <summary>
		/// These three fields remember the last StartAgent options, so StopAndStart and the
		/// watchdog relaunch the agent the same way.
		/// </summary>
		private bool showDevTools_;
		private string appDataPath_;
		private bool enableBosskey_;

		/// <summary>
		/// Copied into every outgoing request by Request. Its first and last characters also form
		/// part of the group sent when the socket opens.
		/// </summary>
		public string Account { get; set; }
		public string Version { get; set; }
		public string Port { get; set; }
		public string LauncherPath { get; set; }
		public string userStoreType { get; set; }
		public string ServiceRegion { get; set; }
		public string SessionId { get; set; }
		public string GameId { get; set; }
		public string InstanceName { get; set; }
		public string AppGroupCode { get; set; }

		public event BaseResponse.ErrorHandler OnErrorResponse;
		public event BaseResponse.ResponseEvent<protocol.GetAccountInfo.Response.GetAccountInfoEventArgs> OnAccountResponse;
		public event BaseResponse.ResponseEvent<protocol.Bosskey.Response.BosskeyEventArgs> OnBosskeyResponse;
		public event BaseResponse.ResponseEvent<protocol.CharacterInfo.Response.CharacterInfoEventArgs> OnCharacterInfoResponse;
		public event BaseResponse.ResponseEvent<protocol.CheckRunGameId.Response.CheckRunGameIdEventArgs> OnCheckRunGameIdResponse;
		public event BaseResponse.ResponseEvent<protocol.CheckRunGame.Response.CheckRunGameEventArgs> OnCheckRunGameResponse;
		public event BaseResponse.ResponseEvent<protocol.CheckRunInstance.Response.CheckRunInstanceEventArgs> OnCheckRunInstanceResponse;
		public event BaseResponse.ResponseEvent<protocol.CheckRunPurpleBox.Response.CheckRunPurpleBoxEventArgs> OnCheckRunPurpleBoxResponse;
		public event BaseResponse.ResponseEvent<protocol.CheckRunPurpleBoxAll.Response.CheckRunPurpleBoxAllEventArgs> OnCheckRunPurpleBoxAllResponse;
		public event BaseResponse.ResponseEvent<protocol.CloseNotice.Response.CloseNoticeEventArgs> OnCloseNoticeResponse;
		public event BaseResponse.ResponseEvent<protocol.Common.Response.CommonEventArgs> OnCommonResponse;
		public event BaseResponse.ResponseEvent<protocol.CreateInstance.Response.CreateInstanceEventArgs> OnCreateResponse;
		public event BaseResponse.ResponseEvent<protocol.DeleteInstance.Response.DeleteInstanceEventArgs> OnDeleteResponse;
		public event BaseResponse.ResponseEvent<protocol.FileCheck.Response.FileCheckEventArgs> OnFileCheckResponse;
		public event BaseResponse.ResponseEvent<protocol.GameStatusEvent.Response.GameStatusEventArgs> OnGameStatusEventResponse;
		public event BaseResponse.ResponseEvent<protocol.Mute.Response.MuteEventArgs> OnMuteResponse;
		public event BaseResponse.ResponseEvent<protocol.Notification.Response.NotificationEventArgs> OnNotificationResponse;
		public event BaseResponse.ResponseEvent<protocol.OpenNotice.Response.OpenNoticeEventArgs> OnOpenNoticeResponse;
		public event BaseResponse.ResponseEvent<protocol.RunGame.Response.RunGameEventArgs> OnRunGameResponse;
		public event BaseResponse.ResponseEvent<protocol.RunLiveStreaming.Response.RunLiveStreamingEventArgs> OnRunLiveStreamingResponse;
		public event BaseResponse.ResponseEvent<protocol.RunPurpleBox.Response.RunPurpleBoxEventArgs> OnRunPurpleBoxResponse;
		public event BaseResponse.ResponseEvent<protocol.SetPurpleLanguage.Response.SetPurpleLanguageEventArgs> OnSetPurpleLanguageResponse;
		public event BaseResponse.ResponseEvent<protocol.ShortcutBosskey.Response.ShortcutBosskeyEventArgs> OnShortcutBosskeyResponse;
		public event BaseResponse.ResponseEvent<protocol.StartUpdate.Response.StartUpdateEventArgs> OnStartUpdateResponse;
		public event BaseResponse.ResponseEvent<protocol.StopUpdate.Response.StopUpdateEventArgs> OnStopUpdateResponse;
		public event BaseResponse.ResponseEvent<protocol.SyncAccounts.Response.SyncAccountsEventArgs> OnSyncAccountsResponse;
		public event BaseResponse.ResponseEvent<protocol.CheckUpdating.Response.CheckUpdatingEventArgs> OnCheckUpdatingResponse;
		public event BaseResponse.ResponseEvent<protocol.GetGameList.Response.GetGameListEventArgs> OnGetGameListResponse;
		public event BaseResponse.ResponseEvent<protocol.KickEvent.Response.KickEventArgs> OnKickEventResponse;
		public event BaseResponse.ResponseEvent<protocol.SetPurpleControllerState.Response.SetPurpleControllerStateArgs> OnSetPurpleControllerStateResponse;
		public event BaseResponse.ResponseEvent<protocol.UseGameOverlay.Response.UseGameOverlayEventArgs> OnUseGameOverlayResponse;

		/// <summary>
		/// Only LauncherPath and ServiceRegion come from the caller. The client-info fields start
		/// empty, except GameId, which holds a fixed default until it is changed.
		/// </summary>
		public Remote(string launcherPath = "./", string serviceRegion = "")
		{
			Account = "";
			Version = "";
			LauncherPath = launcherPath;
			userStoreType = "";
			showDevTools_ = false;
			appDataPath_ = "Purple";
			enableBosskey_ = true;

			ServiceRegion = serviceRegion;
			SessionId = "";
			GameId = "Purple";
			InstanceName = "";
			AppGroupCode = "";
		}

		/// <summary>
		/// Signatures for update notifications that arrive under their own cmd values instead of
		/// through a protocol response class. Each is stored as a single field, not a multicast
		/// event, so SetUpdateHandlers replaces it.
		/// </summary>
		public delegate void ErrorHandler(string gameId, uint code, string msg, string tag);
		public delegate void ProgressHandler(string serviceNetwork, string gameId, string targetDirectory, ulong updated, ulong total, string tag);
		public delegate void StoppedHandler(string gameId, string tag);
		public delegate void FinishedHandler(string gameId, string tag);
		public delegate void PausedHandler(string gameId, string tag);
		public delegate void FileCheckProgressHandler(string serviceNetwork, string gameId, string targetDirectory, ulong check, ulong total, string tag);
		public event Action OnWebSocketOpen;
		public event Action OnWebSocketClose;
		public event Action OnWebSocketError;
		/// <summary>
		/// Set only by SetUpdateHandlers. A null handler means that kind of message is read and
		/// then dropped.
		/// </summary>
		private ErrorHandler errorHandler;
		private StoppedHandler stoppedHandler;
		private FinishedHandler finishedHandler;
		private PausedHandler pausedHandler;
		private ProgressHandler progressHandler;
		private FileCheckProgressHandler fileCheckProgressHandler;

		/// <summary>
		/// Tries up to three launches, 500 ms apart after a failure, and returns true as soon as
		/// Process.Start reports a started process. Arguments are "-a &lt;appDataPath&gt;", plus "
		/// -d true" and " -b false" only when those options differ from their defaults; for
		/// example, showDevTools true and enableBosskey false give "-a Data -d true -b false". An
		/// exception on the third attempt is rethrown rather than turned into false.
		/// </summary>
		public bool StartAgent(bool showDevTools = false, string appDataPath = "Purple", bool enableBosskey = true)
		{
			bool start = false;

			int count = 0;
			while (count++ < 3)
			{
				// The Process object is disposed after each attempt. Disposing releases only this
				// handle and does not stop the launched agent.
				using (Process p = new Process())
				{
					p.StartInfo.UseShellExecute = false;
					p.StartInfo.FileName = Path.Combine(LauncherPath, "purple-agent/purple-agent.exe");
					p.StartInfo.CreateNoWindow = true;

					// The options are stored before each launch, so later restarts reuse them even
					// if this launch fails.
					showDevTools_ = showDevTools;
					appDataPath_ = appDataPath;
					enableBosskey_ = enableBosskey;

					p.StartInfo.Arguments = "-a " + appDataPath;

					if (showDevTools)
						p.StartInfo.Arguments += " -d true";

					if (!enableBosskey)
						p.StartInfo.Arguments += " -b false";

					try
					{
						start = p.Start();
						if (start)
							return start;
					}
					catch (Exception e)
					{
						Console.WriteLine(string.Format("Generic Exception Handler: {0}", e));
						// count was already incremented in the loop test, so 3 here means the last
						// allowed attempt failed.
						if (3 == count)
							throw;

						start = false;
						Thread.Sleep(500);
					}
				}
			}

			return start;
		}

		/// <summary>
		/// Connects first if needed, so that a StopAgent request can be sent. If connecting fails
		/// or throws, the request is skipped, but Close still runs afterwards to tear down the
		/// timer and the socket.
		/// </summary>
		public void Stop()
		{
			bool connect = true;
			if (!IsAlive())
			{
				try
				{
					connect = Connect();
				}
				catch (Exception)
				{
					connect = false;
				}
			}

			if (connect)
				Request(new protocol.StopAgent.Request());
			Close();
		}

		/// <summary>
		/// Waits for the old agent to exit, then starts a new one with the options from the last
		/// StartAgent call, or with the constructor defaults if StartAgent was never called.
		/// </summary>
		public bool StopAndStart()
		{
			Stop();
			WaitForStopAgent();
			return StartAgent(showDevTools_, appDataPath_, enableBosskey_);
		}

		/// <summary>
		/// Polls IsRunningAgent up to three times and sleeps 500 ms after each positive check. It
		/// waits about 1.5 seconds at most and then returns whether or not the agent has exited.
		/// </summary>
		private void WaitForStopAgent()
		{
			const int intervalms = 500;
			bool runAgent = true;
			int retry = 0;
			while (runAgent && retry++ < 3)
			{
				runAgent = IsRunningAgent();
				if (!runAgent)
					break;
				Thread.Sleep(intervalms);
			}
		}


		/// <summary>
		/// Returns true at once when the socket is already alive. Otherwise it discards any dead
		/// socket and builds a new one.
		/// </summary>
		public bool Connect()
		{
			lock (connectLock_)
			{
				if (IsAlive())
					return true;

				CloseWebSocketInternal();

				// The agent's port is read as a 16-bit value at offset 0 of the memory-mapped file
				// named ngpmmf. Up to three reads are made. After a zero port or a failed open,
				// the wait grows with the attempt: 1 s, then 2 s. A failure on the third attempt
				// is rethrown, while a zero on the third attempt returns false.
				ushort port = 0;
				ushort count = 0;
				const int intervalms = 1000;
				while (port == 0 && count++ < 3)
				{
					try
					{
						using (MemoryMappedFile mmf = MemoryMappedFile.OpenExisting("ngpmmf"))
						{
							using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(0, 2))
							{
								accessor.Read(0, out port);
							}
						}
						if (port == 0 && count < 3)
							System.Threading.Thread.Sleep(intervalms * count);
					}
					catch (Exception)
					{
						if (count == 3)
							throw;
						System.Threading.Thread.Sleep(intervalms * count);
					}
				}

				if (port == 0)
					return false;

				// Port keeps the value that was read, even if the socket later fails to open.
				Port = port.ToString();

				webSocket_ = new WebSocket(Remote.Url + Port);
				webSocket_.SslConfiguration.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => { return true; };
				webSocket_.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;

				// Runs each time the socket opens: client info and a bosskey request are sent
				// before OnWebSocketOpen fires. group is the first and last character of Account
				// followed by this process id; for example, Account "abcde" in process 1234 gives
				// "ae1234". With an Account of zero or one character, group stays empty.
				webSocket_.OnOpen += (sender, e) =>
				{
					string group = "";
					if (Account.Length > 1)
					{
						group = Account[0].ToString() + Account[Account.Length - 1].ToString() + Process.GetCurrentProcess().Id;
					}
					Request(new protocol.SetClientInfo.Request(GameId, Version, userStoreType, ServiceRegion, group, SessionId, InstanceName, AppGroupCode));
					Request(new protocol.Bosskey.Request(true));
					OnWebSocketOpen?.Invoke();
				};

				webSocket_.OnClose += (sender, e) =>
				{
					OnWebSocketClose?.Invoke();
				};

				webSocket_.OnError += (sender, e) =>
				{
					OnWebSocketError?.Invoke();
				};

				// A message without a cmd key leaves command empty and matches no case. Commands
				// that no case lists are ignored in the same way.
				webSocket_.OnMessage += (sender, e) =>
				{
					lock (lock_)
					{
						string data = e.Data;
						JObject jobj = JObject.Parse(e.Data);
						string command = "";
						try
						{
							command = jobj["cmd"].ToString();
						}
						catch (Exception) { }

						// Most commands hand the raw JSON and the matching event to a protocol
						// response object, which Response notifies only while the socket is alive.
						// Every one of these objects also receives OnErrorResponse.
						switch (command)
						{
							case "accountInfo":
								Response(new protocol.GetAccountInfo.Response(data, OnAccountResponse, OnErrorResponse));
								break;
							case "bosskey":
								Response(new protocol.Bosskey.Response(data, OnBosskeyResponse, OnErrorResponse));
								break;
							case "characterInfo":
								Response(new protocol.CharacterInfo.Response(data, OnCharacterInfoResponse, OnErrorResponse));
								break;
							case "checkRunGame":
								Response(new protocol.CheckRunGame.Response(data, OnCheckRunGameResponse, OnErrorResponse));
								break;
							case "checkRunGameId":
								Response(new protocol.CheckRunGameId.Response(data, OnCheckRunGameIdResponse, OnErrorResponse));
								break;
							case "checkRunInstance":
								Response(new protocol.CheckRunInstance.Response(data, OnCheckRunInstanceResponse, OnErrorResponse));
								break;
							case "checkRunPurpleBox":
								Response(new protocol.CheckRunPurpleBox.Response(data, OnCheckRunPurpleBoxResponse, OnErrorResponse));
								break;
							case "checkRunPurpleBoxAll":
								Response(new protocol.CheckRunPurpleBoxAll.Response(data, OnCheckRunPurpleBoxAllResponse, OnErrorResponse));
								break;
							case "closeNotice":
								Response(new protocol.CloseNotice.Response(data, OnCloseNoticeResponse, OnErrorResponse));
								break;
							case "common":
								Response(new protocol.Common.Response(data, OnCommonResponse, OnErrorResponse));
								break;
							case "create":
								Response(new protocol.CreateInstance.Response(data, OnCreateResponse, OnErrorResponse));
								break;
							case "delete":
								Response(new protocol.DeleteInstance.Response(data, OnDeleteResponse, OnErrorResponse));
								break;
							case "fileCheck":
								Response(new protocol.FileCheck.Response(data, OnFileCheckResponse, OnErrorResponse));
								break;
							case "gameStatus":
								Response(new protocol.GameStatusEvent.Response(data, OnGameStatusEventResponse, OnErrorResponse));
								break;
							case "getGameList":
								Response(new protocol.GetGameList.Response(data, OnGetGameListResponse, OnErrorResponse));
								break;
							case "mute":
								Response(new protocol.Mute.Response(data, OnMuteResponse, OnErrorResponse));
								break;
							case "notification":
								Response(new protocol.Notification.Response(data, OnNotificationResponse, OnErrorResponse));
								break;
							case "openNotice":
								Response(new protocol.OpenNotice.Response(data, OnOpenNoticeResponse, OnErrorResponse));
								break;
							case "runGame":
								Response(new protocol.RunGame.Response(data, OnRunGameResponse, OnErrorResponse));
								break;
							case "runLiveStreaming":
								Response(new protocol.RunLiveStreaming.Response(data, OnRunLiveStreamingResponse, OnErrorResponse));
								break;
							case "runPurpleBox":
								Response(new protocol.RunPurpleBox.Response(data, OnRunPurpleBoxResponse, OnErrorResponse));
								break;
							case "setPurpleLanguage":
								Response(new protocol.SetPurpleLanguage.Response(data, OnSetPurpleLanguageResponse, OnErrorResponse));
								break;
							case "shortcutBosskey":
								Response(new protocol.ShortcutBosskey.Response(data, OnShortcutBosskeyResponse, OnErrorResponse));
								break;
							case "startUpdate":
								Response(new protocol.StartUpdate.Response(data, OnStartUpdateResponse, OnErrorResponse));
								break;
							case "stopUpdate":
								Response(new protocol.StopUpdate.Response(data, OnStopUpdateResponse, OnErrorResponse));
								break;
							case "syncAccounts":
								Response(new protocol.SyncAccounts.Response(data, OnSyncAccountsResponse, OnErrorResponse));
								break;
							case "checkUpdating":
								Response(new protocol.CheckUpdating.Response(data, OnCheckUpdatingResponse, OnErrorResponse));
								break;
							case "kickEvent":
								Response(new protocol.KickEvent.Response(data, OnKickEventResponse, OnErrorResponse));
								break;
							case "setPurpleControllerState":
								Response(new protocol.SetPurpleControllerState.Response(data, OnSetPurpleControllerStateResponse, OnErrorResponse));
								break;
							case "useGameOverlay":
								Response(new protocol.UseGameOverlay.Response(data, OnUseGameOverlayResponse, OnErrorResponse));
								break;
							// The update notifications below are unpacked with the Get helpers, so
							// a missing or unparsable field becomes an empty string or 0 instead
							// of an error.
							case "updateError":
								{
									string gameId = GetString(jobj, "gameId");
									uint code = GetUInt(jobj, "code");
									string message = GetString(jobj, "message");
									string tag = GetString(jobj, "tag");
									if (null != errorHandler)
										errorHandler(gameId, code, message, tag);
								}
								break;
							case "onUpdateFinished":
								{
									string gameId = GetString(jobj, "gameId");
									string tag = GetString(jobj, "tag");
									if (null != finishedHandler)
										finishedHandler(gameId, tag);
								}
								break;
							case "onUpdateStopped":
								{
									string gameId = GetString(jobj, "gameId");
									string tag = GetString(jobj, "tag");
									if (null != stoppedHandler)
										stoppedHandler(gameId, tag);
								}
								break;
							case "onUpdatePaused":
								{
									string gameId = GetString(jobj, "gameId");
									string tag = GetString(jobj, "tag");
									if (null != pausedHandler)
										pausedHandler(gameId, tag);
								}
								break;
							case "updateProgress":
								{
									string serviceNetwork = GetString(jobj, "serviceNetwork");
									string gameId = GetString(jobj, "gameId");
									string targetDirectory = GetString(jobj, "targetDirectory");
									ulong updated = GetULong(jobj, "updated");
									ulong total = GetULong(jobj, "total");
									string tag = GetString(jobj, "tag");
									if (null != progressHandler)
										progressHandler(serviceNetwork, gameId, targetDirectory, updated, total, tag);
								}
								break;
							// A file check reports its count under the key "checked", and that
							// value is passed in the slot named updated.
							case "checkProgress":
								{
									string serviceNetwork = GetString(jobj, "serviceNetwork");
									string gameId = GetString(jobj, "gameId");
									string targetDirectory = GetString(jobj, "targetDirectory");
									ulong updated = GetULong(jobj, "checked");
									ulong total = GetULong(jobj, "total");
									string tag = GetString(jobj, "tag");
									if (null != fileCheckProgressHandler)
										fileCheckProgressHandler(serviceNetwork, gameId, targetDirectory, updated, total, tag);
								}
								break;
						}
					}
				};

				// This is the synchronous connect. If it fails, IsAlive stays false and the socket
				// is discarded, so the next Connect starts fresh.
				webSocket_.Connect();

				if (null == webSocket_ || !webSocket_.IsAlive)
				{
					CloseWebSocketInternal();
					return false;
				}

				// Any earlier watchdog is disposed first, so only one timer runs per instance.
				if (null != timer_)
				{
					timer_.Stop();
					timer_.Dispose();
					timer_ = null;
				}

				// Every 30 seconds the watchdog checks for the agent and relaunches it if it is
				// absent. It does not reconnect the socket.
				timer_ = new Timer();
				timer_.Interval = 30000;
				timer_.Elapsed += CheckAgentTimer;
				timer_.Start();

				return true;
			}
		}
		/// <summary>
		/// Stops the watchdog before dropping the socket, so no further restart checks are
		/// scheduled after a Stop. Any exception during teardown is discarded.
		/// </summary>
		public void Close()
		{
			lock (connectLock_)
			{
				try
				{
					if (timer_ != null)
					{
						timer_.Stop();
						timer_.Dispose();
						timer_ = null;
					}
					CloseWebSocketInternal();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Disposes the socket and clears the field even when Dispose throws, so IsAlive reports
		/// false afterwards.
		/// </summary>
		private void CloseWebSocketInternal()
		{
			if (null == webSocket_)
				return;

			try
			{
				((IDisposable)webSocket_).Dispose();
			}
			catch (Exception) { }
			webSocket_ = null;
		}

		/// <summary>
		/// Returns false when no socket exists; otherwise it reports the library's own IsAlive
		/// state.
		/// </summary>
		public bool IsAlive()
		{
			if (null == webSocket_)
				return false;

			return webSocket_.IsAlive;
		}

		/// <summary>
		/// Sends nothing when the socket is not alive, so requests made while disconnected are
		/// dropped, not queued. The request's Account is overwritten with this instance's Account
		/// just before the request is serialized.
		/// </summary>
		public void Request<T>(T req) where T : BaseRequest
		{
			if (IsAlive())
			{
				req.Account = Account;
				webSocket_?.Send(req.Data().ToString());
			}
		}

		/// <summary>
		/// Responses that arrive while the socket is closing are not raised to subscribers.
		/// </summary>
		private void Response<T>(T res) where T : BaseResponse
		{
			if (IsAlive())
				res.Notify();
		}

		/// <summary>
		/// Runs on a timer thread and passes the stored options, so a restarted agent matches the
		/// last launch.
		/// </summary>
		private void CheckAgentTimer(object sender, ElapsedEventArgs e)
		{
			if (false == IsRunningAgent())
			{
				StartAgent(showDevTools_, appDataPath_, enableBosskey_);
			}
		}

		/// <summary>
		/// Returns true only if the named mutex ngpagentserver exists and at least one process
		/// named purple-agent is running. Mutex.OpenExisting throws when the mutex is absent, which
		/// lands in the catch and yields false; the mutex handle is only opened and released.
		/// </summary>
		public bool IsRunningAgent()
		{
			try
			{
				using (Mutex mx = Mutex.OpenExisting("ngpagentserver"))
				{
				}

				return Process.GetProcessesByName("purple-agent").Length > 0;
			}
			catch (Exception)
			{ }

			return false;
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Replaces all six handlers at once. Any argument left out resets that handler to null, so
		/// a later call that passes fewer handlers turns the others off.
		/// </summary>
		public void SetUpdateHandlers(ErrorHandler errorHandler = null, StoppedHandler stoppedHandler = null, FinishedHandler finishedHandler = null, PausedHandler pausedHandler = null, ProgressHandler progressHandler = null, FileCheckProgressHandler fileCheckProgressHandler = null)
		{
			this.errorHandler = errorHandler;
			this.stoppedHandler = stoppedHandler;
			this.finishedHandler = finishedHandler;
			this.pausedHandler = pausedHandler;
			this.progressHandler = progressHandler;
			this.fileCheckProgressHandler = fileCheckProgressHandler;
		}

		/// <summary>
		/// Reads a top-level key and returns the given default when the key is absent or reading it
		/// throws.
		/// </summary>
		protected string GetString(JObject jobject, string path, string value = "")
		{
			try
			{
				if (null == jobject[path])
					return value;
				return jobject[path].ToString();
			}
			catch (Exception) { }
			return value;
		}
		/// <summary>
		/// Parses the token's string form, so both "12" and 12 give 12, while -1 or 3.5 fail to
		/// parse and give the default.
		/// </summary>
		protected uint GetUInt(JObject jobject, string path, uint value = 0)
		{
			try
			{
				if (null == jobject[path])
					return value;
				return uint.Parse(jobject[path].ToString());
			}
			catch (Exception) { }
			return value;
		}
		/// <summary>
		/// Same parsing as GetUInt but with a 64-bit range, which suits byte counts larger than 4
		/// GB.
		/// </summary>
		protected ulong GetULong(JObject jobject, string path, ulong value = 0)
		{
			try
			{
				if (null == jobject[path])
					return value;
				return ulong.Parse(jobject[path].ToString());
			}
			catch (Exception) { }
			return value;
		}
	}
}
