using Formula.Services.Log.Handlers;
using ZalvoMex.Natives;

namespace ZalvoMex.Helpers
{
    /// <summary>Software랜더링 설정을 위한 API 시작</summary>
    public static class GlobalRenderManager
    {
        /// <summary>
        /// Frame rate used when software rendering is chosen; hardware uses 60.
        /// </summary>
        public const int SoftwareRenderingFrameRate = 30;
        public const int HardwareRenderingFrameRate = 60;

        /// <summary>Logkit 사용</summary>
        private static ILogHandler _logHandler;

        /// <summary>초기화 여부</summary>
        private static bool _isInitialized;

        /// <summary> 시스템 랜더링 성능 테스트 결과 </summary>
        private static RenderTier? _renderTier;
    }
}
