/*
 * Asks the agent to delete one instance of a game and reads back the deleted instance's name. The
 * reply's top-level "instanceName" becomes the Name of a new InstanceInfo; all other members keep
 * their initial values. Notify passes the listener args with a separate InstanceInfo filled by
 * CopyFrom, so the response's own object is not handed out.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// 指定インスタンス削除要求
    /// </summary>
    public class DeleteInstance {
        /// <summary>
        /// 指定インスタンス削除リクエスト
        /// </summary>
        public class Request : BaseRequest {
            public Request(string gameId, string instanceName) {
                Command = "delete";
                jo_["instanceName"] = instanceName;
                jo_["gameId"] = gameId;
            }
        }
        /// <summary>
        /// 指定インスタンス削除レスポンス
        /// </summary>
        public class Response : BaseResponse {
            private InstanceInfo instanceInfo_;

            private ResponseEvent<DeleteInstanceEventArgs> eventListener_;

            public Response(string response, ResponseEvent<DeleteInstanceEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                // Only the name is read from the reply; any other field it carries is ignored.
                var inst = GetValue(jo, "instanceName", true);
                instanceInfo_ = new InstanceInfo() {
                    Name = inst,
                };
            }

            public override void Notify() {
                eventListener_?.Invoke(new DeleteInstanceEventArgs(instanceInfo_));
            }

            public class DeleteInstanceEventArgs : EventArgs {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
                public DeleteInstanceEventArgs(InstanceInfo instanceInfo) {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
