using Formula.API;
using Formula.Core;
using Formula.Domain;
using Formula.Services.Platform.Data;
using Formula.Services.Platform.Data.AppConfig;
using Formula.Services.Platform.Dto;
using Formula.Services.Platform.Dto.NcId;
using Formula.Services.Platform.Dto.NcId.Common;
using Newtonsoft.Json;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 대기열을 나타냅니다.
    /// </summary>
    public sealed class WaitingRoomRequest
    {
        /// <summary>
        /// Queue ticket sent with the request.
        /// </summary>
        private string _ticket;
    }
}
