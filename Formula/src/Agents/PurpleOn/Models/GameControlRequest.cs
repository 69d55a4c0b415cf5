using Newtonsoft.Json;

namespace Formula.Agents.PurpleOn.Models
{
    /// <summary>
    /// Game control request received from Purple On.
    /// </summary>
    public class GameControlRequest
    {
        /// <summary>
        /// Given back with the answer, so that Purple On can match it.
        /// </summary>
        [JsonProperty("requestId")]
        public string RequestId { get; set; }

        [JsonProperty("type")]
        public GameControlType Type { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("appId")]
        public string AppId { get; set; }
    }
}
