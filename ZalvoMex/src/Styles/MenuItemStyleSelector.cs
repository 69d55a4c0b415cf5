/*
 * Gives every item the one style set in ItemStyle, whatever the item and container; null when none
 * is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Styles
{
    public class MenuItemStyleSelector : StyleSelector
    {
        private Style _itemStyle;

        public Style ItemStyle
        {
            get => _itemStyle;
            set => _itemStyle = value;
        }

        public override Style SelectStyle(object item, DependencyObject container) => _itemStyle;
    }
}
