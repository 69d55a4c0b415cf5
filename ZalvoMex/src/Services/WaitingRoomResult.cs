using Formula.Services.Platform.Data;
using Formula.Services.Platform.Services;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 대기열 조회 요청 결과입니다.
    /// 에러 메세지를 따로 처리하기 위해서 <c>IErrorResult</c> 대신 제공하였습니다.
    /// </summary>
    public sealed class WaitingRoomResult : ErrorResultBase, ICircuitBreakError
    {
        private string _errorMessage;

        private string _errorCode;

        private WaitingInfo _waitingInfo;

        /// <summary>
        /// The platform's answer, or the error it gave instead.
        /// </summary>
        public WaitingRoomResult(string errorCode, string errorMessage, WaitingInfo waitingInfo)
        {
            _errorCode = errorCode;
            _errorMessage = errorMessage;
            _waitingInfo = waitingInfo;
        }


        /// <summary>
        /// The server's error message is given back as is, so it can be shown on its own.
        /// </summary>
        public override string ExceptionMessage => this._errorMessage;
    }
}
