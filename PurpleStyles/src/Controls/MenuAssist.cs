/*
 * Attached properties that add behaviours to WPF MenuItem elements: opening a submenu on hover,
 * closing it once the pointer leaves, swallowing mouse-downs on submenu headers, and placing the
 * submenu popup beside the item with configurable offsets. Each property's change callback
 * attaches or detaches event handlers only when the target is a MenuItem, so setting these
 * properties on other elements has no effect here. Close-on-leave keeps one DispatcherTimer per
 * item in a private attached property. The timer starts when the submenu opens, checks the cursor
 * every 150 ms, and stops when the submenu closes, the item unloads or the property is turned off.
 * When it closes a submenu it may also release the mouse capture held by the owning menu.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using PurpleStyles.Helpers;

namespace PurpleStyles.Controls
{
    /// <summary>
    /// Adds Windows-style menu behaviors to WPF menus.
    /// </summary>
    public static class MenuAssist
    {
        /// <summary>
        /// Polling interval in milliseconds for the close-on-leave timer, so a submenu closes at
        /// most about this long after the pointer leaves.
        /// </summary>
        const double CloseSubmenuCheckMilliseconds = 150;
        /// <summary>
        /// Template part looked up for the submenu popup; without a Popup of this name, no custom
        /// placement is installed and only the item itself counts as its menu area.
        /// </summary>
        const string SubmenuPopupPartName = "PART_Popup";

        /// <summary>
        /// Registered with the Inherits option, so a value set on a Menu or outer item reaches
        /// every nested element that sets none of its own; the default is 12 horizontally and 4
        /// vertically.
        /// </summary>
        public static readonly DependencyProperty SubmenuPaddingProperty =
            DependencyProperty.RegisterAttached(
                "SubmenuPadding",
                typeof(Thickness),
                typeof(MenuAssist),
                new FrameworkPropertyMetadata(
                    new Thickness(12, 4, 12, 4),
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// The change callback subscribes MouseEnter, so the value has to change to true on a
        /// MenuItem before hover opening starts.
        /// </summary>
        public static readonly DependencyProperty OpenSubmenuOnHoverProperty =
            DependencyProperty.RegisterAttached(
                "OpenSubmenuOnHover",
                typeof(bool),
                typeof(MenuAssist),
                new PropertyMetadata(false, OnOpenSubmenuOnHoverChanged));

        /// <summary>
        /// The change callback wires SubmenuOpened, SubmenuClosed and Unloaded, which drive the
        /// polling timer.
        /// </summary>
        public static readonly DependencyProperty CloseSubmenuOnLeaveProperty =
            DependencyProperty.RegisterAttached(
                "CloseSubmenuOnLeave",
                typeof(bool),
                typeof(MenuAssist),
                new PropertyMetadata(false, OnCloseSubmenuOnLeaveChanged));

        /// <summary>
        /// The change callback wires PreviewMouseDown for header-click suppression on items with
        /// children.
        /// </summary>
        public static readonly DependencyProperty BlockHeaderClickProperty =
            DependencyProperty.RegisterAttached(
                "BlockHeaderClick",
                typeof(bool),
                typeof(MenuAssist),
                new PropertyMetadata(false, OnBlockHeaderClickChanged));

        /// <summary>
        /// Offsets are in device-independent units and are scaled by the item's DPI inside the
        /// placement callback; both offset properties share one change callback.
        /// </summary>
        public static readonly DependencyProperty SubmenuRightOffsetProperty =
            DependencyProperty.RegisterAttached(
                "SubmenuRightOffset",
                typeof(Point),
                typeof(MenuAssist),
                new PropertyMetadata(new Point(), OnSubmenuOffsetChanged));

        public static readonly DependencyProperty SubmenuLeftOffsetProperty =
            DependencyProperty.RegisterAttached(
                "SubmenuLeftOffset",
                typeof(Point),
                typeof(MenuAssist),
                new PropertyMetadata(new Point(), OnSubmenuOffsetChanged));

        /// <summary>
        /// Private per-item storage, so a submenu that opens repeatedly reuses one timer and one
        /// Tick subscription.
        /// </summary>
        static readonly DependencyProperty CloseSubmenuTimerProperty =
            DependencyProperty.RegisterAttached(
                "CloseSubmenuTimer",
                typeof(DispatcherTimer),
                typeof(MenuAssist));

        /// <summary>
        /// Gets the padding used around submenu item content.
        /// </summary>
        public static Thickness GetSubmenuPadding(DependencyObject obj)
        {
            // Every getter and setter rejects a null target before touching the property system.
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            return (Thickness)obj.GetValue(SubmenuPaddingProperty);
        }

        /// <summary>
        /// Sets the padding used around submenu item content.
        /// </summary>
        public static void SetSubmenuPadding(DependencyObject obj, Thickness value)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            obj.SetValue(SubmenuPaddingProperty, value);
        }

        /// <summary>
        /// Gets whether a menu item opens its submenu while hovered.
        /// </summary>
        public static bool GetOpenSubmenuOnHover(DependencyObject obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            return (bool)obj.GetValue(OpenSubmenuOnHoverProperty);
        }

        /// <summary>
        /// Sets whether a menu item opens its submenu while hovered.
        /// </summary>
        public static void SetOpenSubmenuOnHover(DependencyObject obj, bool value)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            obj.SetValue(OpenSubmenuOnHoverProperty, value);
        }

        /// <summary>
        /// Gets whether a menu item closes its submenu after the pointer leaves the menu area.
        /// </summary>
        public static bool GetCloseSubmenuOnLeave(DependencyObject obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            return (bool)obj.GetValue(CloseSubmenuOnLeaveProperty);
        }

        /// <summary>
        /// Sets whether a menu item closes its submenu after the pointer leaves the menu area.
        /// </summary>
        public static void SetCloseSubmenuOnLeave(DependencyObject obj, bool value)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            obj.SetValue(CloseSubmenuOnLeaveProperty, value);
        }

        /// <summary>
        /// Gets whether clicks in the actual submenu header area are suppressed.
        /// </summary>
        public static bool GetBlockHeaderClick(DependencyObject obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            return (bool)obj.GetValue(BlockHeaderClickProperty);
        }

        /// <summary>
        /// Sets whether clicks in the actual submenu header area are suppressed.
        /// </summary>
        public static void SetBlockHeaderClick(DependencyObject obj, bool value)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            obj.SetValue(BlockHeaderClickProperty, value);
        }

        /// <summary>
        /// Gets the right-submenu popup offset.
        /// </summary>
        public static Point GetSubmenuRightOffset(DependencyObject obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            return (Point)obj.GetValue(SubmenuRightOffsetProperty);
        }

        /// <summary>
        /// Sets the right-submenu popup offset.
        /// </summary>
        public static void SetSubmenuRightOffset(DependencyObject obj, Point value)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            obj.SetValue(SubmenuRightOffsetProperty, value);
        }

        /// <summary>
        /// Gets the left-submenu popup offset.
        /// </summary>
        public static Point GetSubmenuLeftOffset(DependencyObject obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            return (Point)obj.GetValue(SubmenuLeftOffsetProperty);
        }

        /// <summary>
        /// Sets the left-submenu popup offset.
        /// </summary>
        public static void SetSubmenuLeftOffset(DependencyObject obj, Point value)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            obj.SetValue(SubmenuLeftOffsetProperty, value);
        }

        static void OnOpenSubmenuOnHoverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is MenuItem menuItem))
            {
                return;
            }

            // Removing the old handler before adding the new one keeps at most one MouseEnter
            // subscription per item.
            if ((bool)e.OldValue)
            {
                menuItem.MouseEnter -= MenuItem_MouseEnter;
            }

            if ((bool)e.NewValue)
            {
                menuItem.MouseEnter += MenuItem_MouseEnter;
            }
        }

        static void MenuItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // Leaf items have no submenu to open, and disabled items are skipped. Nothing here
            // closes the submenu when the pointer leaves.
            if (sender is MenuItem menuItem && menuItem.HasItems && menuItem.IsEnabled)
            {
                menuItem.IsSubmenuOpen = true;
            }
        }

        static void OnSubmenuOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is MenuItem menuItem))
            {
                return;
            }

            // Removing and then adding keeps exactly one Loaded handler, even though either offset
            // property changing runs this callback.
            menuItem.Loaded -= MenuItem_LoadedForPlacement;
            menuItem.Loaded += MenuItem_LoadedForPlacement;
            // Applied immediately and again on Loaded, because before the template is applied
            // FindName finds no popup and the call returns early.
            ApplySubmenuPlacement(menuItem);
        }

        static void MenuItem_LoadedForPlacement(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem menuItem)
            {
                ApplySubmenuPlacement(menuItem);
            }
        }

        static void ApplySubmenuPlacement(MenuItem menuItem)
        {
            var popup = menuItem.Template?.FindName(SubmenuPopupPartName, menuItem) as Popup;
            // An existing callback is never replaced, so placement is installed once per popup.
            // Later offset changes still apply, because the lambda reads both properties each time
            // the popup is placed.
            if (popup == null || popup.CustomPopupPlacementCallback != null)
            {
                return;
            }

            popup.CustomPopupPlacementCallback = (popupSize, targetSize, offset) =>
            {
                // Custom placement sizes are in device pixels, so offsets are multiplied by the
                // DPI scale. At 150% scaling, a right offset X of 4 becomes 6 pixels; with a
                // 200-pixel target width, the popup goes at x = 206.
                var dpi = VisualTreeHelper.GetDpi(menuItem);
                var rightOffset = GetSubmenuRightOffset(menuItem);
                var leftOffset = GetSubmenuLeftOffset(menuItem);

                // Popup tries these placements in order: first to the right of the item, then
                // flush to its left at minus the popup width, used when the right side doesn't
                // fit.
                return new[]
                {
                    new CustomPopupPlacement(
                        new Point(
                            targetSize.Width + rightOffset.X * dpi.DpiScaleX,
                            rightOffset.Y * dpi.DpiScaleY),
                        PopupPrimaryAxis.Horizontal),
                    new CustomPopupPlacement(
                        new Point(
                            -popupSize.Width + leftOffset.X * dpi.DpiScaleX,
                            leftOffset.Y * dpi.DpiScaleY),
                        PopupPrimaryAxis.Horizontal)
                };
            };
        }

        static void OnCloseSubmenuOnLeaveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is MenuItem menuItem))
            {
                return;
            }

            if ((bool)e.OldValue)
            {
                menuItem.SubmenuOpened -= MenuItem_SubmenuOpened;
                menuItem.SubmenuClosed -= MenuItem_SubmenuClosed;
                menuItem.Unloaded -= MenuItem_Unloaded;
                // Stopping the timer when the feature is turned off prevents an already-running
                // timer from closing the submenu later.
                StopCloseSubmenuTimer(menuItem);
            }

            if ((bool)e.NewValue)
            {
                menuItem.SubmenuOpened += MenuItem_SubmenuOpened;
                menuItem.SubmenuClosed += MenuItem_SubmenuClosed;
                menuItem.Unloaded += MenuItem_Unloaded;
            }
        }

        static void MenuItem_Unloaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is MenuItem menuItem))
            {
                return;
            }

            // Stops polling and closes the submenu, so it does not stay open for an item that has
            // left the tree.
            StopCloseSubmenuTimer(menuItem);
            menuItem.IsSubmenuOpen = false;
        }

        static void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (!(sender is MenuItem menuItem))
            {
                return;
            }

            // The timer is created lazily on the first opening, and its Tick closure captures this
            // item.
            var timer = menuItem.GetValue(CloseSubmenuTimerProperty) as DispatcherTimer;
            if (timer == null)
            {
                timer = new DispatcherTimer
                {
                    Interval = TimeSpan.FromMilliseconds(CloseSubmenuCheckMilliseconds)
                };
                timer.Tick += (_, __) => CloseSubmenuIfMouseAway(menuItem);
                menuItem.SetValue(CloseSubmenuTimerProperty, timer);
            }

            timer.Start();
        }

        static void MenuItem_SubmenuClosed(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem menuItem)
            {
                StopCloseSubmenuTimer(menuItem);
            }
        }

        static void CloseSubmenuIfMouseAway(MenuItem menuItem)
        {
            // An item without a presentation source can no longer be hit-tested, so the timer
            // stops and the submenu is closed.
            if (PresentationSource.FromVisual(menuItem) == null)
            {
                StopCloseSubmenuTimer(menuItem);
                menuItem.IsSubmenuOpen = false;
                return;
            }

            // The submenu was closed some other way, so polling ends and mouse capture may be
            // released.
            if (!menuItem.IsSubmenuOpen)
            {
                StopCloseSubmenuTimer(menuItem);
                ExitMenuMode(menuItem);
                return;
            }

            // The pointer is still over the item, its popup or an open nested submenu, so the
            // timer keeps running.
            if (IsMouseInsideMenuArea(menuItem))
            {
                return;
            }

            // Setting this to false raises SubmenuClosed, whose handler stops the timer.
            menuItem.IsSubmenuOpen = false;
            ExitMenuMode(menuItem);
        }

        /// <summary>
        /// The menu area is the item's own bounds, its popup content widened by that content's
        /// margin, and, recursively, the area of each open child submenu.
        /// </summary>
        static bool IsMouseInsideMenuArea(MenuItem menuItem)
        {
            if (IsMouseInside(menuItem, new Thickness()))
            {
                return true;
            }

            var popup = menuItem.Template?.FindName(SubmenuPopupPartName, menuItem) as Popup;
            // The margin works as an outset: a 100×50 child with a margin of 5 is tested against
            // the rectangle (-5, -5, 110, 60) in its own coordinates.
            if (popup?.Child is FrameworkElement popupChild && IsMouseInside(popupChild, popupChild.Margin))
            {
                return true;
            }

            // Open nested submenus count as part of this item's menu area.
            foreach (object item in menuItem.Items)
            {
                // Only generated MenuItem containers are checked; items with no container yet give
                // null and are skipped.
                if (menuItem.ItemContainerGenerator.ContainerFromItem(item) is MenuItem childItem &&
                    childItem.IsSubmenuOpen && IsMouseInsideMenuArea(childItem))
                {
                    return true;
                }
            }

            return false;
        }

        static bool IsMouseInside(FrameworkElement element, Thickness outset)
        {
            // Elements with zero size, or not connected to a presentation source, count as
            // outside, which also avoids converting screen points for a detached element.
            if (element.ActualWidth == 0d || element.ActualHeight == 0d ||
                PresentationSource.FromVisual(element) == null)
            {
                return false;
            }

            var bounds = GetVisibleBounds(element, outset);
            // The cursor is tested in the element's own coordinates against its bounds clipped by
            // any scroll viewports above it.
            return !bounds.IsEmpty && bounds.Contains(GetCursorPosition(element));
        }

        static Point GetCursorPosition(FrameworkElement element)
        {
            // Reads the operating system's cursor position in screen pixels and converts it to
            // element coordinates. If the native call fails or the conversion throws, it falls
            // back to Mouse.GetPosition.
            if (PresentationSource.FromVisual(element) != null &&
                NativeMethods.GetCursorPos(out POINT p))
            {
                try
                {
                    return element.PointFromScreen(new Point(p.X, p.Y));
                }
                catch (InvalidOperationException)
                {
                }
                catch (Win32Exception)
                {
                }
            }

            return Mouse.GetPosition(element);
        }

        static Rect GetVisibleBounds(FrameworkElement element, Thickness outset)
        {
            // The rectangle starts at minus the left and top outset and grows by both sides;
            // Math.Max keeps negative outsets from producing a negative size.
            var bounds = new Rect(
                -outset.Left,
                -outset.Top,
                Math.Max(0, element.ActualWidth + outset.Left + outset.Right),
                Math.Max(0, element.ActualHeight + outset.Top + outset.Bottom));
            DependencyObject parent = VisualTreeHelper.GetParent(element);

            // The walk ends early once the bounds become empty, since intersecting further cannot
            // make them non-empty.
            while (parent != null && !bounds.IsEmpty)
            {
                // Each ScrollContentPresenter viewport is mapped into the element's coordinates
                // and intersected, so parts scrolled out of view do not count as inside.
                if (parent is ScrollContentPresenter scrollContentPresenter)
                {
                    bounds.Intersect(scrollContentPresenter.TransformToVisual(element)
                        .TransformBounds(new Rect(scrollContentPresenter.RenderSize)));
                }

                // Only Visual parents continue the walk; any other parent ends it.
                parent = parent is Visual visual ? VisualTreeHelper.GetParent(visual) : null;
            }

            return bounds;
        }

        static void ExitMenuMode(MenuItem menuItem)
        {
            // Capture is released only when a menu that contains this item holds it.
            if (!(Mouse.Captured is MenuBase menu) || !menu.IsAncestorOf(menuItem))
            {
                return;
            }

            // Another top-level item still has a submenu open, so the menu keeps capture.
            if (HasOpenSubmenu(menu))
            {
                return;
            }

            Mouse.Capture(null);
        }

        /// <summary>
        /// Checks only the direct items of the control, not deeper levels.
        /// </summary>
        static bool HasOpenSubmenu(ItemsControl itemsControl)
        {
            foreach (object item in itemsControl.Items)
            {
                if (itemsControl.ItemContainerGenerator.ContainerFromItem(item) is MenuItem menuItem &&
                    menuItem.IsSubmenuOpen)
                {
                    return true;
                }
            }

            return false;
        }

        static void OnBlockHeaderClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is MenuItem menuItem))
            {
                return;
            }

            if ((bool)e.OldValue)
            {
                menuItem.PreviewMouseDown -= MenuItem_PreviewMouseDown;
            }

            if ((bool)e.NewValue)
            {
                menuItem.PreviewMouseDown += MenuItem_PreviewMouseDown;
            }
        }

        static void MenuItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Items without children have no submenu header to block, so their clicks pass
            // through.
            if (!(sender is MenuItem menuItem) || !menuItem.HasItems)
            {
                return;
            }

            if (!IsFromHeader(menuItem, e.OriginalSource as DependencyObject))
            {
                return;
            }

            // Marking the preview event handled stops the following MouseDown events from reaching
            // handlers that ignore handled events.
            e.Handled = true;
        }

        /// <summary>
        /// Walks up from the event source until it reaches the item. It uses visual parents for
        /// Visual nodes and logical parents otherwise, and returns false for a null source or when
        /// the chain ends without reaching the item.
        /// </summary>
        static bool IsFromHeader(MenuItem menuItem, DependencyObject source)
        {
            while (source != null)
            {
                if (source == menuItem)
                {
                    return true;
                }

                DependencyObject parent = source is Visual visual
                    ? VisualTreeHelper.GetParent(visual)
                    : LogicalTreeHelper.GetParent(source);
                source = parent;
            }

            return false;
        }

        static void StopCloseSubmenuTimer(MenuItem menuItem)
        {
            var timer = menuItem.GetValue(CloseSubmenuTimerProperty) as DispatcherTimer;
            // Does nothing when no timer has been created yet for this item.
            timer?.Stop();
        }
    }
}
