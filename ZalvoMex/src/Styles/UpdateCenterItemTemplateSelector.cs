/*
 * WPF DataTemplateSelector holding two templates, for standby holders and thumbnails.
 */
using System.Windows;
using System.Windows.Controls;
using ZalvoMex.Services.UpdateCenter;

namespace ZalvoMex.Styles
{
    public class UpdateCenterItemTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _standbyHolderTemplate;
        private DataTemplate _thumbnailTemplate;
    }
}
