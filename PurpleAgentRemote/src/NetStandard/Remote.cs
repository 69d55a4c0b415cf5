/*
 * Client for a local agent process: it launches the agent executable, reads the agent's WebSocket
 * port from a named memory-mapped file, and connects to the IPv6 loopback address. Outgoing calls
 * go through Request, which stamps Account on each BaseRequest and sends its JSON. Incoming
 * messages are parsed under lock_ and dispatched by their cmd value. Most go to a protocol
 * Response type built with the matching event and OnErrorResponse; update notices go to the
 * delegates stored by SetUpdateHandlers. Connect must succeed before Request sends anything, and
 * after it a 30-second timer relaunches the agent whenever it stops running.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;
using System.Timers;
using WebSocketSharp;
using ErrorEventArgs = WebSocketSharp.ErrorEventArgs;

namespace PurpleAgentRemote.NetStandard
{
    public class Remote : IDisposable
    {
        private static readonly string Url = "ws://[::1]:";

        /// <summary>
        /// Every protocol Response built in the message handler receives this event, so one
        /// subscriber sees failures of all commands.
        /// </summary>
        public event BaseResponse.ErrorHandler OnErrorResponse;
        /// <summary>
        /// Each event is passed into its Response constructor as the delegate value at that moment.
        /// Handlers added while a message is being processed therefore see only later messages.
        /// </summary>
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
        public event BaseResponse.ResponseEvent<protocol.ScreenLock.Response.ScreenLockEventArgs> OnScreenLockResponse;
        public event BaseResponse.ResponseEvent<protocol.ShortcutBosskey.Response.ShortcutBosskeyEventArgs> OnShortcutBosskeyResponse;
        public event BaseResponse.ResponseEvent<protocol.StartUpdate.Response.StartUpdateEventArgs> OnStartUpdateResponse;
        public event BaseResponse.ResponseEvent<protocol.StopUpdate.Response.StopUpdateEventArgs> OnStopUpdateResponse;
        public event BaseResponse.ResponseEvent<protocol.SyncAccounts.Response.SyncAccountsEventArgs> OnSyncAccountsResponse;
        public event BaseResponse.ResponseEvent<protocol.CheckUpdating.Response.CheckUpdatingEventArgs> OnCheckUpdatingResponse;

        /// <summary>
        /// Serializes the message handler so two incoming messages are never dispatched at the same
        /// time.
        /// </summary>
        private readonly object lock_ = new object();
        /// <summary>
        /// Recreated by each successful Connect and cleared by Close. Its Elapsed handler runs on a
        /// thread-pool thread, outside lock_.
        /// </summary>
        private System.Timers.Timer timer_;
        private WebSocket webSocket_;
        /// <summary>
        /// These six fields are set only through SetUpdateHandlers and are read by the update cases
        /// of the message handler. A null one is skipped.
        /// </summary>
        private ErrorHandler errorHandler;
        private StoppedHandler stoppedHandler;
        private FinishedHandler finishedHandler;
        private PausedHandler pausedHandler;
        private ProgressHandler progressHandler;
        private FileCheckProgressHandler fileCheckProgressHandler;

        public delegate void ErrorHandler(string gameId, uint code, string msg, string tag);
        public delegate void StoppedHandler(string gameId, string tag);
        public delegate void FinishedHandler(string gameId, string tag);
        public delegate void PausedHandler(string gameId, string tag);
        public delegate void ProgressHandler(string serviceNetwork, string gameId, string targetDirectory, ulong updated, ulong total, string tag);
        public delegate void FileCheckProgressHandler(string serviceNetwork, string gameId, string targetDirectory, ulong check, ulong total, string tag);

        /// <summary>
        /// Copied into every request by Request, overwriting whatever the request's own Account
        /// held.
        /// </summary>
        public string Account { get; set; } = null;
        /// <summary>
        /// Set by Connect to the port read from shared memory, as decimal text.
        /// </summary>
        public string Port { get; set; } = null;
        public event Action OnWebSocketOpen;
        public event Action OnWebSocketClose;
        public event Action OnWebSocketError;

        /// <summary>
        /// Tries up to three times to start the agent executable under launcherPath without a
        /// window. A start that throws is retried after 500 ms, and the third exception is
        /// rethrown; a start that returns false is retried at once. The Process object is disposed
        /// after each attempt, which releases the handle but leaves the started agent running.
        /// </summary>
        public bool StartAgent(string launcherPath = "./")
        {
            bool result = false;
            int trys = 0;
            // trys++ < 3 runs the body with trys equal to 1, 2 and 3, which is why the rethrow
            // checks 3 == trys.
            while (trys++ < 3)
            {
                using (var p = new Process())
                {
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.FileName = System.IO.Path.Combine(launcherPath, "purple-agent/purple-agent.exe");
                    p.StartInfo.CreateNoWindow = true;
                    try
                    {
                        result = p.Start();
                        if (result)
                        {
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        if (3 == trys) { throw; }
                        result = false;
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// エージェントに終了要求を送信し、切断します。
        /// </summary>
        public void Stop()
        {
            // Starts as true so an already live connection skips the connect attempt and still
            // sends the stop request.
            bool isAlive = true;
            //起動中でなければ接続を試みる
            if (!IsAlive())
            {
                try
                {
                    // Connect can throw when the memory-mapped file cannot be opened on its last
                    // try. That counts as not connected, and the method goes straight to Close.
                    isAlive = Connect();
                }
                catch (Exception)
                {
                    isAlive = false;
                }
            }

            if (isAlive)
            {
                //サーバーに終了要求を送信
                Request(new protocol.StopAgent.Request());
            }

            //切断
            Close();
        }

        /// <summary>
        /// Restarts the agent: sends the stop request, waits up to about 1.5 seconds for the agent
        /// to go away, then launches it again. StartAgent runs even if the wait ended with the
        /// agent still running.
        /// </summary>
        public bool StopAndStart(string launcherPath = "./")
        {
            Stop();
            WaitForStopAgent();
            return StartAgent(launcherPath);
        }

        /// <summary>
        /// エージェントが起動してるか確認し、終了を待ちます
        /// </summary>
        private void WaitForStopAgent()
        {
            // At most three checks, with a 500 ms sleep after each one that still finds the agent,
            // so the longest wait is 1500 ms. Nothing tells the caller which way it ended.
            bool isRunningAgent = true;
            int trys = 0;
            while (isRunningAgent && trys++ < 3)
            {
                isRunningAgent = IsRunningAgent();
                if (!isRunningAgent)
                {
                    break;
                }

                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// エージェントサーバに対して、WebSocketの接続要求を送信します。
        /// </summary>
        public bool Connect()
        {
            //接続中なら接続はスキップする
            if (IsAlive())
            {
                // An open socket is reused as is, without reading the port again or restarting the
                // timer.
                return true;
            }

            // A port of 0 means the agent has not published one yet, and it keeps the loop going.
            ushort port = 0;

            //ポートが0のため再挑戦
            const int MaxRetryCount = 3;
            const ushort WaitTime = 1000;
            // If the port stays 0, the loop sleeps 1000 ms after try 1 and 2000 ms after try 2,
            // ends after try 3 without sleeping, and the method returns false. If opening the file
            // throws, the same sleeps happen and the third failure is rethrown to the caller.
            for (ushort tryCount = 1; port == 0 && tryCount <= MaxRetryCount; ++tryCount)
            {
                try
                {
                    // The port is read as a 16-bit value from the first two bytes of the named
                    // memory-mapped file, which must already exist.
                    using (var mmf = MemoryMappedFile.OpenExisting("ngpmmf"))
                    using (var stream = mmf.CreateViewAccessor(0, 2))
                    {
                        stream.Read(0, out port);
                    }
                    if (port == 0 && tryCount < MaxRetryCount)
                    {
                        Thread.Sleep(WaitTime * tryCount);
                    }
                }
                catch (Exception)
                {
                    if (tryCount == MaxRetryCount) { throw; }
                    Thread.Sleep(WaitTime * tryCount);
                }
            }

            if (port == 0)
            {
                return false;
            }

            // Each time this point is reached, a new socket object replaces any earlier one.
            Port = port.ToString();
            webSocket_ = new WebSocket(Url + Port);
            // The three socket state events are forwarded as parameterless Actions, dropping the
            // library's event data.
            webSocket_.OnOpen += (sender, e) =>
            {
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
            // Runs for each received message, and lock_ makes messages go through one at a time.
            webSocket_.OnMessage += (sender, e) =>
            {
                lock (lock_)
                {
                    var str = e.Data;
                    // Text that is not a JSON object throws here, before any dispatch.
                    var jo = JObject.Parse(e.Data);

                    string response = "";
                    try
                    {
                        // Without cmd the indexer returns null and ToString throws. The empty
                        // catch leaves response as an empty string, which reaches the default case
                        // and is ignored.
                        response = jo["cmd"].ToString();
                    }
                    catch (Exception)
                    {
                    }
                    switch (response)
                    {
                    case "accountInfo":
                        // Each Response type is given the raw text, not jo, and parses it on its
                        // own. Response then calls Notify only if the socket is still alive.
                        Response(new protocol.GetAccountInfo.Response(str, OnAccountResponse, OnErrorResponse));
                        break;
                    case "bosskey":
                        Response(new protocol.Bosskey.Response(str, OnBosskeyResponse, OnErrorResponse));
                        break;
                    case "characterInfo":
                        Response(new protocol.CharacterInfo.Response(str, OnCharacterInfoResponse, OnErrorResponse));
                        break;
                    case "checkRunGame":
                        Response(new protocol.CheckRunGame.Response(str, OnCheckRunGameResponse, OnErrorResponse));
                        break;
                    case "checkRunGameId":
                        Response(new protocol.CheckRunGameId.Response(str, OnCheckRunGameIdResponse, OnErrorResponse));
                        break;
                    case "checkRunInstance":
                        Response(new protocol.CheckRunInstance.Response(str, OnCheckRunInstanceResponse, OnErrorResponse));
                        break;
                    case "checkRunPurpleBox":
                        Response(new protocol.CheckRunPurpleBox.Response(str, OnCheckRunPurpleBoxResponse, OnErrorResponse));
                        break;
                    case "checkRunPurpleBoxAll":
                        Response(new protocol.CheckRunPurpleBoxAll.Response(str, OnCheckRunPurpleBoxAllResponse, OnErrorResponse));
                        break;
                    case "closeNotice":
                        Response(new protocol.CloseNotice.Response(str, OnCloseNoticeResponse, OnErrorResponse));
                        break;
                    case "common":
                        Response(new protocol.Common.Response(str, OnCommonResponse, OnErrorResponse));
                        break;
                    case "create":
                        Response(new protocol.CreateInstance.Response(str, OnCreateResponse, OnErrorResponse));
                        break;
                    case "delete":
                        Response(new protocol.DeleteInstance.Response(str, OnDeleteResponse, OnErrorResponse));
                        break;
                    case "fileCheck":
                        Response(new protocol.FileCheck.Response(str, OnFileCheckResponse, OnErrorResponse));
                        break;
                    case "gameStatus":
                        Response(new protocol.GameStatusEvent.Response(str, OnGameStatusEventResponse, OnErrorResponse));
                        break;
                    case "mute":
                        Response(new protocol.Mute.Response(str, OnMuteResponse, OnErrorResponse));
                        break;
                    case "notification":
                        Response(new protocol.Notification.Response(str, OnNotificationResponse, OnErrorResponse));
                        break;
                    case "openNotice":
                        Response(new protocol.OpenNotice.Response(str, OnOpenNoticeResponse, OnErrorResponse));
                        break;
                    case "runGame":
                        Response(new protocol.RunGame.Response(str, OnRunGameResponse, OnErrorResponse));
                        break;
                    case "runLiveStreaming":
                        Response(new protocol.RunLiveStreaming.Response(str, OnRunLiveStreamingResponse, OnErrorResponse));
                        break;
                    case "runPurpleBox":
                        Response(new protocol.RunPurpleBox.Response(str, OnRunPurpleBoxResponse, OnErrorResponse));
                        break;
                    case "screenLock":
                        Response(new protocol.ScreenLock.Response(str, OnScreenLockResponse, OnErrorResponse));
                        break;
                    case "setPurpleLanguage":
                        Response(new protocol.SetPurpleLanguage.Response(str, OnSetPurpleLanguageResponse, OnErrorResponse));
                        break;
                    case "shortcutBosskey":
                        Response(new protocol.ShortcutBosskey.Response(str, OnShortcutBosskeyResponse, OnErrorResponse));
                        break;
                    case "startUpdate":
                        Response(new protocol.StartUpdate.Response(str, OnStartUpdateResponse, OnErrorResponse));
                        break;
                    case "stopUpdate":
                        Response(new protocol.StopUpdate.Response(str, OnStopUpdateResponse, OnErrorResponse));
                        break;
                    case "syncAccounts":
                        Response(new protocol.SyncAccounts.Response(str, OnSyncAccountsResponse, OnErrorResponse));
                        break;
                    case "checkUpdating":
                        Response(new protocol.CheckUpdating.Response(str, OnCheckUpdatingResponse, OnErrorResponse));
                        break;
                    // Update notices skip the Response types: their fields are read straight from
                    // jo and passed to the delegate set by SetUpdateHandlers.
                    case "updateError":
                        {
                            string gameId = GetString(jo, "gameId");
                            // A missing, negative or non-numeric code arrives as 0, because
                            // GetUInt falls back on any parse failure.
                            uint code = GetUInt(jo, "code");
                            string message = GetString(jo, "message");
                            string tag = GetString(jo, "tag");
                            errorHandler?.Invoke(gameId, code, message, tag);
                        }
                        break;
                    case "onUpdateFinished":
                        {
                            string gameId = GetString(jo, "gameId");
                            string tag = GetString(jo, "tag");
                            finishedHandler?.Invoke(gameId, tag);
                        }
                        break;
                    case "onUpdateStopped":
                        {
                            string gameId = GetString(jo, "gameId");
                            string tag = GetString(jo, "tag");
                            stoppedHandler?.Invoke(gameId, tag);
                        }
                        break;
                    case "onUpdatePaused":
                        {
                            string gameId = GetString(jo, "gameId");
                            string tag = GetString(jo, "tag");
                            pausedHandler?.Invoke(gameId, tag);
                        }
                        break;
                    case "updateProgress":
                        {
                            string serviceNetwork = GetString(jo, "serviceNetwork");
                            string gameId = GetString(jo, "gameId");
                            string targetDirectory = GetString(jo, "targetDirectory");
                            // updated and total fall back to 0 the same way, so total can reach
                            // the handler as 0.
                            ulong updated = GetULong(jo, "updated");
                            ulong total = GetULong(jo, "total");
                            string tag = GetString(jo, "tag");

                            progressHandler?.Invoke(serviceNetwork, gameId, targetDirectory, updated, total, tag);
                        }
                        break;
                    case "checkProgress":
                        {
                            string serviceNetwork = GetString(jo, "serviceNetwork");
                            string gameId = GetString(jo, "gameId");
                            string targetDirectory = GetString(jo, "targetDirectory");
                            // The count comes from the key checked, while the local variable is
                            // named check.
                            ulong check = GetULong(jo, "checked");
                            ulong total = GetULong(jo, "total");
                            string tag = GetString(jo, "tag");

                            fileCheckProgressHandler?.Invoke(serviceNetwork, gameId, targetDirectory, check, total, tag);
                        }
                        break;
                    // Any other cmd, including the empty one, is ignored.
                    default:
                        break;
                    }
                }
            };

            // A failed handshake leaves the socket not alive, and Connect reports it.
            webSocket_.Connect();
            if (!webSocket_.IsAlive)
            {
                return false;
            }

            //サーバーにクライアント情報の送信
            var req = new protocol.SetClientInfo.Request();
            // Client information goes out first and the bosskey request second, and Request stamps
            // each with Account.
            Request(req);

            //起動時はボスキーを起動しない
            var req_bosskey = new protocol.Bosskey.Request(true);
            Request(req_bosskey);

            //30秒のタイマーを作りエージェントの生存確認を行います
            if (timer_ != null)
            {
                // Stopping the previous timer keeps repeated Connect calls from leaving several
                // 30-second checks running.
                timer_.Stop();
                timer_ = null;
            }
            timer_ = new System.Timers.Timer();
            timer_.Interval = 30000;// 30sec
            // Each tick calls CheckAgentTimer, which relaunches the agent when it is not running.
            // AutoReset keeps its default of true, so the timer fires every 30 seconds until
            // Close.
            timer_.Elapsed += new System.Timers.ElapsedEventHandler(CheckAgentTimer);
            timer_.Start();

            return true;
        }

        /// <summary>
        /// 切断
        /// </summary>
        public void Close()
        {
            // When webSocket_ is null, as when Connect never got a port, the Close call throws and
            // the empty catch swallows it. Close can therefore be called in any state.
            try
            {
                if (timer_ != null)
                {
                    timer_.Stop();
                    timer_ = null;
                }

                webSocket_.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 接続状態を調べる
        /// </summary>
        /// <returns>true=正常/false=異常</returns>
        public bool IsAlive()
        {
            // No socket yet means not alive; otherwise the library's IsAlive reports the
            // connection state.
            if (webSocket_ == null)
            {
                return false;
            }

            return webSocket_.IsAlive;
        }

        /// <summary>
        /// リクエストメッセージを送信する処理
        /// </summary>
        /// <typeparam name="T">リクエストの種別（送りたいメッセージのインスタンス）</typeparam>
        /// <param name="req">リクエストの種別（送りたいメッセージのインスタンス）</param>
        public void Request<T>(T req) where T : BaseRequest
        {
            // A request made while not connected is dropped without error, and nothing is queued
            // or retried.
            if (!IsAlive())
            {
                return;
            }

            // Account overwrites the value set on req. Data writes cmd and account into the
            // request's JSON before it is sent as text.
            req.Account = Account;
            webSocket_?.Send(req.Data().ToString());
        }

        /// <summary>
        /// レスポンスを処理するイベントを投げる処理
        /// </summary>
        /// <typeparam name="T">レスポンスの種別</typeparam>
        /// <param name="res">レスポンスの種別(UIから受け取ったメッセージのインスタンス)</param>
        private void Response<T>(T res) where T : BaseResponse
        {
            // A response that arrives while the socket is closing is built but never notified.
            if (!IsAlive())
            {
                return;
            }

            res.Notify();
        }

        /// <summary>
        /// 一定間隔でエージェントを起動しているかのチェック
        /// 一定感覚で確認を行うのは、現状プロセスを起動したことを、起動中のプロセスは
        /// 知ることができないので別でチェックを行います。
        /// </summary>
        private void CheckAgentTimer(object sender, ElapsedEventArgs e)
        {
            // The relaunch always uses the default launcher path. Any exception StartAgent
            // rethrows after three failures escapes from this timer handler.
            if (!IsRunningAgent())
            {
                StartAgent("./");
            }
        }

        /// <summary>
        /// エージェント（本体）が実行時かどうかのチェック
        /// </summary>
        /// <returns>エージェント（本体）が実行中ならtrue、実行していないならfalse</returns>
        public bool IsRunningAgent()
        {
            // The agent counts as running only when its named mutex can be opened and a process
            // with the agent's name exists. OpenExisting throws when the mutex does not exist, and
            // the catch turns that into false. The opened handle is disposed at once.
            try
            {
                //本体が終了したかを判定
                using (System.Threading.Mutex.OpenExisting("ngpagentserver"))
                {
                    //本体が終了したかを確認
                    return Process.GetProcessesByName("purple-agent").Length > 0;
                }
            }
            catch (Exception)
            {
                //Mutexが作られていない場合は失敗する
                //起動中のMutexの確認に失敗したなら終了しているとみなす
                return false;
            }
        }

        /// <summary>
        /// 切断します。
        /// </summary>
        public void Dispose()
        {
            // Only the timer and the socket are stopped; subscribed events and update delegates
            // stay attached.
            Close();
        }

        /// <summary>
        /// Replaces all six update delegates in one call, so any handler left out is set back to
        /// null.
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
        /// Unlike BaseResponse.GetValue, these readers never remove the key. A missing key or any
        /// exception returns the fallback value.
        /// </summary>
        protected string GetString(JObject jobject, string path, string value = "")
        {
            try
            {
                if (jobject[path] == null)
                {
                    return value;
                }
                return jobject[path].ToString();
            }
            catch (Exception)
            {
                return value;
            }
        }

        protected uint GetUInt(JObject jobject, string path, uint value = 0)
        {
            try
            {
                if (jobject[path] == null)
                {
                    return value;
                }
                // uint.Parse throws for text such as -1, 4294967296 or 12.5, and the catch then
                // returns the fallback, 0 by default.
                return uint.Parse(jobject[path].ToString());
            }
            catch (Exception)
            {
                return value;
            }
        }

        protected ulong GetULong(JObject jobject, string path, ulong value = 0)
        {
            try
            {
                if (jobject[path] == null)
                {
                    return value;
                }
                // ulong.Parse failures likewise return the fallback, so a negative or non-integer
                // count reads as 0.
                return ulong.Parse(jobject[path].ToString());
            }
            catch (Exception)
            {
                return value;
            }
        }

    }
}
