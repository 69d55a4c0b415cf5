/*
 * JSON envelope of an integer id and a payload; Parse reads one from text, leaving an object
 * payload as Newtonsoft's JSON token types.
 */
using Newtonsoft.Json;

namespace YetiAgentRemote.NetStandard
{
    public class RemoteMessage
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("data")]
        public object Data { get; set; }

        public static RemoteMessage Parse(string json)
        {
            return JsonConvert.DeserializeObject<RemoteMessage>(json);
        }
    }
}
