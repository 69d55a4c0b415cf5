/*
 * Relays a message between remote agents. The request names a destination, a purpleBoxCode and a
 * message string. The response reads "message" and "type" from incoming traffic. Notify drops
 * traffic whose type is "res" and passes the message text of everything else, including traffic
 * with no type, to the listener.
 */
using Newtonsoft.Json.Linq;
using System;

namespace PurpleAgentRemote.NetStandard.protocol {
    /// <summary>
    /// ARからARへのメッセージを送信するリクエスト・通知をオンにする
    /// </summary>
    public class Common {
        public class Request : BaseRequest {
            /// <param name="message">エージェント間で通信するJSON</param>
            public Request(string dest, string purpleBoxCode, string message) {
                Command = "common";
                jo_["dest"] = dest;
                jo_["purpleBoxCode"] = purpleBoxCode;
                // message is assigned as a string, so any JSON it contains is sent escaped inside
                // a string value rather than as a nested object.
                jo_["message"] = message;
            }
        }
        public class Response : BaseResponse {
            private string message_;
            private string type_;
            private ResponseEvent<CommonEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CommonEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler) {
                eventListener_ = eventListener;
                var jo = JObject.Parse(response);
                message_ = GetValue(jo, "message");
                type_ = GetValue(jo, "type");
            }

            public override void Notify() {
                // resはRequestなので規定により無視する
                if ("res" == type_) {
                    return;
                }
                eventListener_?.Invoke(new CommonEventArgs(message_));
            }

            public class CommonEventArgs : EventArgs {
                public readonly string message_;
                public CommonEventArgs(string message) {
                    message_ = message;
                }
            }
        }
    }
}
