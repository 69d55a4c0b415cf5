using System;
using System.Windows;
using ZalvoMex.Views.Bases;

namespace ZalvoMex.Views.Settings.OptionControls
{
    public partial class OptionEnumComboView : OptionEnumComboViewBase
    {
        /// <summary>
        /// Every property is registered by a string literal, so each name must match its wrapper
        /// exactly.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(OptionEnumComboView), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.RegisterAttached("Type", typeof(Type), typeof(OptionEnumComboView), new PropertyMetadata(default(Type)));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(OptionEnumComboView), new PropertyMetadata(default(object)));

        /// <summary>
        /// Defaults to true, so the combo box stays enabled unless turned off.
        /// </summary>
        public static readonly DependencyProperty IsComboBoxEnabledProperty =
            DependencyProperty.RegisterAttached("IsComboBoxEnabled", typeof(bool), typeof(OptionEnumComboView), new PropertyMetadata(true));

        /// <summary>
        /// A plain Array, so any element type can be supplied.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(Array), typeof(OptionEnumComboView), new PropertyMetadata(default(Array)));

        public OptionEnumComboView()
        {
            InitializeComponent();
        }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        public bool IsComboBoxEnabled { get => (bool)GetValue(IsComboBoxEnabledProperty); set => SetValue(IsComboBoxEnabledProperty, value); }

        public Array ItemsSource { get => (Array)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    }
}
