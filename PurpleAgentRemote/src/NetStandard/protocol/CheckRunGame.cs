/*
 * Asks the agent, with a parameterless "checkRunGame" request, whether a game is running through
 * it, and reduces the reply to one bool. bool.Parse reads the "result" text, so "true" or "false"
 * in any letter case works, and any other text makes the constructor throw. Notify passes that
 * bool to the listener in new args.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェント経由で動いているゲームがあるかのリクエストをオンにする
    /// </summary>
    public class CheckRunGame {
        public class Request : BaseRequest {
            public Request() {
                Command = "checkRunGame";
            }
        }
        public class Response : BaseResponse {
            private bool result_;

            private ResponseEvent<CheckRunGameEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckRunGameEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                result_ = bool.Parse(GetValue(jo, "result", true));
            }

            public override void Notify() {
                eventListener_?.Invoke(new CheckRunGameEventArgs(result_));
            }

            public class CheckRunGameEventArgs : EventArgs {
                public readonly bool result_;
                public CheckRunGameEventArgs(bool result) {
                    result_ = result;
                }
            }
        }
    }
}
