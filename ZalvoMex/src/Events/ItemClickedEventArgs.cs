/*
 * Routed event data carrying a clicked item, together with its handler delegate.
 */
using System.Windows;

namespace ZalvoMex.Events
{
    public class ItemClickedEventArgs : RoutedEventArgs
    {
        private object _item;
    }

    public delegate void ItemClickedEventHandler(object sender, ItemClickedEventArgs e);
}
