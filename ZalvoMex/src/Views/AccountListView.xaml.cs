/*
 * A WPF control that wraps an inner ListBox showing accounts. It has three dependency properties:
 * the list box style, the item source and the item template. The source and the template pass each
 * change on to the inner ListBox through changed callbacks, while the style has no callback here.
 * When the control loads, it asks its view model, if there is one, to run OnOpened.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Views
{
    using System.Windows.Markup;

    using DynamicData;
    using DynamicData.Binding;

    using Formula.Core.Extensions;
    using Formula.View.Core;

    using ZalvoMex.Controls;
    using ZalvoMex.Events;
    using ZalvoMex.Models;
    using ZalvoMex.Services;
    using ZalvoMex.Services.SignIn;
    using ZalvoMex.Views.Bases;
    
    /// <summary>
    /// AccountListView.xaml에 대한 상호 작용 논리
    /// </summary>
    [StyleTypedProperty(Property = "ListBoxStyle", StyleTargetType = typeof(AccountListView))]
    public partial class AccountListView : AccountListViewBase
    {
        /// <summary>
        /// Registered without metadata, so it defaults to null; the StyleTypedProperty attribute
        /// tells designers which type the style targets.
        /// </summary>
        public static readonly DependencyProperty ListBoxStyleProperty =
            DependencyProperty.Register(nameof(ListBoxStyle), typeof(Style), typeof(AccountListView));

        /// <summary>
        /// Replaces the inherited ItemsSource; each change pushes the new collection straight into
        /// the inner ListBox.
        /// </summary>
        public new static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IObservableCollection<UserInfo>), typeof(AccountListView), new PropertyMetadata(
                                            (d, e) =>
                                                {
                                                    // Reads the value back through the CLR property
                                                    // rather than e.NewValue; both hold the same value.
                                                    var instance = (AccountListView)d;
                                                    // Setting null here leaves the inner ListBox with no
                                                    // items.
                                                    instance.ListBox.ItemsSource = instance.ItemsSource;
                                                }));

        /// <summary>
        /// Copies the template to the inner ListBox whenever it changes.
        /// </summary>
        public static readonly DependencyProperty ListItemTemplateProperty =
            DependencyProperty.Register(nameof(ListItemTemplate), typeof(DataTemplate), typeof(AccountListView), new PropertyMetadata(
                                            (d, e) =>
                                                {
                                                    var instance = (AccountListView)d;
                                                    // A null template leaves the ListBox with its
                                                    // default item display.
                                                    instance.ListBox.ItemTemplate = instance.ListItemTemplate;
                                                }));

        private EventHandler _itemsSourceChanged;

        public AccountListView()
        {
            // Creates the named ListBox that both callbacks write to.
            InitializeComponent();
            // The saved accounts are read each time the list opens.
            Loaded += (sender, e) => ViewModel?.OnOpened();
        }

        public Style ListBoxStyle
        {
            // The CLR wrappers only get and set the dependency values, so bindings and styles that
            // bypass them behave the same.
            get => (Style)GetValue(ListBoxStyleProperty);
            set => SetValue(ListBoxStyleProperty, value);
        }

        public IObservableCollection<UserInfo> ItemsSource
        {
            get => (IObservableCollection<UserInfo>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ListItemTemplate
        {
            get => (DataTemplate)GetValue(ListItemTemplateProperty);
            set => SetValue(ListItemTemplateProperty, value);
        }
    }
}
