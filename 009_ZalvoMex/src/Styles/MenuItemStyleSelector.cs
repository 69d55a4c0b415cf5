using System.Windows;
using System.Windows.Controls;
using Formula.Components.Controls.Model;

namespace ZalvoMex.Styles
{
    /// <summary>
    /// Returns the item style for menu items.
    /// </summary>
    public class MenuItemStyleSelector : StyleSelector
    {
        private Style _itemStyle;
    }
}
