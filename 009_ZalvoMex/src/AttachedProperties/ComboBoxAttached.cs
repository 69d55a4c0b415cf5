using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.AttachedProperties
{
    /// <summary>
    /// VirtualizingStackPanel 사용으로 인한 스크롤 동작 오류를 줄이기 위한 클래스
    /// (Tooltip을 Focus에 의존적이지 않고, Visibility에 연결되도록 수정 시 팝업이 같이 깨지는 오류 수정)
    /// </summary>
    public static partial class ComboBoxAttached
    {
        /// <summary>
        ///     ComboBox 컨트롤에 그룹을 설정할 수 있는 속성을 초기화합니다.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.RegisterAttached("GroupName", typeof(string), typeof(ComboBoxAttached), new PropertyMetadata(null, OnGroupNameSet));

        /// <summary>
        /// The key is the GroupName and the value is the boxes in that group. The field is static,
        /// so listed boxes stay referenced until they are removed.
        /// </summary>
        private static IDictionary<string, IList<ComboBox>> _comboBoxGroup; // key-GroupName, value-ComboBoxes

        public static string GetGroupName(DependencyObject element) => (string)element.GetValue(GroupNameProperty);

        public static void SetGroupName(DependencyObject element, string value) => element.SetValue(GroupNameProperty, value);
    }
}
