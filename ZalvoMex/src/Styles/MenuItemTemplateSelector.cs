/*
 * Gives every menu item the one template set in ItemTemplate, whatever the item or its container;
 * until it is set, the selector returns null.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalvoMex.Styles
{
    /// <summary>
    /// Returns the item template for menu items.
    /// </summary>
    public class MenuItemTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _itemTemplate;

        public DataTemplate ItemTemplate
        {
            get => _itemTemplate;
            set => _itemTemplate = value;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) => _itemTemplate;
    }
}
