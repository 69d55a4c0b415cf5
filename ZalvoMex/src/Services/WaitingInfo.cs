/*
 * Holds a waiting-queue answer read from JSON. The ticket, message, own rank, total rank, waiting
 * time and timestamp land in private fields through their JsonProperty names.
 */
using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Platform.Data;
using Newtonsoft.Json;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 대기열 정보입니다. Json 역직렬화용입니다.
    /// </summary>
    public sealed class WaitingInfo
    {
        [JsonProperty("ticket")]
        private string _ticket;

        [JsonProperty("message")]
        private string _message;

        [JsonProperty("myRank")]
        private long _myRank;

        [JsonProperty("totalRank")]
        private long _totalRank;

        [JsonProperty("waitingTime")]
        private long _waitingTime;

        [JsonProperty("timestamp")]
        private long _timestamp;
    }
}
