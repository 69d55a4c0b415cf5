using System.Windows;

using DynamicData.Aggregation;
using ZalvoMex.Core.Extensions;
using ZalvoMex.ViewModels.Settings;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings
{
    /// <summary> 컨트롤러 설정 화면 </summary>
    public class ControllerSettingView : ControllerSettingViewBase
    {
        /// <summary>
        /// Default width of a gamepad item, 700, used when ItemWidth is not set.
        /// </summary>
        private const int DefaultGamePadItemWidth = 700;

        public static readonly DependencyProperty ItemWidthProperty;
    }
}
