/*
 * Sends a parameterless "checkRunPurpleBoxAll" request and reads the reply's "result" field as a
 * bool in the constructor. There, bool.Parse throws on anything but true or false. Notify builds
 * fresh args from the stored bool on each call and skips the call when the listener is null.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェント経由でパープルボックスが動いているかのリクエストをオンにする
    /// </summary>
    public class CheckRunPurpleBoxAll {
        public class Request : BaseRequest {
            public Request() {
                Command = "checkRunPurpleBoxAll";
            }
        }
        public class Response : BaseResponse {
            private bool result_;
            private ResponseEvent<CheckRunPurpleBoxAllEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckRunPurpleBoxAllEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                // The string parsed here is response as it stands after the base constructor,
                // which takes it by ref, has run.
                result_ = bool.Parse(GetValue(jo, "result", true));
            }

            public override void Notify() {
                eventListener_?.Invoke(new CheckRunPurpleBoxAllEventArgs(result_));
            }

            public class CheckRunPurpleBoxAllEventArgs : EventArgs {
                public readonly bool result_;
                public CheckRunPurpleBoxAllEventArgs(bool result) {
                    result_ = result;
                }
            }
        }
    }
}
