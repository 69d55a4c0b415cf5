using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ZalvoMex.Controls
{
    public class AutoOpenMenuStackPanel : StackPanel
    {
        /// <summary>
        /// Milliseconds to wait before a hovered menu opens, so that sweeping the pointer across
        /// the bar does not open every menu on the way.
        /// </summary>
        private const int MenuShowDelay = 150;

        private readonly IList<MenuItem> _items = new List<MenuItem>();

        private MenuItem _selectedMenuItem;

        private DispatcherTimer _timer;
    }
}
