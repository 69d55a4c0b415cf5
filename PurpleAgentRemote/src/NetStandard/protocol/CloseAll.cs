/*
 * Sends a "closeAll" request and, on reply, raises an event with empty args; the reply body is not
 * read here, and a null listener means Notify does nothing.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェント経由の全インスタンスを終了させるリクエストをオンにする
    /// </summary>
    public class CloseAll {
        public class Request : BaseRequest {
            public Request(bool force = false) {
                Command = "closeAll";
                // force goes out as a JSON boolean, unlike Bosskey's string flag, and is false
                // when the caller omits it.
                jo_["force"] = force;
            }
        }
        public class Response : BaseResponse {
            public Response(string response, ResponseEvent<CloseAllEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
            }

            private ResponseEvent<CloseAllEventArgs> eventListener_;

            public override void Notify() {
                eventListener_?.Invoke(new CloseAllEventArgs());
            }
            public class CloseAllEventArgs : EventArgs {
                public CloseAllEventArgs() {
                }
            }
        }
    }
}
