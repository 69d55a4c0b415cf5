/*
 * Declares an IsTrim attached bool with its XAML getter and setter. It is false unless set and has
 * no change callback.
 */
using System.Windows;
using ZalvoMex.Helpers;

namespace ZalvoMex.AttachedProperties
{
    public static class TextBlock
    {
        public static readonly DependencyProperty IsTrimProperty = DependencyProperty.RegisterAttached("IsTrim", typeof(bool), typeof(TextBlock));

        public static bool GetIsTrim(DependencyObject element) => (bool)element.GetValue(IsTrimProperty);

        public static void SetIsTrim(DependencyObject element, bool value) => element.SetValue(IsTrimProperty, value);
    }
}
