using ZalvoMex.Services.Sdk;
using System.Threading.Tasks;

namespace ZalvoMex.Services.Agent
{
    /// <summary>
    /// 퍼플 SDK 수신자 인터페이스
    /// </summary>
    /// <remarks>
    /// 에이전트에서 데이터 요청 및 으로부터 받음
    /// </remarks>
    public interface IPurpleSdkReceiver
    {
        /// <summary>
        /// Handles a store token exchange request for the given instance and app group.
        /// </summary>
        Task RequestStoreExchangeTokenAsync(string instanceName, string appGroupCode, string sourceId,
            SdkCommonPayload<RequestStoreExchangeTokenPayload> payload);
    }
}
