using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Models;
using ZalvoMex.Services.Setting;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings.OptionControls
{
    /// <summary> 옵션컨트롤(슬라이더바) - 설정항목 content에 OptionSliderView로 표시</summary>
    public class OptionSliderView : OptionSliderViewBase
    {
        /// <summary>
        /// Dependency properties for the title and the slider value.
        /// </summary>
        public static readonly DependencyProperty TitleProperty;

        public static readonly DependencyProperty SliderValueProperty;
    }
}
