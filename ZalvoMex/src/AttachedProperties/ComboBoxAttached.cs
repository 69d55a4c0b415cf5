/*
 * Groups combo boxes by a string name set in XAML, so that at most one box of a group has its
 * drop-down open. Setting GroupName puts the box in a shared static dictionary and hooks
 * DropDownOpened, Loaded and Unloaded. Opening a box closes every other box listed under the same
 * name. Unloaded takes the box out of its group and Loaded puts it back, and a change of name
 * first takes it out of the old group.
 */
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
        /// Shared by all groups and created on the first Join. Join keeps a box from appearing
        /// twice in one list.
        /// </summary>
        private static IDictionary<string, IList<ComboBox>> _comboBoxGroup; // key-GroupName, value-ComboBoxes

        public static string GetGroupName(DependencyObject element) => (string)element.GetValue(GroupNameProperty);

        public static void SetGroupName(DependencyObject element, string value) => element.SetValue(GroupNameProperty, value);

        /// <summary>
        /// Keeps the box in its group while it is loaded; opening one box of a group closes the
        /// group's others.
        /// </summary>
        private static void OnGroupNameSet(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ComboBox comboBox))
            {
                return;
            }

            // Leaving the old group and detaching the handlers first means a repeated or changed
            // name never subscribes a box twice. A null new value leaves the box in no group and
            // with no handlers.
            Leave(comboBox, e.OldValue as string);
            comboBox.DropDownOpened -= OnDropDownOpened;
            comboBox.Loaded -= OnLoaded;
            comboBox.Unloaded -= OnUnloaded;
            if (e.NewValue is string groupName)
            {
                Join(comboBox, groupName);
                comboBox.DropDownOpened += OnDropDownOpened;
                comboBox.Loaded += OnLoaded;
                comboBox.Unloaded += OnUnloaded;
            }
        }

        private static void OnDropDownOpened(object sender, System.EventArgs e)
        {
            // Join makes the group's entry before this handler is attached, and Leave only empties
            // lists and never removes keys, so the indexer finds the sender's group.
            foreach (var comboBox in _comboBoxGroup[GetGroupName((ComboBox)sender)])
            {
                if (!ReferenceEquals(comboBox, sender))
                {
                    comboBox.IsDropDownOpen = false;
                }
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e) => Join((ComboBox)sender, GetGroupName((ComboBox)sender));

        private static void OnUnloaded(object sender, RoutedEventArgs e) => Leave((ComboBox)sender, GetGroupName((ComboBox)sender));

        private static void Join(ComboBox comboBox, string groupName)
        {
            _comboBoxGroup = _comboBoxGroup ?? new Dictionary<string, IList<ComboBox>>();
            if (!_comboBoxGroup.TryGetValue(groupName, out var comboBoxes))
            {
                _comboBoxGroup[groupName] = comboBoxes = new List<ComboBox>();
            }

            // The Loaded that follows the name's own Join would otherwise add the same box a
            // second time.
            if (!comboBoxes.Contains(comboBox))
            {
                comboBoxes.Add(comboBox);
            }
        }

        private static void Leave(ComboBox comboBox, string groupName)
        {
            // A null name, which is the old value on the first setting, or a group that was never
            // made leaves nothing to do. A list emptied here stays in the dictionary.
            if (groupName != null && _comboBoxGroup != null && _comboBoxGroup.TryGetValue(groupName, out var comboBoxes))
            {
                comboBoxes.Remove(comboBox);
            }
        }
    }
}
