/*
 * Sends a "closeAllPurpleBox" request scoped by a serviceRegion string and, on reply, raises an
 * event that carries no data. The response constructor stores only the listener and reads none of
 * the reply's fields. Notify does nothing when the listener is null.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// エージェント経由のパープルボックスを終了させるリクエストをオンにする
    /// </summary>
    public class CloseAllPurpleBox {
        public class Request : BaseRequest {
            public Request(string serviceRegion) {
                Command = "closeAllPurpleBox";
                jo_["serviceRegion"] = serviceRegion;
            }
        }
        public class Response : BaseResponse {
            public Response(string response, ResponseEvent<CloseAllPurpleBoxEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
            }

            private ResponseEvent<CloseAllPurpleBoxEventArgs> eventListener_;

            public override void Notify() {
                eventListener_?.Invoke(new CloseAllPurpleBoxEventArgs());
            }

            public class CloseAllPurpleBoxEventArgs : EventArgs {
                public CloseAllPurpleBoxEventArgs() {
                }
            }
        }
    }
}
