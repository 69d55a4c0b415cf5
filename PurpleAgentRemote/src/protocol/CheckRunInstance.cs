/*
 * Asks whether a named instance of a game is running. The request sends gameId and instanceName
 * under the "checkRunInstance" command. The response turns the reply's "result" into a bool, which
 * Notify passes to the listener if one was given.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class CheckRunInstance
    {
        public class Request : BaseRequest
        {
            public Request(string gameId, string instanceName)
            {
                Command = "checkRunInstance";
                jo_["gameId"] = new JValue(gameId);
                jo_["instanceName"] = new JValue(instanceName);
            }
        }
        public class Response : BaseResponse
        {
            bool result_ = false;
            private ResponseEvent<CheckRunInstanceEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckRunInstanceEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                // The result is parsed here, so a malformed value such as "yes" throws during
                // construction rather than in Notify.
                result_ = bool.Parse(GetValue(json, "result", true));
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new CheckRunInstanceEventArgs(result_));
            }
            public class CheckRunInstanceEventArgs : EventArgs
            {
                public readonly bool result_;
                public CheckRunInstanceEventArgs(bool result)
                {
                    result_ = result;
                }
            }
        }
    }
}
