using System.Windows.Controls;
using System.Windows.Interactivity;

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
    }
}
