/*
 * Sizes each combo box's drop-down to the room left inside a boundary element. Once the associated
 * element is loaded, the behavior walks its visual tree and hooks every ComboBox it finds, each
 * once. On opening, it measures the gap from the box's bottom to the boundary's bottom. If the gap
 * is big enough it caps MaxDropDownHeight to it; otherwise it saves the popup's placement and
 * flips the popup above the box. On closing, the saved placement is put back. The hooked list is
 * what detaching later unhooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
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
        /// <summary>
        /// Looked up with FindName from the associated element; when empty or not found, the combo
        /// box's window is the boundary instead.
        /// </summary>
        public static readonly DependencyProperty BoundaryElementNameProperty = DependencyProperty.Register("BoundaryElementName", typeof(string), typeof(ComboBoxMaxDropDownHeightBehavior), new UIPropertyMetadata(null));
        /// <summary>
        /// Subtracted from the measured room whether the drop-down opens downwards or upwards.
        /// </summary>
        public static readonly DependencyProperty BottomMarginProperty = DependencyProperty.Register("BottomMargin", typeof(double), typeof(ComboBoxMaxDropDownHeightBehavior), new UIPropertyMetadata(0.0));
        /// <summary>
        /// The drop-down height floor is 100 units by default, while BottomMargin starts at 0.
        /// </summary>
        public static readonly DependencyProperty MinDropDownHeightProperty = DependencyProperty.Register("MinDropDownHeight", typeof(double), typeof(ComboBoxMaxDropDownHeightBehavior), new UIPropertyMetadata(100.0));
        /// <summary>
        /// Template part name of the ComboBox popup in the standard WPF templates.
        /// </summary>
        private const string PopupPartName = "PART_Popup";
        /// <summary>
        /// Lets a repeated Loaded skip boxes already hooked, so handlers are not added twice, and
        /// lets OnDetaching unhook them.
        /// </summary>
        private readonly List<ComboBox> _hookedComboBoxes = new List<ComboBox>();
        /// <summary>
        /// Each box's original popup placement and offset are kept so they can be put back after
        /// being changed.
        /// </summary>
        private readonly Dictionary<ComboBox, PopupPlacementState> _originalPlacements = new Dictionary<ComboBox, PopupPlacementState>();

        /// <summary>
        /// A snapshot of a popup's Placement and VerticalOffset, taken before OnDropDownOpened
        /// changes them.
        /// </summary>
        private sealed class PopupPlacementState
        {
            private readonly PlacementMode _placement;
            private readonly double _offset;

            public PopupPlacementState(Popup popup)
            {
                _placement = popup.Placement;
                _offset = popup.VerticalOffset;
            }

            public void Restore(Popup popup)
            {
                popup.Placement = _placement;
                popup.VerticalOffset = _offset;
            }
        }

        public string BoundaryElementName
        {
            get => (string)GetValue(BoundaryElementNameProperty);
            set => SetValue(BoundaryElementNameProperty, value);
        }

        public double BottomMargin
        {
            get => (double)GetValue(BottomMarginProperty);
            set => SetValue(BottomMarginProperty, value);
        }

        public double MinDropDownHeight
        {
            get => (double)GetValue(MinDropDownHeightProperty);
            set => SetValue(MinDropDownHeightProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
            // Loaded does not fire again for an element that is already loaded, so the hook-up
            // runs at once; OnLoaded does not read its arguments, so null is passed.
            if (AssociatedObject.IsLoaded)
            {
                OnLoaded(AssociatedObject, null);
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            foreach (var comboBox in _hookedComboBoxes)
            {
                comboBox.DropDownOpened -= OnDropDownOpened;
                comboBox.DropDownClosed -= OnDropDownClosed;
            }

            _hookedComboBoxes.Clear();
            base.OnDetaching();
        }

        /// <summary>
        /// Hooks the combo boxes under the element, each once.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            foreach (var comboBox in Descendants(AssociatedObject).OfType<ComboBox>().Where(x => !_hookedComboBoxes.Contains(x)))
            {
                comboBox.DropDownOpened += OnDropDownOpened;
                comboBox.DropDownClosed += OnDropDownClosed;
                _hookedComboBoxes.Add(comboBox);
            }
        }

        /// <summary>
        /// The drop-down reaches down to the boundary element less the bottom margin; where that
        /// leaves less than the minimum, it opens upwards instead.
        /// </summary>
        private void OnDropDownOpened(object sender, EventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // A name that resolves to something other than a FrameworkElement also falls back to
            // the window.
            var boundary = (string.IsNullOrEmpty(BoundaryElementName) ? null : AssociatedObject.FindName(BoundaryElementName) as FrameworkElement) ?? Window.GetWindow(comboBox);
            // Without a boundary or a popup template part, the box keeps its own drop-down height
            // and placement.
            if (boundary == null || !(comboBox.Template?.FindName(PopupPartName, comboBox) is Popup popup))
            {
                return;
            }

            // The box's bottom edge in boundary coordinates. For example, with boundary height
            // 600, bottom 450 and margin 10, the space is 140; with the minimum at 100, the cap
            // becomes 140.
            var comboBoxBottom = comboBox.TransformToVisual(boundary).Transform(new Point(0, comboBox.ActualHeight)).Y;
            var space = boundary.ActualHeight - comboBoxBottom - BottomMargin;
            if (space >= MinDropDownHeight)
            {
                comboBox.MaxDropDownHeight = space;
                return;
            }

            // Only the first flip is saved, so a second opening while flipped cannot overwrite the
            // original with Top and 0.
            if (!_originalPlacements.ContainsKey(comboBox))
            {
                _originalPlacements[comboBox] = new PopupPlacementState(popup);
            }

            // comboBoxBottom minus the box height is its top, so this is the room above it. For
            // example, bottom 550 and height 30 give a top of 520; with margin 10 that is 510, and
            // Max(100, 510) gives 510.
            comboBox.MaxDropDownHeight = Math.Max(MinDropDownHeight, comboBoxBottom - comboBox.ActualHeight - BottomMargin);
            popup.Placement = PlacementMode.Top;
            popup.VerticalOffset = 0;
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // Only flipped boxes have a saved state; removing it lets the next opening take a
            // fresh snapshot.
            if (_originalPlacements.TryGetValue(comboBox, out var state) && comboBox.Template?.FindName(PopupPartName, comboBox) is Popup popup)
            {
                state.Restore(popup);
                _originalPlacements.Remove(comboBox);
            }
        }

        /// <summary>
        /// A lazy depth-first, pre-order walk, so children are read as the caller enumerates.
        /// </summary>
        private static IEnumerable<DependencyObject> Descendants(DependencyObject parent)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (var descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }

}
