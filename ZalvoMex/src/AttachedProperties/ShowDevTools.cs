using System.Windows;
using Splat;

namespace ZalvoMex.AttachedProperties
{
    /// <summary>
    /// DevTools 창 표시를 제어하는 AttachedProperty (평상시에는 notsupported으로 설정
    /// ex)  <![CDATA[<Button AttachedProperty.ShowDevTools.IsSupport="true" ...]]>
    /// </summary>
    public static partial class ShowDevTools
    {
        /// <summary>
        /// DevTools 창 표시를 설정(활성/비활성) 하는 AttachedProperty
        /// </summary>
        public static readonly DependencyProperty IsSupportProperty = DependencyProperty.RegisterAttached("IsSupport", typeof(bool), typeof(ShowDevTools), new UIPropertyMetadata(OnShowDevToolsChanged));
    }
}
