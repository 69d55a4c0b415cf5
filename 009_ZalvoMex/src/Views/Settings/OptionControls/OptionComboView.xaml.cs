using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Services.Setting;
using ZalvoMex.Models;
using ZalvoMex.ViewModels;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings.OptionControls
{
    /// <summary> 옵션컨트롤 - 설정항목 content에 OptionComboView로 표시</summary>
    public class OptionComboView : OptionComboViewBase
    {
        /// <summary>
        /// Dependency properties for the title, the selected item and the item source.
        /// </summary>
        public static readonly DependencyProperty TitleProperty;

        public static readonly DependencyProperty SelectedItemProperty;

        public static readonly DependencyProperty ItemsSourceProperty;
    }
}
