/*
 * Subscribes to instance status changes with a parameterless "gameStatus" request. Each status
 * message becomes an InstanceInfo with account, name, gameId and status. Unlike most responses
 * here, the event args keep a reference to the response's InstanceInfo instead of a CopyFrom copy.
 * Every Notify call therefore hands out that same object.
 */
using Newtonsoft.Json.Linq;
using PurpleAgentRemote.NetStandard.util;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// 指定インスタンスステータス変化通知要求
    /// </summary>
    public class GameStatusEvent {
        /// <summary>
        /// 指定インスタンス状態リクエスト
        /// </summary>
        public class Request : BaseRequest {
            public Request() {
                Command = "gameStatus";
            }
        }
        /// <summary>
        /// 指定インスタンス状態レスポンス
        /// </summary>
        public class Response : BaseResponse {
            private ResponseEvent<GameStatusEventArgs> eventListener_;
            /// <summary>
            /// The constructor replaces this initial object, so it is never what Notify passes on.
            /// </summary>
            private InstanceInfo instanceInfo_ = new InstanceInfo();

            public Response(string response, ResponseEvent<GameStatusEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                instanceInfo_ = new InstanceInfo() {
                    Account = GetValue(jo, "account", true),
                    Name = GetValue(jo, "instanceName", true),
                    GameId = GetValue(jo, "gameId", true),
                    Status = (InstanceInfo.InstanceStatus)Int32.Parse(GetValue(jo, "status", true)),
                };
            }

            public override void Notify() {
                eventListener_?.Invoke(new GameStatusEventArgs(instanceInfo_));
            }

            /// <summary>
            /// 指定インスタンス状態レスポンスのイベント引数
            /// </summary>
            public class GameStatusEventArgs : EventArgs {
                public readonly InstanceInfo instanceInfo_;
                public GameStatusEventArgs(InstanceInfo instanceInfo) {
                    instanceInfo_ = instanceInfo;
                }
            }
        }
    }
}
