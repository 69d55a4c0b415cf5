/*
 * Sends a "checkRunGameId" request with one gameId and turns the reply's "result" text into a bool
 * with bool.Parse. That parse throws out of the constructor on any text other than true or false.
 * Notify wraps the bool in new args for the listener and does nothing when no listener was passed.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェント経由で指定グループが動いているかのリクエストをオンにする
    /// </summary>
    public class CheckRunGameId {
        public class Request : BaseRequest {
            public Request(string gameId) {
                Command = "checkRunGameId";
                jo_["gameId"] = gameId;
            }
        }
        public class Response : BaseResponse {
            private bool result_;

            private ResponseEvent<CheckRunGameIdEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckRunGameIdEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                // There is no fallback here as there is in Bosskey: a parse failure propagates to
                // whoever constructs the Response.
                result_ = bool.Parse(GetValue(jo, "result", true));
            }

            public override void Notify() {
                eventListener_?.Invoke(new CheckRunGameIdEventArgs(result_));
            }

            public class CheckRunGameIdEventArgs : EventArgs {
                public readonly bool result_;
                public CheckRunGameIdEventArgs(bool result) {
                    result_ = result;
                }
            }
        }
    }
}
