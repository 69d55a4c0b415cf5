/*
 * Holds default, header, item, empty and loading templates for choosing how list entries are
 * shown.
 */
using System.Windows;
using System.Windows.Controls;
using Formula.Services.Lobby;

namespace ZalvoMex.Styles
{
    public class PurpleOnItemTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _defaultTemplate;
        private DataTemplate _headerTemplate;
        private DataTemplate _itemTemplate;
        private DataTemplate _emptyTemplate;
        private DataTemplate _loadingTemplate;
    }
}
