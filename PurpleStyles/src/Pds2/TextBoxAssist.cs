using System.Windows;


// ReSharper disable once CheckNamespace
namespace PurpleStyles.Pds2
{
    /// <summary>
    /// Attached properties for text box styles. They only store values, with no change callbacks.
    /// </summary>
    public static class TextBoxAssist
    {
        /// <summary>
        /// Identifies the Size dependency property.
        /// </summary>
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.RegisterAttached(
                "Size",
                typeof(TextBoxSize),
                typeof(TextBoxAssist),
                new PropertyMetadata(TextBoxSize.XXL));
        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>The size.</returns>
        public static TextBoxSize GetSize(DependencyObject obj)
        {
            // Elements that never set Size read XXL from the metadata, not a mid-range size.
            return (TextBoxSize)obj.GetValue(SizeProperty);
        }
        /// <summary>
        /// Sets the size.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The value.</param>
        public static void SetSize(DependencyObject obj, TextBoxSize value)
        {
            obj.SetValue(SizeProperty, value);
        }

        /// <summary>
        /// Identifies the CornerRadius dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.RegisterAttached(
                "CornerRadius",
                typeof(CornerRadius),
                typeof(TextBoxAssist),
                new PropertyMetadata(new CornerRadius(8)));
        /// <summary>
        /// Gets the corner radius.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>The corner radius.</returns>
        public static CornerRadius GetCornerRadius(DependencyObject obj)
        {
            // Defaults to CornerRadius(8), which sets all four corners to 8.
            return (CornerRadius)obj.GetValue(CornerRadiusProperty);
        }
        /// <summary>
        /// Sets the corner radius.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The value.</param>
        public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
        {
            // There is no validation callback, so any CornerRadius, including negative components,
            // is stored as given.
            obj.SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Identifies the IsError dependency property.
        /// </summary>
        public static readonly DependencyProperty IsErrorProperty =
            DependencyProperty.RegisterAttached(
                "IsError",
                typeof(bool),
                typeof(TextBoxAssist),
                new PropertyMetadata(false));
        /// <summary>
        /// Gets a value indicating whether this instance is error.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if this instance is error; otherwise, <c>false</c>.
        /// </returns>
        public static bool GetIsError(DependencyObject obj)
        {
            // Defaults to false. This flag is separate from WPF binding validation; nothing in
            // this class connects the two, so templates must trigger on it directly.
            return (bool)obj.GetValue(IsErrorProperty);
        }
        /// <summary>
        /// Sets the is error.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetIsError(DependencyObject obj, bool value)
        {
            obj.SetValue(IsErrorProperty, value);
        }
    }
}
