/*
 * Parameterless form of the purple box check: the request carries only the "checkRunPurpleBoxAll"
 * command. The reply's "result" is parsed into a bool and forwarded to the listener by Notify.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class CheckRunPurpleBoxAll
    {
        public class Request : BaseRequest
        {
            public Request()
            {
                Command = "checkRunPurpleBoxAll";
            }
        }
        public class Response : BaseResponse
        {
            /// <summary>
            /// This stays false only until the constructor parses the reply; a result that cannot
            /// be parsed throws instead of leaving it false.
            /// </summary>
            bool result_ = false;
            private ResponseEvent<CheckRunPurpleBoxAllEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckRunPurpleBoxAllEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                result_ = bool.Parse(GetValue(json, "result", true));
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new CheckRunPurpleBoxAllEventArgs(result_));
            }
            public class CheckRunPurpleBoxAllEventArgs : EventArgs
            {
                public readonly bool result_;

                public CheckRunPurpleBoxAllEventArgs(bool result)
                {
                    result_ = result;
                }
            }
        }
    }
}
