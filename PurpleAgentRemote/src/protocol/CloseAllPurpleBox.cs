using Newtonsoft.Json.Linq;

namespace PurpleAgentRemote.protocol
{
    /// <summary>
    /// Sends "closeAllPurpleBox": the agent closes the purple boxes of the service region.
    /// </summary>
    public class CloseAllPurpleBox
    {
        public class Request : BaseRequest
        {
            public Request(string serviceRegion)
            {
                Command = "closeAllPurpleBox";
                jo_["serviceRegion"] = new JValue(serviceRegion);
            }
        }
    }
}
