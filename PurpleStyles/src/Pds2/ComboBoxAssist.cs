/*
 * Attached flag that, while true on an element, handles RequestBringIntoView events raised for a
 * ComboBoxItem under the mouse, so hovering does not scroll the list. The change callback adds or
 * removes one static handler as the flag flips.
 */
using System.Windows;
using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace PurpleStyles.Pds2
{
    public static class ComboBoxAssist
    {
        public static readonly DependencyProperty SuppressHoverBringIntoViewProperty =
            DependencyProperty.RegisterAttached(
                "SuppressHoverBringIntoView",
                typeof(bool),
                typeof(ComboBoxAssist),
                new PropertyMetadata(false, OnSuppressHoverBringIntoViewChanged));

        public static bool GetSuppressHoverBringIntoView(DependencyObject obj)
        {
            return (bool)obj.GetValue(SuppressHoverBringIntoViewProperty);
        }

        public static void SetSuppressHoverBringIntoView(DependencyObject obj, bool value)
        {
            obj.SetValue(SuppressHoverBringIntoViewProperty, value);
        }

        private static void OnSuppressHoverBringIntoViewChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not UIElements are ignored because they cannot host routed-event
            // handlers.
            if (d is not UIElement element)
            {
                return;
            }

            // The callback runs only when the value actually changes, so each add is paired with a
            // later remove.
            if ((bool)e.NewValue)
            {
                element.AddHandler(FrameworkElement.RequestBringIntoViewEvent,
                    new RequestBringIntoViewEventHandler(OnRequestBringIntoView));
            }
            else
            {
                element.RemoveHandler(FrameworkElement.RequestBringIntoViewEvent,
                    new RequestBringIntoViewEventHandler(OnRequestBringIntoView));
            }
        }

        private static void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Only requests for an item under the mouse are cancelled; bring-into-view for an item
            // not under the mouse, such as one selected by keyboard, still scrolls.
            if (e.TargetObject is ComboBoxItem { IsMouseOver: true })
            {
                e.Handled = true;
            }
        }
    }
}
