/*
 * Sends a "checkUpdating" request for one target directory and copies the reply's "return" and
 * "targetDirectory" text into an InstanceInfo. Its other members stay as the object initializer
 * left them. Both values stay strings, and nothing here interprets "return". Each Notify gives the
 * listener args holding a separate InstanceInfo filled from the stored one by CopyFrom. Setting
 * members on that object therefore does not change the response's own object.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェントが更新中かのチェックリクエストをオンにする
    /// </summary>
    public class CheckUpdating {
        public class Request : BaseRequest {
            public Request(string targetDirectory) {
                Command = "checkUpdating";
                jo_["targetDirectory"] = targetDirectory;
            }
        }
        public class Response : BaseResponse {
            private InstanceInfo instanceInfo_;

            private ResponseEvent<CheckUpdatingEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckUpdatingEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                instanceInfo_ = new InstanceInfo() {
                    Return = GetValue(jo, "return", true),
                    TargetDirectory = GetValue(jo, "targetDirectory", true),
                };
            }

            public override void Notify() {
                eventListener_?.Invoke(new CheckUpdatingEventArgs(instanceInfo_));
            }

            public class CheckUpdatingEventArgs : EventArgs {
                public readonly InstanceInfo instanceInfo_ = new InstanceInfo();
                public CheckUpdatingEventArgs(InstanceInfo instanceInfo) {
                    instanceInfo_.CopyFrom(instanceInfo);
                }
            }
        }
    }
}
