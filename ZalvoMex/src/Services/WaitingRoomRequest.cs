/*
 * Request body carrying a single queue ticket; JSON serialization writes the private field under
 * the name ticket.
 */
using Formula.Core;
using Formula.Domain;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Dto.NcId;
using Newtonsoft.Json;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 대기열을 나타냅니다.
    /// </summary>
    public sealed class WaitingRoomRequest
    {
        [JsonProperty("ticket")]
        private string _ticket;

        public WaitingRoomRequest(string ticket)
        {
            _ticket = ticket;
        }
    }
}
