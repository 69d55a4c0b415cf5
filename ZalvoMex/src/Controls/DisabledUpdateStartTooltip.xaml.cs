/*
 * Code-behind for a tooltip user control. It declares the dependency properties its XAML can bind
 * to place the popup: two offsets, a placement mode and right alignment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZalvoMex.Controls
{
    /// <summary>
    ///     DisabledUpdateStartTooltip.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DisabledUpdateStartTooltip : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Registered without metadata, so the vertical offset is 0 until set.
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register(
                nameof(VerticalOffset),
                typeof(double),
                typeof(DisabledUpdateStartTooltip));

        /// <summary>
        /// Defaults to 20, the same value as ToolTipShadowMargin.
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register(
                nameof(HorizontalOffset),
                typeof(double),
                typeof(DisabledUpdateStartTooltip),
                new PropertyMetadata(20d));

        /// <summary>
        /// Defaults to opening to the right of the target.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty =
            DependencyProperty.Register(
                nameof(Placement),
                typeof(PlacementMode),
                typeof(DisabledUpdateStartTooltip),
                new PropertyMetadata(PlacementMode.Right));

        /// <summary>
        /// Defaults to false, meaning not right-aligned.
        /// </summary>
        public static readonly DependencyProperty IsRightAlignedProperty =
            DependencyProperty.Register(
                nameof(IsRightAligned),
                typeof(bool),
                typeof(DisabledUpdateStartTooltip),
                new PropertyMetadata(false));

        #endregion

        private const double ToolTipShadowMargin = 20d;
    }
}
