/*
 * Sends a purpleBoxCode with the "checkRunPurpleBox" command and reads back a boolean "result".
 * The response stores it at construction and delivers it to the listener when Notify runs.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class CheckRunPurpleBox
    {
        public class Request : BaseRequest
        {
            public Request(string purpleBoxCode)
            {
                Command = "checkRunPurpleBox";
                jo_["purpleBoxCode"] = new JValue(purpleBoxCode);
            }
        }
        public class Response : BaseResponse
        {
            bool result_ = false;
            private ResponseEvent<CheckRunPurpleBoxEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckRunPurpleBoxEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                result_ = bool.Parse(GetValue(json, "result", true));
            }
            public override void Notify()
            {
                // With no listener the null-conditional call does nothing, so the parsed result is
                // simply dropped.
                eventListener_?.Invoke(new CheckRunPurpleBoxEventArgs(result_));
            }
            public class CheckRunPurpleBoxEventArgs : EventArgs
            {
                public readonly bool result_;

                public CheckRunPurpleBoxEventArgs(bool result)
                {
                    result_ = result;
                }
            }
        }
    }
}
