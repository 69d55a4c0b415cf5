/*
 * Turns a press and release of the left button on one item of an ItemsControl into a bubbling
 * ItemClick raised from that item's container. It can also make a clicked item the single selected
 * one. UseItemClick hooks the control's preview mouse events, UseSelectionController adds an
 * ItemClick handler on the control, and UseItemSelectable only switches that handler's selecting
 * on. The container last pressed is kept in one static field shared by all controls and cleared on
 * each release.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Input;
using ZalvoMex.Models;

namespace ZalvoMex.AttachedProperties
{
    /// <summary>
    ///     ItemClick 이벤트 및 ItemSelect 기능을 처리하기 위한 SelectionController
    /// </summary>
    public static partial class SelectionController
    {
        #region Events

        // ReSharper disable once InconsistentNaming

        /// <inheritdoc cref="ItemClickEvent" />
        /// <summary>
        ///     ItemClick 이벤트 라우팅
        /// </summary>
        public static readonly RoutedEvent ItemClickEvent = EventManager.RegisterRoutedEvent("ItemClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SelectionController));

        #endregion

        /// <summary>
        /// The container under the last left press, or null when the press hit no item. The release
        /// compares against it by reference.
        /// </summary>
        private static DependencyObject _mouseDownObject;

        /// <summary>
        ///     ItemsControl 하위 항목들에 대해 ItemClick 이벤트를 처리할 것인지 여부
        /// </summary>
        public static readonly DependencyProperty UseItemClickProperty = DependencyProperty.RegisterAttached("UseItemClick", typeof(bool), typeof(SelectionController), new PropertyMetadata(false, OnUseItemClickChanged));

        /// <summary>
        ///     ItemsControl 하위 항목들에 대해 Selected 상태를 정의하고 선택에 따른 처리를 제공할 것인지 여부
        /// </summary>
        public static readonly DependencyProperty UseItemSelectableProperty = DependencyProperty.RegisterAttached("UseItemSelectable", typeof(bool), typeof(SelectionController), new PropertyMetadata(false));

        /// <summary>
        /// UseItemSelectableProperty 와 함께 이벤트 처리를 담당하는 핸들러 활성 여부
        /// </summary>
        public static readonly DependencyProperty UseSelectionControllerProperty = DependencyProperty.RegisterAttached("UseSelectionController", typeof(bool), typeof(SelectionController), new PropertyMetadata(false, OnUseSelectionControllerPropertyChanged));

        public static bool GetUseItemClick(DependencyObject element) => (bool)element.GetValue(UseItemClickProperty);

        public static void SetUseItemClick(DependencyObject element, bool value) => element.SetValue(UseItemClickProperty, value);

        public static bool GetUseItemSelectable(DependencyObject element) => (bool)element.GetValue(UseItemSelectableProperty);

        public static void SetUseItemSelectable(DependencyObject element, bool value) => element.SetValue(UseItemSelectableProperty, value);

        public static bool GetUseSelectionController(DependencyObject element) => (bool)element.GetValue(UseSelectionControllerProperty);

        public static void SetUseSelectionController(DependencyObject element, bool value) => element.SetValue(UseSelectionControllerProperty, value);

        /// <summary>
        /// Lets XAML attach an ItemClick handler. An element that is not a UIElement is ignored.
        /// </summary>
        public static void AddItemClickHandler(DependencyObject element, RoutedEventHandler handler) => (element as UIElement)?.AddHandler(ItemClickEvent, handler);

        public static void RemoveItemClickHandler(DependencyObject element, RoutedEventHandler handler) => (element as UIElement)?.RemoveHandler(ItemClickEvent, handler);

        /// <summary>
        /// A press and release of the left button on the same item raises ItemClick from the
        /// item's container.
        /// </summary>
        private static void OnUseItemClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ItemsControl itemsControl))
            {
                return;
            }

            // Removing first keeps the handlers from doubling when the property is set true again.
            // Removing a handler that was never added does nothing.
            itemsControl.PreviewMouseLeftButtonDown -= OnItemMouseDown;
            itemsControl.PreviewMouseLeftButtonUp -= OnItemMouseUp;
            if ((bool)e.NewValue)
            {
                itemsControl.PreviewMouseLeftButtonDown += OnItemMouseDown;
                itemsControl.PreviewMouseLeftButtonUp += OnItemMouseUp;
            }
        }

        /// <summary>
        /// ContainerFromElement walks up from the element under the pointer to the item's
        /// container. It gives null when no container encloses that element.
        /// </summary>
        private static void OnItemMouseDown(object sender, MouseButtonEventArgs e) =>
            _mouseDownObject = ((ItemsControl)sender).ContainerFromElement((DependencyObject)e.OriginalSource);

        private static void OnItemMouseUp(object sender, MouseButtonEventArgs e)
        {
            var container = ((ItemsControl)sender).ContainerFromElement((DependencyObject)e.OriginalSource);
            // A press on one item and a release on another, or a release outside any item, raises
            // nothing. For example, pressing item 2 and dragging to item 3 gives no click.
            if (container != null && ReferenceEquals(container, _mouseDownObject))
            {
                ((UIElement)container).RaiseEvent(new RoutedEventArgs(ItemClickEvent));
            }

            // Cleared on every release, so a later release without a matching press cannot match a
            // stale container.
            _mouseDownObject = null;
        }

        private static void OnUseSelectionControllerPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ItemsControl itemsControl))
            {
                return;
            }

            // Both calls cast the same method group to RoutedEventHandler, so RemoveHandler finds
            // the delegate that was added before.
            itemsControl.RemoveHandler(ItemClickEvent, (RoutedEventHandler)OnItemClick);
            // True adds the handler once, and false leaves it removed.
            if ((bool)e.NewValue)
            {
                itemsControl.AddHandler(ItemClickEvent, (RoutedEventHandler)OnItemClick);
            }
        }

        /// <summary>
        /// With UseItemSelectable, a clicked item that may be selected becomes the one selected
        /// item of the control.
        /// </summary>
        private static void OnItemClick(object sender, RoutedEventArgs e)
        {
            var itemsControl = (ItemsControl)sender;
            // The original source is the container, because OnItemMouseUp raises the event there.
            // ItemFromContainer maps it back to the data item, which must be an ISelectableItem
            // that has IsSelectionEnable set.
            if (!GetUseItemSelectable(itemsControl)
                || !(itemsControl.ItemContainerGenerator.ItemFromContainer((DependencyObject)e.OriginalSource) is ISelectableItem clicked)
                || !clicked.IsSelectionEnable)
            {
                return;
            }

            // Items that are not ISelectableItem are skipped and keep their state.
            foreach (var item in itemsControl.Items.OfType<ISelectableItem>())
            {
                // Every other selectable item gets false, so only the clicked one ends up true.
                // Clicking the same item again leaves it true.
                item.IsSelectable = ReferenceEquals(item, clicked);
            }
        }
    }
}
