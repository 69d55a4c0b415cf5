using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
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

        /// <summary>
        /// Reads the render tier once and sets the process's rendering, software or hardware, with
        /// the frame rate that goes with it; later calls do nothing.
        /// </summary>
        public static void Initialize(ILogHandler logHandler, bool useSoftwareRendering)
        {
            if (_isInitialized)
            {
                return;
            }
            _logHandler = logHandler;
            _renderTier = (RenderTier)RenderCapability.Tier;
            RenderOptions.ProcessRenderMode = useSoftwareRendering ? RenderMode.SoftwareOnly : RenderMode.Default;
            Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = useSoftwareRendering ? SoftwareRenderingFrameRate : HardwareRenderingFrameRate });
            _logHandler.Debug($"Render tier {_renderTier}, software rendering {useSoftwareRendering}");
            _isInitialized = true;
        }
    }
}
