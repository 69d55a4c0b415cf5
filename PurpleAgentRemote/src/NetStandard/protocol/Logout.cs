using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// パープルからログアウトするリクエストをオンにする
    /// </summary>
    public class Logout {
        public class Request : BaseRequest {
            public Request() {
                Command = "logout";
            }
        }
        public class Response : BaseResponse {
            /// <summary>
            /// The reply body is not parsed; only completion is reported.
            /// </summary>
            public Response(string response, ResponseEvent<LogoutEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
            }

            private ResponseEvent<LogoutEventArgs> eventListener_;

            public override void Notify() {
                // Payload-free signal that the agent acknowledged the logout.
                eventListener_?.Invoke(new LogoutEventArgs());
            }

            public class LogoutEventArgs : EventArgs {
                public LogoutEventArgs() {
                }
            }
        }
    }
}
