/*
 * A settings entry shows a title and a slider value as two bindable values, with no logic of their
 * own.
 */
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Models;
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
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(OptionSliderView));

        /// <summary>
        /// No metadata is given, so the value starts at 0.0, and a binding to it flows one-way
        /// unless the binding sets Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty SliderValueProperty = DependencyProperty.Register(nameof(SliderValue), typeof(double), typeof(OptionSliderView));

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public double SliderValue { get => (double)GetValue(SliderValueProperty); set => SetValue(SliderValueProperty, value); }
    }
}
