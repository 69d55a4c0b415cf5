/*
 * Declares the attached properties and routed events of a custom drag-and-drop. The properties are
 * a template for the drag adorner, a cursor while dragging, whether an element may be dragged, a
 * drag height and whether to show the adorner. Changes to DraggingCursor and IsDraggable run their
 * callbacks. Dragged, Dropped, MoveUp and MoveDown all bubble from the element: the first two
 * carry DragEventArgs and the move events carry MoveEventArgs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalvoMex.Controls;
using ZalvoMex.Helpers;
using ZalvoMex.Models;

namespace ZalvoMex.AttachedProperties
{
    /// <summary>
    /// GongSolutionsDragDrops 의 DragDrop Behavior 동작 문제로 인해 커스텀으로 구현
    /// </summary>
    public static partial class Draggable
    {
        #region Properties

        #region DragAdornerTemplate

        /// <summary>
        /// No default value is given, so this is null until XAML sets it.
        /// </summary>
        public static readonly DependencyProperty DragAdornerTemplateProperty = DependencyProperty.RegisterAttached("DragAdornerTemplate", typeof(DataTemplate), typeof(Draggable));

        #endregion

        #region DraggingCursor

        public static readonly DependencyProperty DraggingCursorProperty = DependencyProperty.RegisterAttached("DraggingCursor", typeof(Cursor), typeof(Draggable), new PropertyMetadata(null, OnDraggingCursorChanged));

        #endregion

        #region IsDraggable

        /// <summary>
        /// A bool with no default given, so it is false until set. The callback runs on each
        /// change.
        /// </summary>
        public static readonly DependencyProperty IsDraggableProperty = DependencyProperty.RegisterAttached("IsDraggable", typeof(bool), typeof(Draggable), new PropertyMetadata(OnIsDraggableChanged));

        #endregion

        #region DragHeight

        /// <summary>
        /// A double with no default given, so it is 0.0 until set.
        /// </summary>
        public static readonly DependencyProperty DragHeightProperty = DependencyProperty.RegisterAttached("DragHeight", typeof(double), typeof(Draggable));

        #endregion

        #region ShowDragAdorner

        /// <summary>
        /// True by default, the only property here that starts enabled.
        /// </summary>
        public static readonly DependencyProperty ShowDragAdornerProperty = DependencyProperty.RegisterAttached("ShowDragAdorner", typeof(bool), typeof(Draggable), new PropertyMetadata(true));

        #endregion

        #endregion

        #region DragEvents

        // ReSharper disable once InconsistentNaming
        
        #region Dragged

        /// <summary>
        ///     Dragged 이벤트 라우팅
        /// </summary>
        public static readonly RoutedEvent DraggedEvent = EventManager.RegisterRoutedEvent("Dragged", RoutingStrategy.Bubble, typeof(EventHandler<DragEventArgs>), typeof(Draggable));


        #endregion

        #region Droped

        /// <summary>
        ///     Droped 이벤트 라우팅
        /// </summary>
        public static readonly RoutedEvent DroppedEvent = EventManager.RegisterRoutedEvent("Dropped", RoutingStrategy.Bubble, typeof(EventHandler<DragEventArgs>), typeof(Draggable));

        #endregion

        #region MoveUp

        /// <summary>
        /// Bubbles, so a handler on any ancestor of the moved element receives it.
        /// </summary>
        public static readonly RoutedEvent MoveUpEvent = EventManager.RegisterRoutedEvent("MoveUp", RoutingStrategy.Bubble, typeof(EventHandler<MoveEventArgs>), typeof(Draggable));

        #endregion

        #region MoveDown

        public static readonly RoutedEvent MoveDownEvent = EventManager.RegisterRoutedEvent("MoveDown", RoutingStrategy.Bubble, typeof(EventHandler<MoveEventArgs>), typeof(Draggable));

        #endregion

        #endregion
    }
}
