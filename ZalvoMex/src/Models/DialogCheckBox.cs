/*
 * Describes a check box in a dialog: its label and the callback that receives the new checked
 * state. Both are fixed at construction and are read-only after it.
 */
using System;

namespace ZalvoMex.Models
{
    public class DialogCheckBox
    {
        private readonly string _content;
        /// <summary>
        /// Receives the new checked state.
        /// </summary>
        private readonly Action<bool> _onCheckedChanged = null;

        public DialogCheckBox(string content, Action<bool> onCheckedChanged)
        {
            _content = content;
            _onCheckedChanged = onCheckedChanged;
        }

        public string Content => _content;

        public Action<bool> OnCheckedChanged => _onCheckedChanged;
    }
}
