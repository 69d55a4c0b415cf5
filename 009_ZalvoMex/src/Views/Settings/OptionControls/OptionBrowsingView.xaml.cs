using System.Windows;
using System.Windows.Controls;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings.OptionControls
{
    /// <summary> 옵션컨트롤(찾기) - 설정항목 content에 OptionBrowsingView 형태로 표시</summary>
    public class OptionBrowsingView : OptionBrowsingViewBase
    {
        /// <summary>
        /// Dependency properties for the title, the selected path and the button text.
        /// </summary>
        public static readonly DependencyProperty TitleProperty;

        public static readonly DependencyProperty SelectedPathProperty;

        public static readonly DependencyProperty ButtonTextProperty;
    }
}
