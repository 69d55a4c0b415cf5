using System.Windows;
using ZalvoMex.Helpers;

namespace ZalvoMex.AttachedProperties
{
    /// <summary>
    /// Shares its name with System.Windows.Controls.TextBlock, so qualify it wherever both
    /// namespaces are imported.
    /// </summary>
    public static class TextBlock
    {
        public static readonly DependencyProperty IsTrimProperty = DependencyProperty.RegisterAttached("IsTrim", typeof(bool), typeof(TextBlock));
    }
}
