using Formula.Data.Game;
using Formula.Domain;
using Formula.Services.Platform.Data;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 대기열 정보입니다. Json 역직렬화용입니다.
    /// </summary>
    public sealed class WaitingInfo
    {
        private string _ticket;

        private string _message;

        /// <summary>
        /// Queue position, total queue size and wait time given by the server.
        /// </summary>
        private long _myRank;

        private long _totalRank;

        private long _waitingTime;

        private long _timestamp;
    }
}
