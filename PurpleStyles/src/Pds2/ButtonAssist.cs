using System.Windows;
using System.Windows.Media;

// ReSharper disable once CheckNamespace
namespace PurpleStyles.Pds2
{
    /// <summary>
    /// These attached properties only store values. None has a change callback, so the visual
    /// effect depends entirely on the button templates that read them. Defaults are Size M, Shape
    /// Square, ContentType Text, both overlay brushes Transparent, preparing animation off, and
    /// text decorations null.
    /// </summary>
    public static class ButtonAssist
    {
        /// <summary>
        /// Button size attached property.
        /// </summary>
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.RegisterAttached(
                "Size",
                typeof(ButtonSize),
                typeof(ButtonAssist),
                new PropertyMetadata(ButtonSize.M));

        /// <summary>
        /// Gets the button size from the specified element.
        /// </summary>
        /// <param name="obj">The object from which to read the property value.</param>
        /// <returns>The size of the button.</returns>
        public static ButtonSize GetSize(DependencyObject obj)
        {
            // The property is registered as ButtonSize, so SetValue rejects any other type and
            // this unboxing cast cannot fail. Unset elements get M.
            return (ButtonSize)obj.GetValue(SizeProperty);
        }

        /// <summary>
        /// Sets the button size on the specified element.
        /// </summary>
        /// <param name="obj">The object to which to write the property value.</param>
        /// <param name="value">The value of the property.</param>
        public static void SetSize(DependencyObject obj, ButtonSize value)
        {
            obj.SetValue(SizeProperty, value);
        }

        /// <summary>
        /// Button shape attached property.
        /// </summary>
        public static readonly DependencyProperty ShapeProperty =
            DependencyProperty.RegisterAttached(
                "Shape",
                typeof(ButtonShape),
                typeof(ButtonAssist),
                new PropertyMetadata(ButtonShape.Square));

        /// <summary>
        /// Gets the button shape from the specified element.
        /// </summary>
        /// <param name="obj">The object from which to read the property value.</param>
        /// <returns>The shape of the button.</returns>
        public static ButtonShape GetShape(DependencyObject obj)
        {
            // Elements that never set Shape read Square from the metadata.
            return (ButtonShape)obj.GetValue(ShapeProperty);
        }

        /// <summary>
        /// Sets the button shape on the specified element.
        /// </summary>
        /// <param name="obj">The object to which to write the property value.</param>
        /// <param name="value">The value of the property.</param>
        public static void SetShape(DependencyObject obj, ButtonShape value)
        {
            obj.SetValue(ShapeProperty, value);
        }

        /// <summary>
        /// Button content type attached property.
        /// </summary>
        public static readonly DependencyProperty ContentTypeProperty =
            DependencyProperty.RegisterAttached(
                "ContentType",
                typeof(ButtonContentType),
                typeof(ButtonAssist),
                new PropertyMetadata(ButtonContentType.Text));

        /// <summary>
        /// Gets the button content type from the specified element.
        /// </summary>
        /// <param name="obj">The object from which to get the property.</param>
        /// <returns>The content type of the button.</returns>
        public static ButtonContentType GetContentType(DependencyObject obj)
        {
            // Elements that never set ContentType read Text from the metadata.
            return (ButtonContentType)obj.GetValue(ContentTypeProperty);
        }

        /// <summary>
        /// Sets the button content type.
        /// </summary>
        /// <param name="obj">The object to be set.</param>
        /// <param name="value">The designated value.</param>
        public static void SetContentType(DependencyObject obj, ButtonContentType value)
        {
            obj.SetValue(ContentTypeProperty, value);
        }

        /// <summary>
        /// A brush applied as an overlay when the button is in a hover state.
        /// Allows overriding the default overlay rendering logic in control templates.
        /// </summary>
        public static readonly DependencyProperty HoverOverlayBrushProperty =
            DependencyProperty.RegisterAttached(
                "HoverOverlayBrush",
                typeof(Brush),
                typeof(ButtonAssist),
                new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// The Transparent default means a template that paints this brush over the button shows
        /// nothing on hover until a style supplies another brush.
        /// </summary>
        public static Brush GetHoverOverlayBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoverOverlayBrushProperty);
        }

        public static void SetHoverOverlayBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoverOverlayBrushProperty, value);
        }

        /// <summary>
        /// A brush applied as an overlay when the button is in a pressed state.
        /// </summary>
        public static readonly DependencyProperty PressedOverlayBrushProperty =
            DependencyProperty.RegisterAttached(
                "PressedOverlayBrush",
                typeof(Brush),
                typeof(ButtonAssist),
                new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Same as the hover brush: Transparent unless a style sets it, so pressing draws no
        /// visible overlay by default.
        /// </summary>
        public static Brush GetPressedOverlayBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PressedOverlayBrushProperty);
        }

        public static void SetPressedOverlayBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(PressedOverlayBrushProperty, value);
        }

        /// <summary>
        /// Triggers the preparation animation within the button overlay.
        /// </summary>
        public static readonly DependencyProperty ShowPreparingAnimationProperty =
            DependencyProperty.RegisterAttached(
                "ShowPreparingAnimation",
                typeof(bool),
                typeof(ButtonAssist),
                new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false. The value is only stored here; the animation itself lives in whatever
        /// template watches this flag.
        /// </summary>
        public static bool GetShowPreparingAnimation(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowPreparingAnimationProperty);
        }

        public static void SetShowPreparingAnimation(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowPreparingAnimationProperty, value);
        }

        /// <summary>
        /// Registered without metadata, so the default value is null, not an empty collection.
        /// </summary>
        public static readonly DependencyProperty TextDecorationsProperty =
            DependencyProperty.RegisterAttached(
                "TextDecorations",
                typeof(TextDecorationCollection),
                typeof(ButtonAssist));

        /// <summary>
        /// Returns null for any element that never set it, so bindings to this value must tolerate
        /// null.
        /// </summary>
        public static TextDecorationCollection GetTextDecorations(DependencyObject obj)
        {
            return (TextDecorationCollection)obj.GetValue(TextDecorationsProperty);
        }

        public static void SetTextDecorations(DependencyObject obj, TextDecorationCollection value)
        {
            obj.SetValue(TextDecorationsProperty, value);
        }
    }
}
