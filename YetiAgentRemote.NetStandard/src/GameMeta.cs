/*
 * JSON shape of a game's app id and process id, using the keys appId and processId.
 */
using Newtonsoft.Json;

namespace YetiAgentRemote.NetStandard
{
    public class GameMeta
    {
        [JsonProperty("appId")]
        public string AppId { get; set; }

        [JsonProperty("processId")]
        public int ProcessId { get; set; }
    }
}
