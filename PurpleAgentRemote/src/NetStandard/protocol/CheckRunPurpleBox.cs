/*
 * Sends a "checkRunPurpleBox" request carrying one purpleBoxCode and turns the reply's "result"
 * field into a bool. The constructor parses it with bool.Parse, so only text reading true or false
 * gets through, ignoring case and surrounding spaces. Notify forwards the bool in new args to the
 * listener, if there is one.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェント経由で指定パープルボックスが動いているかのリクエストをオンにする
    /// </summary>
    public class CheckRunPurpleBox {
        public class Request : BaseRequest {
            public Request(string purpleBoxCode) {
                Command = "checkRunPurpleBox";
                jo_["purpleBoxCode"] = purpleBoxCode;
            }
        }
        public class Response : BaseResponse {
            private bool result_;

            private ResponseEvent<CheckRunPurpleBoxEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckRunPurpleBoxEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                // Example: a result of "True" yields true, while a result of "yes" throws
                // FormatException.
                result_ = bool.Parse(GetValue(jo, "result", true));
            }

            public override void Notify() {
                eventListener_?.Invoke(new CheckRunPurpleBoxEventArgs(result_));
            }

            public class CheckRunPurpleBoxEventArgs : EventArgs {
                public readonly bool result_;
                public CheckRunPurpleBoxEventArgs(bool result) {
                    result_ = result;
                }
            }
        }
    }
}
