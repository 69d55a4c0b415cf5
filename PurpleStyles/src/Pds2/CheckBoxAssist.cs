using System.Windows;
using System.Windows.Media;

// ReSharper disable once CheckNamespace
namespace PurpleStyles.Pds2
{
    /// <summary>
    /// Attached properties for check box styles. They only store values; the templates decide how
    /// they are used.
    /// </summary>
    public static class CheckBoxAssist
    {
        /// <summary>
        /// Identifies the TextForeground dependency property.
        /// </summary>
        public static readonly DependencyProperty TextForegroundProperty =
        DependencyProperty.RegisterAttached(
            "TextForeground",
            typeof(Brush),
            typeof(CheckBoxAssist),
            new PropertyMetadata(null));
        /// <summary>
        /// Gets the text foreground.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>The text foreground.</returns>
        public static Brush GetTextForeground(DependencyObject obj)
        {
            // Defaults to null, so a template binding here gets no brush unless a style or element
            // sets one.
            return (Brush)obj.GetValue(TextForegroundProperty);
        }
        /// <summary>
        /// Sets the text foreground.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The value.</param>
        public static void SetTextForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(TextForegroundProperty, value);
        }

        /// <summary>
        /// Identifies the CheckBoxHeight dependency property.
        /// </summary>
        public static readonly DependencyProperty CheckBoxHeightProperty =
        DependencyProperty.RegisterAttached(
            "CheckBoxHeight",
            typeof(double),
            typeof(CheckBoxAssist),
            new PropertyMetadata(20.0));
        /// <summary>
        /// Gets the height of the check box.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>The height of the check box.</returns>
        public static double GetCheckBoxHeight(DependencyObject obj)
        {
            // The metadata default must be written as 20.0. An int literal 20 would not match the
            // registered double type and registration would throw.
            return (double)obj.GetValue(CheckBoxHeightProperty);
        }
        /// <summary>
        /// Sets the height of the check box.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The value.</param>
        public static void SetCheckBoxHeight(DependencyObject obj, double value)
        {
            // There is no validation callback, so zero, negative or NaN heights are stored exactly
            // as given.
            obj.SetValue(CheckBoxHeightProperty, value);
        }
    }
}
