/*
 * Asks the agent whether a game with a given id is running. Request carries the "checkRunGameId"
 * command and the gameId. Response parses the reply's "result" field once, in its constructor, and
 * hands it to the listener when Notify is called.
 */
using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    public class CheckRunGameId
    {
        public class Request : BaseRequest
        {
            public Request(string gameId)
            {
                Command = "checkRunGameId";
                jo_["gameId"] = new JValue(gameId);
            }
        }
        public class Response : BaseResponse
        {
            bool result_ = false;
            private ResponseEvent<CheckRunGameIdEventArgs> eventListener_;

            public Response(string response, ResponseEvent<CheckRunGameIdEventArgs> eventListener, ErrorHandler errHandler) : base(ref response, errHandler)
            {
                eventListener_ = eventListener;

                JObject json = JObject.Parse(response);
                // bool.Parse accepts only true or false, in any letter case, and throws on
                // anything else, so a reply of "1" makes the constructor fail.
                result_ = bool.Parse(GetValue(json, "result", true));
            }
            public override void Notify()
            {
                eventListener_?.Invoke(new CheckRunGameIdEventArgs(result_));
            }
            public class CheckRunGameIdEventArgs : EventArgs
            {
                public readonly bool result_;

                public CheckRunGameIdEventArgs(bool result)
                {
                    result_ = result;
                }
            }
        }
    }
}
