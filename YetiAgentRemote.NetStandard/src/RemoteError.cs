/*
 * Error code and optional message, serialized under the keys errorCode and errorMsg; the message
 * stays null when none is given.
 */
using Newtonsoft.Json;

namespace YetiAgentRemote.NetStandard
{
    public class RemoteError
    {
        [JsonProperty("errorCode")]
        public int Code { get; set; }

        [JsonProperty("errorMsg")]
        public string Message { get; set; }

        public RemoteError(int errorCode, string errorMessage = null)
        {
            Code = errorCode;
            Message = errorMessage;
        }
    }
}
