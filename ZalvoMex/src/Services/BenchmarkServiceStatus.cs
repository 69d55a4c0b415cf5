using ZalvoMex.Models;

namespace ZalvoMex.Services
{
    /// <summary>
    /// 벤치마크 서비스 상태
    /// </summary>
    public enum BenchmarkServiceStatus
    {
        /// <summary>
        /// 벤치마크 미지원
        /// </summary>
        NotSupported = 0,

        /// <summary>
        /// 벤치마크 비활성화
        /// </summary>
        Deactivate = 1,

        /// <summary>
        /// 벤치마크 사용 가능
        /// </summary>
        Available = 2,

        /// <summary>
        /// 퍼플 벤치마크 열기 중
        /// </summary>
        Opening = 3,

        /// <summary>
        /// 퍼플 버전 확인 중
        /// </summary>
        PurpleVersionChecking = 4,

        /// <summary>
        /// 퍼플 업데이트 중
        /// </summary>
        PurpleUpdating = 5,

        /// <summary>
        /// 모듈 업데이트 중
        /// </summary>
        ModuleUpdating = 6,

        /// <summary>
        /// 모듈 업데이트 실패
        /// </summary>
        ModuleUpdateFailed = 7,
    }
}
