using System.Windows;
using System.Windows.Controls;
using Formula.Components.Controls.Model;

namespace ZalvoMex.Styles
{
    /// <summary>
    /// Returns the item template for menu items.
    /// </summary>
    public class MenuItemTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _itemTemplate;
    }
}
