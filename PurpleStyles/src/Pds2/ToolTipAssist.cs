using System.Windows;

// ReSharper disable once CheckNamespace
namespace PurpleStyles.Pds2
{
    /// <summary>
    /// Attached properties read by tooltip templates for placement and outer spacing.
    /// </summary>
    public static class ToolTipAssist
    {
        /// <summary>
        /// Identifies the Position dependency property.
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
        DependencyProperty.RegisterAttached(
            "Position",
            typeof(TooltipPosition),
            typeof(ToolTipAssist),
            new PropertyMetadata(TooltipPosition.Top));

        /// <summary>
        /// Gets the position.
        /// </summary>
        /// <param name="obj">The object from which to read the property value.</param>
        /// <returns>The position of the control's tooltip.</returns>
        public static TooltipPosition GetPosition(DependencyObject obj)
        {
            // Elements that never set Position read Top from the metadata.
            return (TooltipPosition)obj.GetValue(PositionProperty);
        }

        /// <summary>
        /// Sets the position.
        /// </summary>
        /// <param name="obj">The object to which to write the property value.</param>
        /// <param name="value">The value of the property.</param>
        public static void SetPosition(DependencyObject obj, TooltipPosition value)
        {
            obj.SetValue(PositionProperty, value);
        }

        /// <summary>
        /// Identifies the EffectMargin dependency property.
        /// </summary>
        /// <remarks>
        /// Defines additional outer spacing around the tooltip container to ensure adequate
        /// space for shadow effects, blur effects and other visual enhancements.
        /// </remarks>
        public static readonly DependencyProperty EffectMarginProperty =
        DependencyProperty.RegisterAttached(
            "EffectMargin",
            typeof(Thickness),
            typeof(ToolTipAssist),
            new PropertyMetadata(new Thickness(20)));

        /// <summary>
        /// Gets the effect margin.
        /// </summary>
        /// <param name="obj">The object from which to read the property value.</param>
        /// <returns>The effect margin value.</returns>
        public static Thickness GetEffectMargin(DependencyObject obj)
        {
            // The default Thickness(20) puts 20 on each side. Used as an outer margin, it adds 40
            // to both the width and the height of the tooltip container.
            return (Thickness)obj.GetValue(EffectMarginProperty);
        }

        /// <summary>
        /// Sets the effect margin.
        /// </summary>
        /// <param name="obj">The object to which to write the property value.</param>
        /// <param name="value">The value of the property.</param>
        public static void SetEffectMargin(DependencyObject obj, Thickness value)
        {
            // A smaller value leaves less room for the shadow and blur effects described above, so
            // those effects may be clipped.
            obj.SetValue(EffectMarginProperty, value);
        }
    }
}
