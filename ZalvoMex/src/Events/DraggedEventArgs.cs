/*
 * Routed event data for a dragged item's old and new index, with its handler.
 */
using System.Windows;

namespace ZalvoMex.Events
{
    public class DraggedEventArgs : RoutedEventArgs
    {
        private object _data;

        private int _oldIndex;

        private int _newIndex;
    }

    public delegate void DraggedEventHandler(object sender, DraggedEventArgs e);
}
