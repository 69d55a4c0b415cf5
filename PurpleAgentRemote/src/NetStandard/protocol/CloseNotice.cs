/*
 * Registers for close notices with a "closeNotice" request, then maps each incoming notice to an
 * InstanceInfo. The notice's account, instanceName, gameId and purpleBoxCode fields are stored as
 * read. Status and the other members keep their initial values. Notify gives the listener args
 * holding a separate InstanceInfo filled by CopyFrom.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェントからの終了通知をオンにする
    /// </summary>
    public class CloseNotice {
        public class Request : BaseRequest {
            public Request() {
                Command = "closeNotice";
                // The gameId is a constant, so callers cannot choose which game this request
                // names.
                jo_["gameId"] = "Purple";
            }
        }
        public class Response : BaseResponse {
            private InstanceInfo instanceInfo_;

            private ResponseEvent<CloseNoticeEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CloseNoticeEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                instanceInfo_ = new InstanceInfo() {
                    Account = GetValue(jo, "account", true),
                    Name = GetValue(jo, "instanceName", true),
                    GameId = GetValue(jo, "gameId", true),
                    PurpleBoxCode = GetValue(jo, "purpleBoxCode", true),
                };
            }

            public override void Notify() {
                eventListener_?.Invoke(new CloseNoticeEventArgs(instanceInfo_));
            }

            public class CloseNoticeEventArgs : EventArgs {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
                public CloseNoticeEventArgs(InstanceInfo instanceInfo) {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
