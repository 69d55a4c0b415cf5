/*
 * Declares the placement settings of the tooltip control as dependency properties that markup can
 * bind or style. Each CLR property only reads or writes its dependency property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZalvoMex.Controls
{
    /// <summary>
    ///     DisabledUpdateCenterTooltip.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DisabledUpdateCenterTooltip : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// No metadata is given, so the default is 0.
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register(
                nameof(VerticalOffset),
                typeof(double),
                typeof(DisabledUpdateCenterTooltip));

        /// <summary>
        /// The default of 20 matches ToolTipShadowMargin.
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register(
                nameof(HorizontalOffset),
                typeof(double),
                typeof(DisabledUpdateCenterTooltip),
                new PropertyMetadata(20d));

        /// <summary>
        /// Unless set, the placement is Right.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty =
            DependencyProperty.Register(
                nameof(Placement),
                typeof(PlacementMode),
                typeof(DisabledUpdateCenterTooltip),
                new PropertyMetadata(PlacementMode.Right));

        /// <summary>
        /// False unless set; no change callback is registered.
        /// </summary>
        public static readonly DependencyProperty IsRightAlignedProperty =
            DependencyProperty.Register(
                nameof(IsRightAligned),
                typeof(bool),
                typeof(DisabledUpdateCenterTooltip),
                new PropertyMetadata(false));

        #endregion

        /// <summary>
        /// Offset added to make up for the shadow around the tooltip, so that the visible edge
        /// lines up with the target.
        /// </summary>
        private const double ToolTipShadowMargin = 20d;

        /// <summary>
        /// The getters' casts rely on each property's registered type. SetValue with a value of
        /// another type throws.
        /// </summary>
        public double VerticalOffset
        {
            get => (double)GetValue(VerticalOffsetProperty);
            set => SetValue(VerticalOffsetProperty, value);
        }

        public double HorizontalOffset
        {
            get => (double)GetValue(HorizontalOffsetProperty);
            set => SetValue(HorizontalOffsetProperty, value);
        }

        public PlacementMode Placement
        {
            get => (PlacementMode)GetValue(PlacementProperty);
            set => SetValue(PlacementProperty, value);
        }

        public bool IsRightAligned
        {
            get => (bool)GetValue(IsRightAlignedProperty);
            set => SetValue(IsRightAlignedProperty, value);
        }
    }
}
