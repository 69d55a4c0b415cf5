using System;
using System.Windows.Forms;
using ZalvoMex.Models;
using ZalvoMex.Services;

namespace ZalvoMex.Controls
{
    public sealed class TrayMenuItem : MenuItem
    {
        #region Fields

        private readonly string _key;

        #endregion

        /// <param name="key">The resource key of the item's text.</param>
        public TrayMenuItem(string key, EventHandler onClick) : base(key, onClick)
        {
            _key = key;
        }

        /// <summary>
        /// The item's text in the launcher's language.
        /// </summary>
        public void UpdateText(IL10NService l10NService) => Text = l10NService.GetValueOrKey(_key);
    }
}
