/*
 * A settings entry shows a title and a list to choose from: ItemsSource supplies the items and
 * SelectedItem holds the chosen one, all as bindable values with no logic of their own.
 */
using System.Windows;
using System.Windows.Controls;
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
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(OptionComboView));

        /// <summary>
        /// Typed as object so items of any kind fit; it starts null and binds one-way unless the
        /// binding sets Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(OptionComboView));

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(System.Collections.IEnumerable), typeof(OptionComboView));

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        /// <summary>
        /// The wrapper only casts GetValue; nameof keeps the registered name equal to the property
        /// name that XAML looks up.
        /// </summary>
        public System.Collections.IEnumerable ItemsSource { get => (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    }
}
