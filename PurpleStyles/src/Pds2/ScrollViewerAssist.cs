/*
 * Attached Thickness for a ScrollViewer's vertical scroll bar margin, defaulting to zero on all
 * sides; it only stores the value for templates to read.
 */
using System.Windows;

// ReSharper disable once CheckNamespace
namespace PurpleStyles.Pds2
{
    public static class ScrollViewerAssist
    {
        /// <summary>
        /// No change callback is registered, so setting it has an effect only where a template
        /// binds to it.
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarMarginProperty =
            DependencyProperty.RegisterAttached(
                "VerticalScrollBarMargin",
                typeof(Thickness),
                typeof(ScrollViewerAssist),
                new PropertyMetadata(new Thickness()));

        public static Thickness GetVerticalScrollBarMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(VerticalScrollBarMarginProperty);
        }

        public static void SetVerticalScrollBarMargin(DependencyObject obj, Thickness value)
        {
        obj.SetValue(VerticalScrollBarMarginProperty, value);
    }
    }
}
