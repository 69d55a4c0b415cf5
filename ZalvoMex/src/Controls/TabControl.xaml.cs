/*
 * Code-behind for a UserControl named TabControl. It exposes dependency properties for an items
 * source, an item template, a ComboBox style, a ComboBox item template, a selected value and a
 * selected index. SelectedValue is the only one that binds two-way by default, so a plain binding
 * on it sends the choice back to its source. The control also holds a navigation service and a
 * stored tab-changed handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Formula.Data;
using Formula.Infrastructure.Logging;
using Formula.View.Core;
using ZalvoMex.Extensions;
using ZalvoMex.ViewModels;
using ZalvoMex.ViewModels.Common;

namespace ZalvoMex.Controls
{
    /// <summary>
    /// TabControl
    /// </summary>
    
    public partial class TabControl : UserControl
    {
        #region Dependency Properties

        #region ItemsSource

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(IEnumerable),
            typeof(TabControl),
            new PropertyMetadata(default(IEnumerable)));

        #endregion ItemsSource

        #region ItemTemplate

        /// <summary>
        /// Identifies the <see cref="ItemTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            "ItemTemplate",
            typeof(DataTemplate),
            typeof(TabControl),
            new PropertyMetadata(default(DataTemplate)));

        #endregion ItemTemplate

        #region ComboBoxStyle

        /// <summary>
        /// Identifies the <see cref="ComboBoxStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ComboBoxStyleProperty = DependencyProperty.Register(
            "ComboBoxStyle",
            typeof(Style),
            typeof(TabControl),
            new PropertyMetadata(default(Style)));

        #endregion ComboBoxStyle

        #region SelectedValue

        /// <summary>
        /// With BindsTwoWayByDefault, a binding that gives no Mode becomes TwoWay. The other
        /// properties here keep the one-way default.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            "SelectedValue",
            typeof(object),
            typeof(TabControl),
            new FrameworkPropertyMetadata(defaultValue: default(object), flags: FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        #endregion SelectedValue

        #region SelectedIndex

        /// <summary>
        /// Plain metadata, so a binding must state Mode=TwoWay for index changes to flow back. The
        /// default is 0, not -1.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            "SelectedIndex",
            typeof(int),
            typeof(TabControl),
            new PropertyMetadata(default(int)));

        #endregion SelectedIndex

        #region TabComboBoxItemTemplate

        /// <summary>
        /// The registered name is ComboBoxItemTemplate even though the region is named
        /// TabComboBoxItemTemplate. XAML must use the registered name.
        /// </summary>
        public static readonly DependencyProperty ComboBoxItemTemplateProperty = DependencyProperty.Register(
            "ComboBoxItemTemplate",
            typeof(DataTemplate),
            typeof(TabControl),
            new PropertyMetadata(default(DataTemplate)));

        #endregion TabComboBoxItemTemplate


        #endregion Dependency Properties

        #region Fields

        /// <summary>
        /// Navigation service reference kept by the control.
        /// </summary>
        private INavigateService _navigateService;

        /// <summary>
        /// Keeping the delegate in a field lets the same instance be removed later from the event
        /// it was added to.
        /// </summary>
        private EventHandler<object> _tabChangedHandler;
        #endregion Fields
    }
}
