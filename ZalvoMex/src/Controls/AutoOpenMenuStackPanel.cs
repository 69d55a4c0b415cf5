/*
 * A stack panel that opens a child menu item's submenu once the pointer has rested on it for 150
 * ms, and closes every other item's submenu at that moment. Menu items are tracked as children are
 * added or removed. A single timer, made on the first hover, is restarted on each enter. Leaving
 * the pending item cancels it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System;
using System.Linq;
using System.Windows.Input;

namespace ZalvoMex.Controls
{
    public class AutoOpenMenuStackPanel : StackPanel
    {
        /// <summary>
        /// Milliseconds the pointer must stay on an item before its submenu opens.
        /// </summary>
        private const int MenuShowDelay = 150;

        /// <summary>
        /// Holds only MenuItem children, kept in step with the visual children, so that the tick
        /// can close the others.
        /// </summary>
        private readonly IList<MenuItem> _items = new List<MenuItem>();

        private MenuItem _selectedMenuItem;

        private DispatcherTimer _timer;

        /// <summary>
        /// Follows the menu items among the panel's children.
        /// </summary>
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            if (visualAdded is MenuItem added)
            {
                added.MouseEnter += OnItemMouseEnter;
                added.MouseLeave += OnItemMouseLeave;
                _items.Add(added);
            }

            if (visualRemoved is MenuItem removed)
            {
                removed.MouseEnter -= OnItemMouseEnter;
                removed.MouseLeave -= OnItemMouseLeave;
                _items.Remove(removed);
            }
        }

        /// <summary>
        /// The hovered item opens its submenu after the delay, unless the pointer moves on first.
        /// </summary>
        private void OnItemMouseEnter(object sender, MouseEventArgs e)
        {
            _selectedMenuItem = (MenuItem)sender;
            if (_timer == null)
            {
                _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(MenuShowDelay) };
                _timer.Tick += OnTimerTick;
            }

            // Stopping and then starting restarts the countdown, so moving from item A to item B
            // within 150 ms opens only B.
            _timer.Stop();
            _timer.Start();
        }

        private void OnItemMouseLeave(object sender, MouseEventArgs e)
        {
            // Only the pending item's leave cancels. A leave from any other item does not stop the
            // countdown that belongs to the item now pending.
            if (ReferenceEquals(sender, _selectedMenuItem))
            {
                _timer?.Stop();
                _selectedMenuItem = null;
            }
        }

        /// <summary>
        /// Opens the hovered item's submenu and closes the others.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // The timer acts once per hover; without this stop it would keep reopening the submenu
            // every 150 ms.
            _timer.Stop();
            foreach (var item in _items.Where(x => !ReferenceEquals(x, _selectedMenuItem)))
            {
                item.IsSubmenuOpen = false;
            }

            if (_selectedMenuItem != null)
            {
                _selectedMenuItem.IsSubmenuOpen = true;
            }
        }
    }
}
