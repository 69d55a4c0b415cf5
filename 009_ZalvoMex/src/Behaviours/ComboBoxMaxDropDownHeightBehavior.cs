using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace ZalvoMex.Behaviours
{
    /// <summary>
    ///     Drop Down Height를 동적으로 처리할 수 있도록 지원하는 기능<br />
    /// </summary>
    public class ComboBoxMaxDropDownHeightBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty BoundaryElementNameProperty = DependencyProperty.Register("BoundaryElementName", typeof(string), typeof(ComboBoxMaxDropDownHeightBehavior), new UIPropertyMetadata(null));
        public static readonly DependencyProperty BottomMarginProperty = DependencyProperty.Register("BottomMargin", typeof(double), typeof(ComboBoxMaxDropDownHeightBehavior), new UIPropertyMetadata(0.0));
        /// <summary>
        /// The drop-down height floor is 100 units by default, while BottomMargin starts at 0.
        /// </summary>
        public static readonly DependencyProperty MinDropDownHeightProperty = DependencyProperty.Register("MinDropDownHeight", typeof(double), typeof(ComboBoxMaxDropDownHeightBehavior), new UIPropertyMetadata(100.0));
        /// <summary>
        /// Template part name of the ComboBox popup in the standard WPF templates.
        /// </summary>
        private const string PopupPartName = "PART_Popup";
        private readonly List<ComboBox> _hookedComboBoxes = new List<ComboBox>();
        /// <summary>
        /// Each box's original popup placement and offset are kept so they can be put back after
        /// being changed.
        /// </summary>
        private readonly Dictionary<ComboBox, PopupPlacementState> _originalPlacements = new Dictionary<ComboBox, PopupPlacementState>();

        private sealed class PopupPlacementState
        {
            private readonly PlacementMode _placement;
            private readonly double _offset;
        }
    }

}
