/*
 * A settings entry shows a title, a selected path and a button text as three bindable string
 * values, with no logic of their own.
 */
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
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(OptionBrowsingView));

        /// <summary>
        /// No metadata is given, so the value starts null, and a binding to it flows one-way unless
        /// the binding sets Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty SelectedPathProperty = DependencyProperty.Register(nameof(SelectedPath), typeof(string), typeof(OptionBrowsingView));

        public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register(nameof(ButtonText), typeof(string), typeof(OptionBrowsingView));

        /// <summary>
        /// XAML bindings and styles call SetValue directly rather than these wrappers, so logic
        /// added to a setter would be skipped.
        /// </summary>
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public string SelectedPath { get => (string)GetValue(SelectedPathProperty); set => SetValue(SelectedPathProperty, value); }

        public string ButtonText { get => (string)GetValue(ButtonTextProperty); set => SetValue(ButtonTextProperty, value); }
    }
}
