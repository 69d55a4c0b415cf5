using System;

using Formula.Services.Log.Models.Logis;

namespace Formula.Infrastructure.Logis
{
    /// <summary>
    /// 로그 서비스(IOC 사용)
    /// </summary>
    public interface ILogisService : IDisposable
    {
        /// <summary>
        /// 런처 아이디
        /// </summary>
        string LauncherId { get; }
        
        /// <summary>
        /// 머신 아이디
        /// </summary>
        string MachineId { get; }
        
        /// <summary>
        /// 머신 이름
        /// </summary>
        string MachineName { get; }
        
        /// <summary>
        /// 인터넷 카페 여부
        /// </summary>
        bool IsInternetCafe { get; }

        /// <summary>
        /// 어플리케이션 버전
        /// </summary>
        string ApplicationVersion { get; }
        
        /// <summary>
        /// 로거 네트워크
        /// </summary>
        string ServiceNetwork { get; }

        /// <summary>
        /// Log 전송하는 메서드
        /// </summary>
        /// <param name="payload">로그 페이로드</param>
        /// <param name="writeLogFailAction">Log 전송 실패 시</param>
        void WriteLog(
            ILogisLogPayload payload,
            Action<string> writeLogFailAction = null
        );
        
        /// <summary>
        /// Log UserOS 필드 갱신
        /// </summary>
        /// <param name="userId">유저 ID</param>
        /// <param name="country">국가</param>
        /// <param name="serviceRegion">서비스 지역</param>
        /// <param name="companyCode">컴퍼니 코드</param>
        void SetUserContext(
            string userId,
            string country,
            string serviceRegion,
            int? companyCode
        );

        /// <summary>
        /// 퍼블리셔 이름 갱신
        /// </summary>
        /// <param name="publisherName">퍼블리셔 이름</param>
        void UpdatePublisherName(string publisherName);
        
        /// <summary>
        /// Flush 실행
        /// </summary>
        void Flush();
    }
}
