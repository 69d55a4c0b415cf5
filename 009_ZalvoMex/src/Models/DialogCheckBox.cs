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
    }
}
