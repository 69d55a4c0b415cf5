/*
 * Sends a "checkRunInstance" request naming a game and an instance, and reduces the reply to the
 * bool in its "result" field. The constructor parses the reply straight away, so bad JSON or a
 * non-boolean result fails at construction rather than in Notify. Notify may be called more than
 * once; each call builds new args with the same stored bool.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェント経由で指定インスタンスが動いているかのリクエストをオンにする
    /// </summary>
    public class CheckRunInstance {
        public class Request : BaseRequest {
            public Request(string gameId, string instanceName) {
                Command = "checkRunInstance";
                jo_["gameId"] = gameId;
                jo_["instanceName"] = instanceName;
            }
        }
        public class Response : BaseResponse {
            private bool result_;
            private ResponseEvent<CheckRunInstanceEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckRunInstanceEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                result_ = bool.Parse(GetValue(jo, "result", true));
            }

            public override void Notify() {
                eventListener_?.Invoke(new CheckRunInstanceEventArgs(result_));
            }

            public class CheckRunInstanceEventArgs : EventArgs {
                public readonly bool result_;
                public CheckRunInstanceEventArgs(bool result) {
                    result_ = result;
                }
            }
        }
    }
}
