/*
 * Attaches to a ListBox as a behavior and adds three bindable dependency properties: IsOverflow,
 * CollapsedSelectedValue and HideItemsSource. Only HideItemsSource reacts to its own changes,
 * through OnItemSourceChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using ZalvoMex.Services;
using Formula.Core.Extensions;

namespace ZalvoMex.Behaviours
{
    
    public partial class OverflowListBoxBehavior : Behavior<ListBox>
    {
        #region Constants

        /// <summary>
        /// A fixed negative margin of 5.0, stored as a constant.
        /// </summary>
        private const double OverflowMargin = -5.0;

        #endregion Constants

        #region Dependency Properties

        #region IsOverflow

        
        /// <summary>
        /// Registered with nameof, so renaming the property keeps the registered name matched. The
        /// default is false.
        /// </summary>
        public static readonly DependencyProperty IsOverflowProperty = DependencyProperty.Register(
            nameof(IsOverflow),
            typeof(bool),
            typeof(OverflowListBoxBehavior),
            new PropertyMetadata(default(bool)));

        #endregion IsOverflow

        #region CollapsedSelectedValue

        /// <summary>
        /// Registered by literal name, so a rename must change this string by hand. The default is
        /// null.
        /// </summary>
        public static readonly DependencyProperty CollapsedSelectedValueProperty = DependencyProperty.Register(
            "CollapsedSelectedValue",
            typeof(object),
            typeof(OverflowListBoxBehavior),
            new PropertyMetadata(default(object)));

        #endregion CollapsedSelectedValue

        #region HideItemsSource

        /// <summary>
        /// It is the only registration here with a callback, so every change of value runs
        /// OnItemSourceChanged.
        /// </summary>
        public static readonly DependencyProperty HideItemsSourceProperty = DependencyProperty.Register(
            "HideItemsSource",
            typeof(object),
            typeof(OverflowListBoxBehavior),
            new PropertyMetadata(default(object), OnItemSourceChanged));

        #endregion HideItemsSource

        #endregion Dependency Properties
    }
}
