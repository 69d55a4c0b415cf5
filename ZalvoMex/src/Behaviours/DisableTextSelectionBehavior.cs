using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows;

namespace ZalvoMex.Behaviours
{
    /// <summary>
    ///     텍스트 선택 기능 비활성화를 위한 기능
    /// </summary>
    public class DisableTextSelectionBehavior : Behavior<RichTextBox>
    {
        /// <summary>
        /// Holds the Focusable value that was in place before the change.
        /// </summary>
        private bool _originalFocusable;

        /// <summary>
        /// The box takes no focus, and a selection made anyway collapses to its start.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            _originalFocusable = AssociatedObject.Focusable;
            AssociatedObject.Focusable = false;
            AssociatedObject.SelectionChanged += OnSelectionChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectionChanged -= OnSelectionChanged;
            AssociatedObject.Focusable = _originalFocusable;
            base.OnDetaching();
        }

        private void OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (!AssociatedObject.Selection.IsEmpty)
            {
                AssociatedObject.Selection.Select(AssociatedObject.Selection.Start, AssociatedObject.Selection.Start);
            }
        }
    }
}
