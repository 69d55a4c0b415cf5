/*
 * Reactive state of a popup menu: its content style and whether it is open.
 */
using System.Windows;
using ReactiveUI;

namespace ZalvoMex.Models {
    public class PurplePopupMenuModel : ReactiveObject {
        private Style _contentStyle;
        private bool _isOpen;
    }
}
