/*
 * A menu item with a badge, a popup menu, and a content style and template.
 */
using System.Windows;

namespace ZalvoMex.Models {
    public class PurpleBadgedMenuItem : PurpleMenuItem {
        private PurplePopupMenuModel _popupMenu;
        private Style _contentStyle;
        private DataTemplate _contentTemplate;
    }
}
